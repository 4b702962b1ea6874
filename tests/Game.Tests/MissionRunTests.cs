/*
 * These tests build Minigame scene objects by hand and then run the game's own mission components
 * against them. Helpers wire the HUD, the player, enemy bodies, the spawner, the track and the
 * script root. Objects are created under inactive parents and switched on only after their fields
 * are set, so each Awake and Start sees a complete graph. Tests then advance time with Step, Run
 * and RunUntil from Loopback and check labels, timers, positions and component state. Two tests
 * open a Loopback for a server round trip. The rest put a DataModel straight into the
 * DataModelManager singleton.
 */
using System.Collections.Generic;
using System.IO;
using ThriftDataModel;
using ThriftProtocol;
using ThriftProtocol.Mission;
using UnityEngine;
using Xunit;
using Objective = ThriftDataModel.Objective;
using static Game.Tests.Loopback;

namespace Game.Tests {
	/// <summary>
	/// In-mission jobs run through the game's own code on the engine stand-in, with the objects a
	/// Minigame scene would hold: a run from its start to the server's answer, pickups and score, the
	/// HUD, bosses, scripted sequences, the specials, the enemy waves and enemy movement.
	/// </summary>
	[Collection("Engine")]
	public class MissionRunTests {
		/// <summary>
		/// xunit builds a new instance of this class for every test, so each test begins with a
		/// freshly reset frame loop. The Engine collection runs its tests one at a time, which
		/// matters because they share singletons.
		/// </summary>
		public MissionRunTests() { FrameLoop.Reset(); }

		/// <summary>
		/// Creates a named object under parent and adds T. If the parent is inactive, the new
		/// component does not wake until an ancestor is switched on.
		/// </summary>
		static T Child<T>(Transform parent, string name) where T : Component {
			GameObject go = new GameObject(name);
			go.transform.parent = parent;
			return go.AddComponent<T>();
		}

		static UISprite Button(Transform parent, string name) {
			UISprite button = Child<UISprite>(parent, name);
			// The swapper's first sprite name is the button name plus "Up", so "jump" gets
			// "jumpUp".
			button.gameObject.AddComponent<SpriteSwapper>().spriteName1 = name + "Up";
			return button;
		}

		/// <summary>The in-mission HUD as the Minigame scene holds it, with its loading screen.</summary>
		static UIController Hud() {
			// The root stays inactive until Player switches it on, so UIController and its
			// children wake only after every field below has been assigned.
			GameObject root = new GameObject("HUD root");
			root.SetActive(false);
			Transform t = root.transform;
			GameObject loading = new GameObject("Loading");
			// The loading screen is held inactive and registered as a persistent scene object
			// whose parent is the HUD root.
			loading.SetActive(false);
			loading.AddComponent<MinigameLoadingScreenController>().loadingScreen = Child<UIPanel>(loading.transform, "panel");
			root.AddComponent<PersistentSceneObjects>().persistentObjects = new List<PersistentSceneObject> {
				new PersistentSceneObject { prefab = loading, parentObject = root } };

			UIController ui = root.AddComponent<UIController>();
			// The stat tracker sits on its own top-level object, not under the HUD root, so it is
			// active as soon as it is added.
			ui.playerStats = new GameObject("stats").AddComponent<PlayerStatTracker>();
			ui.HUD = new GameObject("HUD");
			ui.HUD.transform.parent = t;
			ui.progressBar = Child<UISlider>(t, "progress");
			ui.comboLabel = Child<UILabel>(t, "combo");
			ui.comboLabel.gameObject.AddComponent<TweenScale>();
			ui.levelScore = Child<UILabel>(t, "score");
			ui.bossNameLabel = Child<UILabel>(t, "bossName");
			ui.bossBar = Child<UISlider>(t, "bossBar");
			ui.bossBar.foregroundWidget = Child<UISprite>(ui.bossBar.transform, "fill");
			ui.bossBarLag = Child<UISlider>(t, "bossBarLag");
			ui.bossBarLag.foregroundWidget = Child<UISprite>(ui.bossBarLag.transform, "fill");
			ui.healthCurrent = Child<MeshRenderer>(t, "health");
			ui.healthDrain = Child<MeshRenderer>(t, "drain");
			ui.damageDrainRate = 1f;
			ui.healthLabel = new GameObject("healthLabel");
			ui.healthLabel.transform.parent = t;
			Child<UILabel>(ui.healthLabel.transform, "text");
			ui.blueSparkCount = Child<UILabel>(t, "blue");
			ui.greenSparkCount = Child<UILabel>(t, "green");
			ui.redSparkCount = Child<UILabel>(t, "red");
			ui.timeRemainLabel = Child<UILabel>(t, "timeLeft");
			// The remaining-time display is a TweenPosition object with a TitleLabel child label.
			ui.timeRemain = Child<TweenPosition>(t, "timeRemain").gameObject;
			Child<UILabel>(ui.timeRemain.transform, "TitleLabel");

			UIObjectiveManager objectives = Child<UIObjectiveManager>(t, "objective");
			Transform o = objectives.transform;
			objectives.star = Child<UISprite>(o, "star");
			objectives.star.gameObject.AddComponent<TweenScale>();
			// The star starts hidden; the sparks test expects it to be shown once the objective is
			// complete.
			objectives.star.gameObject.SetActive(false);
			objectives.objectiveIntroText = Child<UILabel>(o, "intro");
			objectives.objectiveIntroText.gameObject.AddComponent<TweenScale>();
			objectives.objectiveIntroText.gameObject.AddComponent<TweenAlpha>();
			objectives.objectiveText = Child<UILabel>(o, "text");
			objectives.objectiveProgress = Child<UILabel>(o, "progress");
			objectives.objectiveProgress.gameObject.AddComponent<TweenScale>();
			objectives.objectiveTotal = Child<UILabel>(o, "total");
			objectives.objectiveSlashText = Child<UILabel>(o, "slash");
			ui.objectiveManager = objectives;

			UIActionButtonManager buttons = Child<UIActionButtonManager>(t, "buttons");
			Transform b = buttons.transform;
			buttons.jump = Button(b, "jump");
			buttons.xform = Button(b, "xform");
			buttons.shoot = Button(b, "shoot");
			buttons.dash = Button(b, "dash");
			buttons.specialBar = Child<UISlider>(b, "special");
			// The special bar also carries a UISprite, which the special test reads to check the
			// sprite name set by UIOverride.
			buttons.specialBar.gameObject.AddComponent<UISprite>();
			GameObject segments = new GameObject("4 segments");
			segments.SetActive(false);
			segments.transform.parent = b;
			// GetComponent rather than AddComponent: this relies on the segment manager already
			// being on the buttons object once UIActionButtonManager is added.
			buttons.GetComponent<SpecialBarSegmentManager>().segmentGroups = new GameObject[4];
			// Only index 3 is filled, the "4 segments" group. The special test sets
			// specialBarSegments to 4 and expects this group to be shown, so the index is the
			// segment count minus one.
			buttons.GetComponent<SpecialBarSegmentManager>().segmentGroups[3] = segments;
			ui.buttonManager = buttons;
			return ui;
		}

		/// <summary>The player object without its character model; its HUD is shown once both are in place.</summary>
		static PlayerController Player(UIController hud) {
			// The state machine, shoot behaviour and combo controller are all fetched with
			// GetComponent right after PlayerController is added, so they come onto the same
			// object with it.
			PlayerController player = new GameObject("player").AddComponent<PlayerController>();
			player.uiController = hud;
			// The prefab links its state machine and shooting component through private serialized fields.
			UiTweenTests.Set(player, "stateMachine", player.GetComponent<PlayerStateMachine>());
			UiTweenTests.Set(player, "shootBehavior", player.GetComponent<PlayerShootBehavior>());
			ComboController combo = player.GetComponent<ComboController>();
			// With these values the sparks test sees five kills shown as "3X". After 2.1 s, just
			// past the 2 s degradeTime, the kill count falls from 5 to 4.
			combo.maxCombo = 5;
			combo.maxKillStreak = 10;
			combo.degradeTime = 2f;
			// The HUD is switched on last, once the player holds it, so its components wake with
			// the player already in place.
			hud.gameObject.SetActive(true);
			return player;
		}

		/// <summary>An enemy with its prefab's body, made ready by the spawner's Initialize with the given health.</summary>
		static T Spawn<T>(string name, int hp, EnemyAudio audio = null) where T : Enemy {
			// The "(Clone)" suffix makes the name look like an instantiated prefab. The object
			// stays inactive while Body adds every component, so none of them wakes before its
			// neighbours exist.
			GameObject go = new GameObject(name + "(Clone)");
			go.SetActive(false);
			T enemy = Body<T>(go);
			go.SetActive(true);
			// Initialize gets a separate object named after the enemy, the number 7 and enemy data
			// carrying only Hp. The boss test expects the boss bar to show this name, "Stinger".
			enemy.Initialize(new GameObject(name), 7, new ThriftDataModel.Enemy { Hp = hp }, audio, null, null);
			return enemy;
		}

		/// <summary>An enemy's body as its prefab holds it: motor, mover, action states, animation, one robot form.</summary>
		static T Body<T>(GameObject go) where T : Enemy {
			// Used on fresh objects, on objects loaded from bundles and on the debug wave's
			// prefab. Each gets the same body: an empty move list, a disabled animation controller
			// and a single "robot" form.
			go.AddComponent<Rigidbody>();
			go.AddComponent<Motor>();
			go.AddComponent<Mover>().moveSequences = new List<MoveSequence>();
			go.AddComponent<EnemyStateMachine>();
			go.AddComponent<EnemyAnimationController>().enabled = false;
			T enemy = go.AddComponent<T>();
			enemy.characterForms = new List<CharacterFormInfo> { Child<CharacterFormInfo>(go.transform, "robot") };
			return enemy;
		}

		/// <summary>
		/// Sets the total time and a 30 s buffer, then calls MissionReady before StartMission. The
		/// sparks test expects the clock to drop to this 30 s buffer once the objective is met.
		/// </summary>
		static MissionManager StartedMission(float seconds) {
			MissionManager missions = Singleton<MissionManager>.Instance;
			missions.Timer.TotalMissionTime = seconds;
			missions.Timer.BufferTime = 30f;
			missions.MissionReady(null);
			missions.StartMission();
			return missions;
		}

		// ---- C1, C2, C5, C12 a mission run from its start to the server's answer

		/// <summary>
		/// The Minigame scene's objects: the HUD, the player and the mission models of its characters,
		/// input, pickups, camera, enemy spawner, track and the mission's script root.
		/// </summary>
		static void Minigame() {
			// The HUD is built before the player because Player(hud) switches the HUD root on.
			UIController hud = Hud();
			PlayerController player = Player(hud);
			// One "model" child serves both as the dash offset node and as the node the
			// transformer model hangs from.
			player.DashOffsetNode = new GameObject("model").transform;
			player.DashOffsetNode.parent = player.transform;
			player.playerTransformerNode = player.DashOffsetNode.gameObject;
			player.audioController = Child<PlayerStateAudioController>(player.transform, "audio");
			player.dashDamageData = new AttackInfo();
			player.ramDamageData = new AttackInfo();
			PlayerAnimationController animation = player.GetComponent<PlayerAnimationController>();
			animation.generalAudio = Child<AudioSource>(player.transform, "general");
			animation.movementAudio = Child<AudioSource>(player.transform, "movement");
			animation.runStepsClips = new AudioClip[0];
			new GameObject("input").AddComponent<InputController>();
			new GameObject("collectibles").AddComponent<CollectibleGenerator>().collectiblePrefabs = new List<Transform>();

			GameObject camera = new GameObject("camera");
			// The camera stays inactive while all thirteen mode components are added, then
			// CameraManager, so the manager wakes with every mode already on the object.
			camera.SetActive(false);
			foreach (System.Type mode in new[] { typeof(CameraFollow), typeof(CameraDeathblow), typeof(CameraHighlight), typeof(CameraCarForm),
				typeof(CameraDash), typeof(CameraRoadRage), typeof(CameraDying), typeof(CameraVictory), typeof(CameraJumpUp), typeof(CameraJumpDown),
				typeof(CameraJumpHover), typeof(CameraHighlightFixedPoint), typeof(CameraShake) }) {
				camera.AddComponent(mode);
			}
			camera.AddComponent<CameraManager>().playerController = player;
			camera.SetActive(true);

			// "assets" stays inactive for good. The spawner and track objects are top level and
			// active, but the templates they refer to sit under this inactive parent and never
			// wake on their own.
			GameObject assets = new GameObject("assets");
			assets.SetActive(false);
			Spawner(assets.transform);
			Track(assets.transform);

			// The scout's mission model: car and robot, the robot's weapon hands, pickup radii and attack probes.
			PlayerTransformer scout = Child<PlayerTransformer>(assets.transform, "scout");
			scout.CarNode = Child<Animator>(scout.transform, "car").gameObject;
			scout.RobotNode = Child<Animator>(scout.transform, "robot").gameObject;
			scout.CarNode.AddComponent<PlayerAnimEvents>();
			scout.RobotNode.AddComponent<PlayerAnimEvents>();
			CharacterWeaponPlacementManager hands = scout.RobotNode.AddComponent<CharacterWeaponPlacementManager>();
			hands.meleeWeaponAttach = Child<MeshFilter>(hands.transform, "melee").transform;
			hands.rangedWeaponAttach = Child<MeshFilter>(hands.transform, "ranged").transform;
			scout.carCollectorCollider = Child<CapsuleCollider>(scout.CarNode.transform, "pickup");
			scout.robotCollectorCollider = Child<CapsuleCollider>(scout.RobotNode.transform, "pickup");
			scout.ForwardProbe = Child<MeshRenderer>(scout.transform, "forward").transform;
			scout.RamProbe = Child<MeshRenderer>(scout.transform, "ram").transform;

			// The script root wakes only after the scene controller has been given its character
			// list. Character id 1 maps to the scout model built above.
			GameObject root = new GameObject("Minigame");
			root.SetActive(false);
			root.AddComponent<MiniGameManager>().playerStats = hud.playerStats;
			root.AddComponent<MinigameSceneController>().characterModels = new List<MinigameSceneController.CharacterModel> {
				new MinigameSceneController.CharacterModel { characterId = 1, prefab = scout } };
			root.SetActive(true);
		}

		/// <summary>The enemy spawner with the move sequences, move events, weapons and behaviour its enemies are built from.</summary>
		static void Spawner(Transform assets) {
			// The spawner object stays inactive until its entrances, move patterns, event timers,
			// weapons and behaviour are all assigned.
			GameObject go = new GameObject("spawner");
			go.SetActive(false);
			EnemySpawner spawner = go.AddComponent<EnemySpawner>();
			spawner.moveEntrances = new List<EntranceMoveSequence> { new EntranceMoveSequence { name = "Front_Robot" }, new EntranceMoveSequence { name = "Behind_Car" } };
			spawner.movePatterns = new List<MoveSequence>();
			foreach (string name in new[] { "GetInPosition_Front_Ground", "GetInPosition_Behind_Ground", "Transform", "Moving_Robot", "Lane_Robot",
				"Escape_Robot", "Melee", "KeepDistance1", "KeepDistance2", "ChargeEscape", "GotHit" }) {
				// Each of the eleven named patterns holds two default MoveActions.
				spawner.movePatterns.Add(new MoveSequence { name = name, moveActions = new List<MoveAction> { new MoveAction(), new MoveAction() } });
			}
			spawner.moveEventsPrefab = new GameObject("move events");
			spawner.moveEventsPrefab.transform.parent = assets;
			foreach (string name in new[] { "GetInPosition_Front_Done", "GetInPosition_Behind_Done", "ChargeEscape", "GotHit", "HitOtherEnemy" }) {
				// Each event timer gets an eventName equal to its object name.
				Child<MoveEventTimer>(spawner.moveEventsPrefab.transform, name).eventName = name;
			}
			spawner.weaponPrefabs = new List<EnemyWeaponPrefab> {
				new EnemyWeaponPrefab { weaponType = EnemyWeaponType.Plasma, prefab = Child<MeshFilter>(assets, "plasma").gameObject },
				new EnemyWeaponPrefab { weaponType = EnemyWeaponType.Machine, prefab = Child<MeshFilter>(assets, "machine").gameObject } };
			spawner.defaultEnemyBehavior = Child<EnemyBehavior>(assets, "behavior");
			go.SetActive(true);
		}

		/// <summary>The track: one environment of one 100 m piece of road.</summary>
		static void Track(Transform assets) {
			TF2Environment.Environment desert = Child<TF2Environment.Environment>(assets, "desert");
			Segment road = Child<Segment>(assets, "road");
			road.exit = Child<SegmentExit>(road.transform, "exit");
			// The exit sits 100 units along z from the road's origin. The mission test expects the
			// player beyond z 100 after the outro, past this first piece.
			road.exit.transform.localPosition = new Vector3(0f, 0f, 100f);
			// The road is added to the SegmentFactory the environment object already carries,
			// reached with GetComponent.
			desert.GetComponent<SegmentFactory>().segments.Add(road);
			GameObject go = new GameObject("track");
			go.SetActive(false);
			PathManager track = go.AddComponent<PathManager>();
			track.environment = go.AddComponent<TF2Environment.EnvironmentSystem>();
			track.environment.environments = new List<TF2Environment.Environment> { desert };
			track.startExit = Child<SegmentExit>(go.transform, "start");
			go.SetActive(true);
		}

		/// <summary>What the bundles hold beyond a blank object: the blaster's gun and the enemies' bodies.</summary>
		static void BundleContent() {
			// Registers callbacks with the AssetBundleManager. When a bundle arrives, each
			// callback loads the named asset and adds the parts a real prefab would hold. The err
			// argument is not checked. Since C# 5, each foreach iteration has its own asset
			// variable, so each enemy callback loads its own asset even if it runs after the loop
			// ends.
			DataModel model = Singleton<DataModelManager>.Instance.DataModel;
			WeaponRanged blaster = model.RangedWeaponDefinitionForId(1);
			Singleton<AssetBundleManager>.Instance.GetAssetBundle(model.GetRangedWeaponBundleId(blaster),
				(err, bundle, meta) => ((GameObject)bundle.Load(blaster.Asset, typeof(GameObject))).AddComponent<GunController>());
			foreach (EnemyAsset asset in model.EnemyAssets.Values) {
				Singleton<AssetBundleManager>.Instance.GetAssetBundle(model.GetEnemyAssetBundleId(asset),
					(err, bundle, meta) => Body<Enemy>((GameObject)bundle.Load(asset.Asset, typeof(GameObject))));
			}
		}

		[Fact]
		public void AMissionRunsFromItsStartUntilItsObjectiveIsMetAndItsTimeUpThenTheServerJudgesIt() {
			using (Loopback game = new Loopback()) {
				// The credit balance is taken before the run, so the final check compares against
				// it.
				int credits = game.Balance("credits");
				// The completion flag is cleared first, so the final check shows this run set it
				// to 1.
				PlayerPrefs.DeleteKey(Constants.PlayerPrefKeys.MissionComplete);
				BundleContent();
				// The SceneBuilder's callback gets the level index of each scene being loaded.
				// Only the Minigame and results-transition levels get objects here.
				new GameObject("levels").AddComponent<JobUiTests.SceneBuilder>().build = level => {
					if (level == (int)SceneRegistry.Scene.Minigame) Minigame();
					if (level == (int)SceneRegistry.Scene.MissionResultsTransition) {
						GameObject transition = new GameObject("MissionResultsTransition");
						transition.AddComponent<UICamera>();
						transition.AddComponent<MissionResultsTransitionSceneController>();
					}
				};

				// As the character prep screen starts it: the server takes the energon, and the run lasts as long as its two waves, plus 10 s.
				MissionManager missions = Singleton<MissionManager>.Instance;
				missions.InitMission(1);
				RunUntil(() => missions.startMissionResponded, "mission start");
				// The expected 9 is the player's energon after the mission start response.
				Assert.Equal(9, game.Server.Player.Profile.CurrentEnergon());
				SceneTransitionManager.PushToScene(SceneRegistry.Scene.Minigame, new MinigameSceneModel(), false);
				RunUntil(() => missions.Timer.Started, "intro");
				Assert.Equal(50f, missions.Timer.TimeRemaining, 0);
				UIController hud = PlayerController.instance.uiController;
				// The objective total of "5" matches the five kills reported below.
				Assert.Equal("5", hud.objectiveManager.objectiveTotal.text);
				// With no gear mods: the character's and the armor's health, and one shot per 1 / rate of fire seconds.
				PlayerController player = PlayerController.instance;
				Assert.Equal(player.activeCharacter.Hp + player.currentGear.armor.Hp, player.maxHP);
				Assert.Equal(1f / (float)Singleton<DataModelManager>.Instance.DataModel.WeaponsRanged[player.currentGear.rangedWeapon.DefinitionId].RateOfFire, player.ShootBehavior.fireRate);
				Enemy[] enemies = EnemySpawner.instance.GetComponentsInChildren<Enemy>(true);
				// The true argument counts inactive children too, so both enemies are found even
				// if they have not appeared yet.
				Assert.Equal(2, enemies.Length);

				// Five kills, as enemies report them, meet the first objective; 10 s later the time is up and the outro plays.
				for (int i = 0; i < 5; i++) Singleton<EventObserver>.Instance.EnemyKilled(enemies[0], new AttackInfo());
				Assert.Equal("Complete!", hud.objectiveManager.objectiveText.text);
				// Runs 10.1 s, a tenth past the 10 s, so the deadline is surely crossed.
				Run(10.1f);
				Assert.False(missions.inProgress);
				Assert.Equal(CameraMode.VictoryFollow, CameraManager.instance.mode);
				Assert.True(PlayerController.instance.transform.position.z > 100f);

				// The results transition sends the finish; the answer brings the star and the rewards, then the results open.
				RunUntil(() => SceneTransitionManager.GetCurrentScene() == SceneRegistry.Scene.MissionResults, "mission finish");
				Assert.Equal(1, game.Profile.StarsEarnedForMission(1));
				// The expected balance is the starting credits plus 50 plus 200, two amounts
				// granted by the finish response.
				Assert.Equal(credits + 50 + 200, game.Balance("credits"));
				Assert.Equal(1, PlayerPrefs.GetInt(Constants.PlayerPrefKeys.MissionComplete));
			}
		}

		// ---- C7 collectibles and score, C9 HUD counters

		[Fact]
		public void DroppedSparksArePickedUpCountedScoredAndCompleteTheObjectiveOnTheHud() {
			// Spark values come from the config: blue 5, green 10, red 25.
			Singleton<DataModelManager>.Instance.DataModel = new DataModel { Config = new Config { BlueSpark = 5, GreenSpark = 10, RedSpark = 25 } };
			MissionManager missions = StartedMission(100f);
			UIController hud = Hud();
			PlayerController player = Player(hud);
			player.audioController = new GameObject("playerAudio").AddComponent<PlayerStateAudioController>();
			PlayerStatTracker stats = hud.playerStats;
			var objective = new Objective { Type = ObjectiveType.SparksCollected, Count = 3, Description = "Collect 3 packs" };
			stats.hudController = hud;
			stats.audioController = player.audioController;
			// The objective is loaded into the stat tracker before the HUD is set up for it, and
			// tracking is switched on last.
			stats.LoadObjectiveData(objective);
			hud.MissionTimer = missions.Timer;
			hud.SetupUIForObjectiveType(objective);
			stats.tracking = true;

			// The spark prefabs, in CollectibleType order.
			GameObject assets = new GameObject("assets");
			assets.SetActive(false);
			var prefabs = new List<Transform>();
			foreach (CollectibleType type in new[] { CollectibleType.SparkBlue, CollectibleType.SparkGreen, CollectibleType.SparkRed }) {
				Collectible spark = Child<Collectible>(assets.transform, type.ToString());
				spark.type = type;
				spark.gameObject.AddComponent<Rigidbody>();
				prefabs.Add(spark.transform);
			}
			CollectibleGenerator generator = new GameObject("collectibles").AddComponent<CollectibleGenerator>();
			generator.collectiblePrefabs = prefabs;
			generator.player = player;
			// One step lets the HUD set up its objective. The test expects the panel to show
			// "ENERGON PACKS", not the objective's Description.
			FrameLoop.Step();
			Assert.Equal("ENERGON PACKS", hud.objectiveManager.objectiveText.text);
			Assert.Equal("3", hud.objectiveManager.objectiveTotal.text);

			// An enemy 30 ahead and off the road to the right drops two blue sparks and a red one.
			var drops = new DropData();
			drops.SetDropCount(CollectibleType.SparkBlue, 2);
			drops.SetDropCount(CollectibleType.SparkRed, 1);
			// The drop is made at x 14, z 30. The test expects the first spark at x 10 rather than
			// 14, 3 units up and moving forward at 15, with each spark taking its value from the
			// config.
			generator.GenerateCollectiblesFromData(drops, new Vector3(14f, 0f, 30f));
			Collectible[] live = generator.GetComponentsInChildren<Collectible>();
			Assert.Equal(3, live.Length);
			Assert.Equal(3, generator.NumLiveInstances());
			Assert.Equal(new Vector3(10f, 3f, 30f), live[0].transform.position);
			Assert.Equal(new Vector3(0f, 0f, 15f), live[0].rigidbody.velocity);
			Assert.Equal(new[] { 5, 5, 25 }, new[] { live[0].value, live[1].value, live[2].value });

			PlayerCollectiblesHandler pickups = player.GetComponent<PlayerCollectiblesHandler>();
			foreach (Collectible spark in live) pickups.Collect(spark);
			// Counts per type are summed values: two blues at 5 give 10, one red gives 25. Their
			// total, 35, is the level score checked below.
			Assert.Equal(10, pickups.GetCountForType(CollectibleType.SparkBlue));
			Assert.Equal(25, pickups.GetCountForType(CollectibleType.SparkRed));
			// Picking up returns every spark, so the generator has no live instances left and all
			// three objects are inactive.
			Assert.Equal(0, generator.NumLiveInstances());
			Assert.All(live, spark => Assert.False(spark.gameObject.activeInHierarchy));

			PlayerMissionStats result = stats.GetMissionStats();
			// SparksCollected counts pieces, not value: 3 pieces meet the objective's Count of 3.
			Assert.Equal(3, result.SparksCollected);
			Assert.Equal(2, result.BlueSparks);
			Assert.Equal(1, result.RedSparks);
			Assert.True(result.ObjectiveComplete);
			Assert.Equal(35, stats.levelScore);
			// Meeting the objective switched the clock to the buffer time.
			Assert.Equal(30f, missions.Timer.TimeRemaining, 3);

			// The HUD labels change only after a frame step, so the step comes before they are
			// read.
			FrameLoop.Step();
			Assert.Equal("35", hud.levelScore.text);
			Assert.Equal("x2", hud.blueSparkCount.text);
			Assert.Equal("x0", hud.greenSparkCount.text);
			Assert.Equal("x1", hud.redSparkCount.text);
			Assert.Equal("Complete!", hud.objectiveManager.objectiveText.text);
			Assert.True(hud.objectiveManager.star.gameObject.activeSelf);
			Assert.Equal("100%", hud.healthLabel.GetComponentInChildren<UILabel>().text);

			// Five kills in a row (counted by the player's melee hits) lift the combo to 3 of 5.
			ComboController combo = player.GetComponent<ComboController>();
			combo.IncreaseKillCount(5);
			FrameLoop.Step();
			Assert.Equal("3X", hud.comboLabel.text);
			Assert.False(combo.crossedComboThreshhold);
			Run(2.1f);
			// After 2.1 s, just past the 2 s degradeTime, one kill has dropped off.
			Assert.Equal(4, combo.currKillCount);

			// A pooled spark comes back for the next drop.
			generator.GenerateCollectiblesFromData(drops, new Vector3(0f, 0f, 30f));
			Assert.Contains(live[0], generator.GetComponentsInChildren<Collectible>());
		}

		// ---- C6 bosses

		[Fact]
		public void ABossBringsItsBarNameAndMusicTheBarFollowsTheBossesHealthAndLeavesWithThem() {
			Singleton<DataModelManager>.Instance.DataModel = new DataModel { Config = new Config() };
			MissionManager missions = StartedMission(100f);
			UIController hud = Hud();
			Player(hud);
			hud.playerStats.tracking = true;
			hud.MissionTimer = missions.Timer;
			GameObject sceneRoot = new GameObject("Minigame");
			// The scene root's AudioSource holds the run music. The test expects the boss music to
			// replace it and the run music to come back once the boss is beaten.
			AudioSource music = sceneRoot.AddComponent<AudioSource>();
			AudioClip runMusic = music.clip = new AudioClip();
			MinigameSceneController scene = sceneRoot.AddComponent<MinigameSceneController>();
			FrameLoop.Step();
			// Before any boss has been reported the bar is hidden.
			Assert.False(hud.bossBar.gameObject.activeSelf);

			// The spawner reports the boss: bar, name and the boss's own music.
			BossAudio bossAudio = new GameObject("bossAudio").AddComponent<BossAudio>();
			bossAudio.BossMusicClip = new AudioClip();
			// A 300 hp boss with its own audio; reporting it fills the bar to 1 and swaps the
			// music clip.
			EnemyBoss boss = Spawn<EnemyBoss>("Stinger", 300, bossAudio);
			scene.BossEncountered(boss);
			Assert.True(hud.bossBar.gameObject.activeSelf);
			Assert.Equal("Stinger", hud.bossNameLabel.text);
			Assert.Equal(1f, hud.bossBar.value);
			Assert.Same(bossAudio.BossMusicClip, music.clip);

			// Gone with health left (e.g. culled) keeps the bar; gone when beaten removes it.
			boss.TakeDamage(100f);
			scene.BossGone();
			Assert.True(hud.bossBar.gameObject.activeSelf);
			// 300 − 100 − 250 leaves the boss below zero, so it counts as beaten and its bar goes.
			boss.TakeDamage(250f);
			scene.BossGone();
			Assert.False(hud.bossBar.gameObject.activeSelf);
			Assert.Same(runMusic, music.clip);

			// Two bosses share one bar: their summed health, an overkilled one counting as none.
			var bosses = new BossManager { hudController = hud };
			EnemyBoss left = Spawn<EnemyBoss>("Left", 300), right = Spawn<EnemyBoss>("Right", 100);
			bosses.AddBoss(left);
			bosses.AddBoss(right);
			// The maximum is the sum of both bosses: 300 + 100 = 400.
			Assert.Equal(400f, bosses.GetMaxHP());
			hud.ResetBossBar();
			hud.ShowBossBar();
			left.TakeDamage(200f);
			// Left keeps 100 of 300. Right falls to −50, which counts as 0, not as a negative. The
			// bar reads 100 / 400 = 0.25 after BossManager.Update and one frame step.
			right.TakeDamage(150f);
			bosses.Update();
			FrameLoop.Step();
			Assert.Equal(0.25f, hud.bossBar.value, 3);
			Assert.Equal(1f, hud.bossBar.foregroundWidget.alpha);

			// Left now has 0 too, so the bar is empty and its fill turns fully transparent.
			left.TakeDamage(100f);
			bosses.Update();
			FrameLoop.Step();
			Assert.Equal(0f, hud.bossBar.value);
			Assert.Equal(0f, hud.bossBar.foregroundWidget.alpha);
			// The lag bar fades as well within 0.6 s.
			Run(0.6f);
			Assert.Equal(0f, hud.bossBarLag.alpha);
		}

		// ---- C10 tutorial and scripted sequences

		static T Node<T>(Transform machine, string name) where T : Component {
			// States are made inactive. The machines show the current state by switching its
			// object on, which is what the tests read through activeSelf.
			GameObject node = new GameObject(name);
			node.SetActive(false);
			node.transform.parent = machine;
			return node.AddComponent<T>();
		}

		[Fact]
		public void ALessonScriptTeachesOneButtonThenItsMessageMovesTheOtherScriptWhichHidesTheHud() {
			// Tutorial text id 3 is the entry the SetTutorialText below asks for.
			Singleton<DataModelManager>.Instance.DataModel = new DataModel {
				Config = new Config(),
				TutorialText = new Dictionary<int, TutorialTextEntry> { { 3, new TutorialTextEntry { Title = "JUMP", Text = "Tap to jump the barrier" } } } };
			UIController hud = Hud();
			Player(hud);
			new GameObject("input").AddComponent<InputController>();
			UILabel title = new GameObject("title").AddComponent<UILabel>();
			UILabel text = new GameObject("text").AddComponent<UILabel>();

			// Two scripts under the mission's script root, which holds the persistent messages.
			GameObject scripts = new GameObject("Tutorial");
			// The script root stays inactive until both machines are wired, so both start together
			// when it is switched on.
			scripts.SetActive(false);
			MiniGameManager manager = scripts.AddComponent<MiniGameManager>();
			PersistentMessageHandler messages = scripts.AddComponent<PersistentMessageHandler>();

			FSM.StateMachine lesson = Child<FSM.StateMachine>(scripts.transform, "Lesson");
			FSM.EmptyState teach = Node<FSM.EmptyState>(lesson.transform, "Teach");
			SetTutorialText words = teach.gameObject.AddComponent<SetTutorialText>();
			words.id = 3;
			words.title = title;
			words.text = text;
			teach.gameObject.AddComponent<ShowButtons>().jump = true;
			FSM.TimedTransition taught = teach.gameObject.AddComponent<FSM.TimedTransition>();
			taught.waitTime = 1f;
			// The lesson moves to Report 1 s after entering Teach, and Report sends JUMP_TAUGHT as
			// a persistent message.
			taught.nextState = Node<FSM.EmptyState>(lesson.transform, "Report");
			taught.nextState.gameObject.AddComponent<SendPersistentMessage>().message = "JUMP_TAUGHT";
			lesson.startState = teach;
			lesson.runOnStart = true;

			FSM.StateMachine flow = Child<FSM.StateMachine>(scripts.transform, "Flow");
			FSM.EmptyState wait = Node<FSM.EmptyState>(flow.transform, "Wait");
			FSM.PersistentMessageTransition heard = wait.gameObject.AddComponent<FSM.PersistentMessageTransition>();
			heard.message = "JUMP_TAUGHT";
			// The waiting script clears the message once it has seen it.
			heard.clearMessageOnCheck = true;
			heard.nextState = Node<FSM.EmptyState>(flow.transform, "Hide");
			heard.nextState.gameObject.AddComponent<ShowHud>().show = false;
			flow.startState = wait;
			flow.runOnStart = true;
			scripts.SetActive(true);
			FrameLoop.Step();

			// Waking the script root registers its MiniGameManager with the MissionManager.
			Assert.Same(manager, Singleton<MissionManager>.Instance.minigameMgr);
			Assert.Equal("JUMP", title.text);
			Assert.Equal("Tap to jump the barrier", text.text);
			UIActionButtonManager buttons = hud.buttonManager;
			Assert.True(buttons.jump.gameObject.activeSelf);
			// Only jump is shown; every other action button and the special bar stay hidden.
			Assert.False(buttons.xform.gameObject.activeSelf || buttons.shoot.gameObject.activeSelf || buttons.dash.gameObject.activeSelf);
			Assert.False(buttons.specialBar.gameObject.activeSelf);

			// At 0.5 s the lesson's 1 s wait has not run out, so the flow is still waiting and the
			// HUD is still shown.
			Run(0.5f);
			Assert.True(wait.gameObject.activeSelf);
			Assert.True(hud.HUD.activeSelf);

			// The lesson's report reaches the waiting script, which takes (clears) the message.
			Run(0.7f);
			Assert.True(taught.nextState.gameObject.activeSelf);
			Assert.True(heard.nextState.gameObject.activeSelf);
			Assert.False(hud.HUD.activeSelf);
			Assert.False(messages.CheckMessage("JUMP_TAUGHT", false));
		}

		[Fact]
		public void AScriptWaitingForAMessageLoopsUntilItComesThenTakesTheMessagePathAndASendBeforeTheHandlerWokeIsKept() {
			GameObject scripts = new GameObject("Tutorial");
			scripts.SetActive(false);
			// This sender is added before the handler exists on the object. The test expects its
			// READY message to be kept, not lost.
			scripts.AddComponent<SendPersistentMessage>().message = "READY";
			PersistentMessageHandler messages = scripts.AddComponent<PersistentMessageHandler>();
			FSM.StateMachine flow = Child<FSM.StateMachine>(scripts.transform, "Flow");
			FSM.EmptyState wait = Node<FSM.EmptyState>(flow.transform, "Wait");
			FSM.PersistentMessageTransition heard = wait.gameObject.AddComponent<FSM.PersistentMessageTransition>();
			heard.message = "JUMP_TAUGHT";
			FSM.EmptyState hide = Node<FSM.EmptyState>(flow.transform, "Hide");
			heard.nextState = hide;
			// With no message, the flow goes to Again, and 0.2 s later back to Wait, so it checks
			// again every loop.
			heard.nextStateNoMessage = Node<FSM.EmptyState>(flow.transform, "Again");
			FSM.TimedTransition back = heard.nextStateNoMessage.gameObject.AddComponent<FSM.TimedTransition>();
			back.waitTime = 0.2f;
			back.nextState = wait;
			flow.startState = wait;
			flow.runOnStart = true;
			scripts.SetActive(true);
			Assert.True(messages.CheckMessage("READY", false));

			// Half a second of looping with no JUMP_TAUGHT does not reach Hide.
			Run(0.5f);
			Assert.False(hide.gameObject.activeSelf);
			messages.SendPersistentMessage("JUMP_TAUGHT");
			// Sent from outside, the message is picked up on a later check within 0.5 s, and the
			// flow takes the Hide path.
			Run(0.5f);
			Assert.True(hide.gameObject.activeSelf);
		}

		// ---- C3 player specials and input overrides

		[Fact]
		public void TheSpecialButtonDoublesTheFireRateUntilItsBarRunsDryThenTimeAndKillsRefillIt() {
			Singleton<DataModelManager>.Instance.DataModel = new DataModel { Config = new Config() };
			UIController hud = Hud();
			PlayerController player = Player(hud);
			// fireRate holds seconds between shots; 0.2 means five shots a second.
			player.ShootBehavior.fireRate = 0.2f;
			InputController input = new GameObject("input").AddComponent<InputController>();

			// The special on the character model, and what PlayerController.Initialize does with its overrides.
			GameObject model = new GameObject("rapid fire");
			// The model stays inactive until the special and its UIOverride are set. UIOverride
			// comes from GetComponent on the same object.
			model.SetActive(false);
			RateOfFireSpecial special = model.AddComponent<RateOfFireSpecial>();
			special.timeToFill = 10f;
			special.timeToDrain = 2f;
			special.rofMultiplier = 2f;
			UIOverride look = model.GetComponent<UIOverride>();
			look.useSpecialBar = true;
			look.specialBarSegments = 4;
			look.specialSprite = "rapidFire";
			model.SetActive(true);
			// The InputController gets every input override on the model, inactive ones included.
			// This is how it reaches the special.
			input.Overrides = model.GetComponentsInChildren<InputOverride>(true);
			look.OverrideUI(hud);
			FrameLoop.Step();
			UISlider bar = hud.buttonManager.specialBar;
			Assert.True(bar.gameObject.activeSelf);
			// With four segments the group at index 3 is shown.
			Assert.True(hud.buttonManager.GetComponent<SpecialBarSegmentManager>().segmentGroups[3].activeSelf);
			Assert.Equal("rapidFire", bar.GetComponent<UISprite>().spriteName);
			Assert.Equal(1f, bar.value);

			input.OnSpecialStart();
			// Starting the special divides the shot interval by rofMultiplier: 0.2 / 2 = 0.1 s,
			// which doubles the rate of fire.
			Assert.Equal(0.1f, player.ShootBehavior.fireRate, 4);
			Run(1f);
			// Draining takes 2 s, so after 1 s the bar is at about 0.5.
			Assert.Equal(0.5f, bar.value, 1);
			Run(1.2f);
			Assert.Equal(0.2f, player.ShootBehavior.fireRate, 4);
			// After 2.2 s the bar ran dry at 2 s and the rate went back to 0.2. The 0.2 s since
			// then refill at 1/10 a second, about 0.02, which stays under 0.03.
			Assert.True(bar.value < 0.03f);

			// Not full: the button does nothing. A kill adds a tenth, time the rest.
			input.OnSpecialStart();
			Assert.Equal(0.2f, player.ShootBehavior.fireRate, 4);
			float before = bar.value;
			Singleton<EventObserver>.Instance.EnemyKilled(null, new AttackInfo());
			Run(1f);
			// The kill adds 0.1, and 1 s at a 10 s fill time adds another 0.1.
			Assert.Equal(before + 0.1f + 0.1f, bar.value, 0.005f);
		}

		// ---- C5 enemies

		[Fact]
		public void DebugWavesSpawnTheirEnemiesWithTheSparksTheyDrop() {
			// The Minigame scene's spawner, set to the scene's debug waves: one enemy with two blue sparks and a red one.
			GameObject root = new GameObject("spawner");
			// The spawner object stays inactive until its debug data, entrance and behaviour are
			// assigned.
			root.SetActive(false);
			EnemySpawner spawner = root.AddComponent<EnemySpawner>();
			spawner.moveEntrances = new List<EntranceMoveSequence> { new EntranceMoveSequence { name = "Front_Robot" } };
			spawner.defaultEnemyBehavior = Child<EnemyBehavior>(root.transform, "behavior");
			EnemySpawnDebugData debug = spawner.debugEnemySpawnData = root.AddComponent<EnemySpawnDebugData>();
			GameObject assets = new GameObject("assets");
			assets.SetActive(false);
			GameObject grounder = new GameObject("Grounder");
			grounder.transform.parent = assets.transform;
			Enemy prefab = Body<Enemy>(grounder);
			spawner.moveEventsPrefab = new GameObject("move events");
			spawner.moveEventsPrefab.transform.parent = assets.transform;
			// The definition's enemyId 7 is what the wave's DebugEnemy refers to. Its prefab is a
			// body built under the inactive assets object.
			debug.enemyDefinitions = new List<EnemyDef> { new EnemyDef { enemyId = 7, prefab = prefab.gameObject, hp = 50,
				entrance = EnemyEntrance.Front, attackPattern = EnemyAttackPattern.Custom, weaponType = EnemyWeaponType.Fist } };
			debug.bossDefinitions = new List<BossDef>();
			debug.debugWaves = new List<DebugEnemyWave> { new DebugEnemyWave { SpawnTime = 30,
				Enemies = new[] { new DebugEnemy { EnemyId = 7, BlueSparks = 2, RedSparks = 1 } } } };
			root.SetActive(true);

			// Initialize runs as a coroutine, and started is set before the frame step that lets
			// it spawn.
			spawner.StartCoroutine(spawner.Initialize());
			spawner.started = true;
			FrameLoop.Step();
			// Inactive children are searched too. The test expects exactly one enemy.
			Enemy enemy = Assert.Single(spawner.GetComponentsInChildren<Enemy>(true));
			var drops = new List<CollectibleType>();
			enemy.Drops.GetDrops(drops);
			// Drops come back in order: both blue sparks, then the red one.
			Assert.Equal(new[] { CollectibleType.SparkBlue, CollectibleType.SparkBlue, CollectibleType.SparkRed }, drops);
		}

		[Fact]
		public void AFlyerWhoseShotDownSequenceIsLeftEmptyTakesItsHitsAtOnce() {
			Singleton<DataModelManager>.Instance.DataModel = new DataModel { Config = new Config() };
			EnemyFlyer flyer = Spawn<EnemyFlyer>("Flyer", 100, new GameObject("audio").AddComponent<EnemyAudio>());
			flyer.GetComponent<EnemyAnimationController>().botAnimator = Child<Animator>(flyer.transform, "model");
			flyer.shotDownMoveSequence = "";
			// Spawned with 100 hp, the flyer is expected to take the 30 damage at once: 100 − 30 =
			// 70.
			flyer.TakeDamage(new AttackInfo { damageAmount = 30f });
			Assert.Equal(70f, flyer.GetCurrentHP());
		}

		[Fact]
		public void AnEnemysBehaviourTakesItsTuningAsItWakesAndItsDataTimeoutsWaitForItsData() {
			Singleton<DataModelManager>.Instance.DataModel = new DataModel { Config = new Config(), EnemyTuning =
				new Dictionary<string, Dictionary<string, string>> { { "flyer", new Dictionary<string, string> { { "speed", "12" } } } } };
			GameObject go = new GameObject("Flyer(Clone)");
			// The object stays inactive until the tuning id and the behaviour children are
			// attached, so their Awake sees them all.
			go.SetActive(false);
			Enemy enemy = Body<Enemy>(go);
			go.AddComponent<EnemyTuningData>().tuningId = "flyer";
			EnemyDataLoader behavior = Child<EnemyDataLoader>(go.transform, "behavior");
			// The tuning child names a component type and a property to write: the Motor's
			// flyingSpeed.
			EnemyTuningByComponentName tuning = Child<EnemyTuningByComponentName>(behavior.transform, "tuning");
			tuning.tuningKey = "speed";
			tuning.componentName = "Motor";
			tuning.targetProperty = "flyingSpeed";
			EnemyDataAltTimeoutTransition timeout = Child<EnemyDataAltTimeoutTransition>(behavior.transform, "wait");
			timeout.nextState = Child<FSM.State>(behavior.transform, "fly");

			// The tuning is looked up in Awake, before the tuning data's Start.
			go.SetActive(true);
			Assert.Equal(12f, go.GetComponent<Motor>().FlyingSpeed());
			// Before Initialize and StartBehaviorFSM the data timeout is not ready. It becomes
			// ready only after both have run.
			Assert.False(timeout.IsReady());
			enemy.Initialize(new GameObject("Flyer"), 7, new ThriftDataModel.Enemy { Hp = 50 }, null, null, null);
			enemy.StartBehaviorFSM();
			Assert.True(timeout.IsReady());
		}

		[Fact]
		public void EachNewEnemyOfTheMissionLogsTheMemoryItsLoadTook() {
			using (Loopback game = new Loopback()) {
				MissionManager missions = Singleton<MissionManager>.Instance;
				missions.InitMission(1);
				// The spawner is created only after the mission's enemy waves are ready.
				RunUntil(() => missions.EnemyWavesReady(), "enemy waves");
				GameObject root = new GameObject("spawner");
				root.SetActive(false);
				EnemySpawner spawner = root.AddComponent<EnemySpawner>();
				spawner.moveEntrances = new List<EntranceMoveSequence>();
				root.SetActive(true);

				// Console output is sent to a StringWriter to catch the memory log. The finally
				// block puts the original writer back even if RunUntil throws.
				TextWriter console = System.Console.Out;
				var log = new StringWriter();
				System.Console.SetOut(log);
				try {
					spawner.StartCoroutine(spawner.Initialize());
					RunUntil(() => log.ToString().Contains("EnemySpawner/"), "memory log");
				} finally {
					System.Console.SetOut(console);
				}
				// The test expects a line for the enemy_drone entry followed by a totalSize, and
				// no zero-byte total.
				Assert.Contains("( - EnemySpawner/enemy_drone):\n totalSize = ", log.ToString());
				Assert.DoesNotContain("totalSize = 0 bytes", log.ToString());
			}
		}

		// ---- C5 enemy movement

		[Fact]
		public void AnEnemyTakesUpItsPlaceBesideThePlayerAndItsMoveEventSendsItOffLater() {
			// The only PlayerController sits at the origin. The expected z of 20 below matches 20
			// ahead of it, the target the Parked step's z is relative to.
			PlayerController player = new GameObject("player").AddComponent<PlayerController>();
			Enemy enemy = Spawn<Enemy>("Grounder", 50);
			enemy.curFormInfo = enemy.characterForms[0];
			enemy.transform.position = new Vector3(0f, 0f, 40f);
			Mover mover = enemy.GetComponent<Mover>();
			// Parked lasts 1 s, heads for an absolute x of 6 and a z 20 from the target, and fires
			// the ranged weapon while it runs.
			var park = new MoveSequence { name = "Parked", boundryBehavior = BoundryBehavior.StateMachineStop, moveActions = new List<MoveAction> {
				new MoveAction { duration = 1f, weapon = WeaponChoice.RangedCMS,
					xPosition = new TranslationAction { relativeTo = Relation.Absolute, value = 6f },
					zPosition = new TranslationAction { relativeTo = Relation.Target, value = 20f } } } };
			var escape = new MoveSequence { name = "Escape", boundryBehavior = BoundryBehavior.StateMachineStop, moveActions = new List<MoveAction> {
				new MoveAction { duration = 5f, zPosition = new TranslationAction { relativeTo = Relation.Speed, value = 30f } } } };
			mover.AddMovementSequence(park);
			mover.AddMovementSequence(escape);
			GameObject events = new GameObject("move events");
			events.transform.parent = enemy.transform;
			MoveEventTimer later = Child<MoveEventTimer>(events.transform, "Parked_Timeout");
			later.time = 2f;
			later.moveSequenceName = "Escape";

			mover.Go(mover.GetMoveSequenceIndex("Parked"));
			Run(0.5f);
			// At 0.5 s, halfway through, x is midway from 0 to 6, which is 3. z is midway from 40
			// to 20, which is 30.
			Assert.Equal(3f, enemy.transform.position.x, 1);
			Assert.Equal(30f, enemy.transform.position.z, 1);
			Assert.Equal(WeaponChoice.RangedCMS, mover.curMoveSequence.ActiveWeapon());
			// After 1.1 s in total the step is over, and the enemy rests exactly at (6, 0, 20).
			Run(0.6f);
			Assert.True(mover.IsDone());
			Assert.Equal(new Vector3(6f, 0f, 20f), enemy.transform.position);

			// Two seconds after it was enabled the timer event switches the mover; the enemy speeds off.
			Run(1f);
			Assert.Equal("Escape", mover.GetCurrentMoveSequenceName());
			Assert.False(later.enabled);
			float z = enemy.transform.position.z;
			Run(1f);
			// Escape moves at 30 a second along z, so one more second adds 30.
			Assert.Equal(z + 30f, enemy.transform.position.z, 0);

			// A sequence that picks a random next one of its family, with no other in the family, runs again.
			mover.AddMovementSequence(new MoveSequence { name = "Circle", boundryBehavior = BoundryBehavior.NextRandom, moveActions = new List<MoveAction> {
				new MoveAction { duration = 0.5f, zPosition = new TranslationAction { relativeTo = Relation.Speed, value = 10f } } } });
			mover.Go(mover.GetMoveSequenceIndex("Circle"));
			z = enemy.transform.position.z;
			// Circle lasts 0.5 s at 10 a second. The expected 15 over 1.5 s means it ran again
			// each time it ended, three runs in all.
			Run(1.5f);
			Assert.Equal(z + 15f, enemy.transform.position.z, 0);
		}
	}
}
