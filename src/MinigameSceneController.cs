using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ThriftProtocol;
using ThriftProtocol.Mission;
using ThriftDataModel;
using Character = ThriftProtocol.Character;

/// <summary>
/// Runs a mission in the Minigame scene: waits for the mission data, builds the player from the
/// current character and its gear, prepares camera, enemies, objective and HUD, plays the intro and
/// starts the run. It follows the bosses on the HUD and, once the server has judged the finished
/// mission, opens the results.
/// </summary>
public class MinigameSceneController : GameSceneController<MinigameSceneModel>
{
	/// <summary>
	/// The in-mission model of one character.
	/// </summary>
	[Serializable]
	public class CharacterModel
	{
		public int characterId;
		public PlayerTransformer prefab;
	}

	public List<CharacterModel> characterModels = new List<CharacterModel>();

	BossManager bossManager = new BossManager();
	bool bossActive;
	AudioClip musicBeforeBoss;
	PlayerStatTracker stats;
	CharacterLevelupStatsModel levelUpData;

	void Start()
	{
		StartCoroutine(RunMission());
	}

	void Update()
	{
		if (bossActive) {
			bossManager.Update();
		}
	}

	void OnDestroy()
	{
		// The level the run settled on is kept for the next launch.
		Singleton<QualitySettingsManager>.Instance.setAutoAdjust(false);
		if (Singleton<MissionManager>.Instance.inProgress) {
			Singleton<MissionManager>.Instance.QuitMission();
		}
		// The pools outlive the scene; the run's pooled effects and projectiles go with it.
		ParticleFactory.Instance.CleanData();
		ProjectileGenerator.Instance.CleanData();
	}

	IEnumerator RunMission()
	{
		MissionManager missions = Singleton<MissionManager>.Instance;
		while (!missions.EnemyWavesReady() && !missions.errorOnLoad) {
			yield return null;
		}
		if (missions.errorOnLoad) {
			missions.NetworkErrorTransition();
			yield break;
		}

		DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
		ThriftProtocol.UserProfile profile = Singleton<UserProfileManager>.Instance.UserProfile;
		Character character = profile.CurrentCharacter;
		EquippedGear gear = profile.CurrentCharacterEquipment;
		// Default gear is not in the inventory; these give the character's default piece for it.
		MeleeWeapon melee = PlayerInventory.GetMeleeWeaponForId(gear.EquippedMeleeWeapon, character.DefinitionId);
		RangedWeapon ranged = PlayerInventory.GetRangedWeaponForId(gear.EquippedRangedWeapon, character.DefinitionId);
		ThriftProtocol.Armor armor = PlayerInventory.GetArmorForId(gear.EquippedArmor, character.DefinitionId);

		PlayerTransformer transformer = CreateCharacterModel(character.DefinitionId);
		if (transformer == null) {
			yield break;
		}
		WeaponMelee meleeDef = dataModel.MeleeWeaponDefinitionForId(melee.DefinitionId);
		WeaponRanged rangedDef = dataModel.RangedWeaponDefinitionForId(ranged.DefinitionId);
		GameObject meleePrefab = null;
		GameObject rangedPrefab = null;
		yield return StartCoroutine(LoadPrefab(dataModel.GetMeleeWeaponBundleId(meleeDef), meleeDef.Asset, p => meleePrefab = p));
		yield return StartCoroutine(LoadPrefab(dataModel.GetRangedWeaponBundleId(rangedDef), rangedDef.Asset, p => rangedPrefab = p));

		PlayerController player = PlayerController.instance;
		UIController ui = player.uiController;
		player.Initialize(transformer, Instantiate(meleePrefab) as GameObject, Instantiate(rangedPrefab) as GameObject,
			dataModel, character, melee, ranged, armor);
		CameraManager.instance.Init(transformer);
		yield return StartCoroutine(EnemySpawner.instance.Initialize());

		ThriftDataModel.Mission mission = missions.missionDef;
		int objectiveId = profile.CurrentObjectiveForMission(mission);
		Objective objective = objectiveId != -1 ? dataModel.ObjectiveDefinitionForId(objectiveId) : null;
		stats = missions.minigameMgr.GetPlayerStats();
		stats.hudController = ui;
		stats.audioController = player.audioController;
		stats.LoadObjectiveData(objective);
		stats.SetOldLevelScore(profile.ScoreForMission(mission.MissionId));
		ui.SetupUIForObjectiveType(objective);
		ui.MissionTimer = missions.Timer;
		bossManager.hudController = ui;

		levelUpData = new CharacterLevelupStatsModel();
		ThriftDataModel.Character characterDef = dataModel.CharacterDefinitionForId(character.DefinitionId);
		levelUpData.charName = characterDef != null ? characterDef.CharacterName : string.Empty;
		levelUpData.startLevel = character.Level;
		levelUpData.startHp = character.Hp;
		levelUpData.startMeleeDmg = character.DpMelee;
		levelUpData.startRangedDmg = character.DpRanged;

		missions.MissionReady(OnMissionComplete);
		TF2AssetBundlePreLoader.Instance.lockBackgroundDownloadsLazy = true;
		yield return ui.StartCoroutine(ui.ShowIntro());

		missions.StartMission();
		Singleton<QualitySettingsManager>.Instance.setAutoAdjust(true);
		EnemySpawner.instance.started = true;
		player.GetComponent<PlayerMotor>().started = true;
		stats.tracking = true;
		if (mission.IsSurvival) {
			ui.HideProgressBar();
		}
		else {
			ui.NotificateTimeRemain();
		}
	}

	PlayerTransformer CreateCharacterModel(int characterId)
	{
		foreach (CharacterModel entry in characterModels) {
			if (entry.characterId == characterId && entry.prefab != null) {
				PlayerTransformer model = Instantiate(entry.prefab) as PlayerTransformer;
				Utilities.ReparentTransformWRT(PlayerController.instance.playerTransformerNode.transform, model.transform);
				return model;
			}
		}
		Debug.LogError("No mission model for character " + characterId);
		return null;
	}

	/// <summary>
	/// Loads a prefab from its bundle; a missing one is replaced by an empty object of that name.
	/// </summary>
	IEnumerator LoadPrefab(int bundleId, string asset, Action<GameObject> done)
	{
		bool loaded = false;
		Singleton<AssetBundleManager>.Instance.GetAssetBundle(bundleId, (err, bundle, meta) => {
			GameObject prefab = (err == null && bundle != null) ? bundle.Load(asset, typeof(GameObject)) as GameObject : null;
			done(prefab != null ? prefab : new GameObject(asset));
			loaded = true;
		});
		while (!loaded) {
			yield return null;
		}
	}

	/// <summary>
	/// Called when the server has answered the finished mission: opens the results.
	/// </summary>
	void OnMissionComplete(MissionFinishResponse response)
	{
		MissionCompleteSceneModel results = new MissionCompleteSceneModel();
		results.playerStats = stats;
		results.serverResponse = response;
		results.mission = Singleton<MissionManager>.Instance.missionDef;
		results.missionSuccessful = response.MissionSuccess;
		results.characterLevelUp = response.LevelUp;
		results.xpGained = response.XpGained;
		// The profile already holds the finished run, and the results screen reports this level at once.
		levelUpData.endLevel = Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter.Level;
		results.levelUpData = levelUpData;
		results.hasBoss = Singleton<MissionManager>.Instance.IsBossMission;
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.MissionResults, results, false);
	}

	public void BossEncountered(Enemy boss)
	{
		bossManager.AddBoss(boss);
		bossActive = true;
		UIController ui = PlayerController.instance.uiController;
		ui.ResetBossBar();
		ui.SetBossName(boss.name.Replace("(Clone)", string.Empty));
		ui.ShowBossBar();

		BossAnimationController animation = boss.GetComponentInChildren<BossAnimationController>();
		if (animation != null) {
			animation.TriggerEntryAnimation();
		}
		AudioSource music = GetComponent<AudioSource>();
		AudioClip clip = boss.GetMusicClip();
		if (music != null && clip != null && music.clip != clip) {
			musicBeforeBoss = music.clip;
			music.clip = clip;
			music.Play();
		}
	}

	/// <summary>
	/// A boss left the field; once none has health left the boss bar goes and the music returns.
	/// </summary>
	public void BossGone()
	{
		if (bossManager.GetCurrentHP() > 0f) {
			return;
		}
		ClearBossManager();
		AudioSource music = GetComponent<AudioSource>();
		if (music != null && musicBeforeBoss != null) {
			music.clip = musicBeforeBoss;
			music.Play();
			musicBeforeBoss = null;
		}
	}

	public void ClearBossManager()
	{
		bossManager.ClearBosses();
		bossActive = false;
		PlayerController.instance.uiController.HideBossBar();
	}
}
