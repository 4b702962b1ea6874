using System.Collections;
using ThriftDataModel;
using UnityEngine;

/// <summary>
/// The 3D turntable of the menu screens, kept across scenes. It loads the model of a character
/// definition (the prefab named after the character in the character's bundle) through a
/// PrefabProxy, hangs the equipped weapons on the model's CharacterWeaponPlacementManager, turns
/// the model on drag and plays its animator states.
/// </summary>
public class CharacterTurntableController : MonoBehaviour
{
	public UISceneAudioController audioController;
	public bool playLeftHandAnim;
	public bool playRightHandAnim;

	public Camera turntableCamera;
	public PrefabProxy characterProxy;
	public PrefabProxy meleeProxy;
	public PrefabProxy rangedProxy;
	public PrefabProxy armorProxy;
	public GameObject armorDisplay;
	public ParticleSystem levelUpEffect;
	/// <summary>
	/// One effect per gear rarity, rarity 1 first.
	/// </summary>
	public ParticleSystem[] gearUpgradeEffects;
	public float dragDegreesPerPixel = 0.5f;
	public float transformDuration = 1.5f;

	private Character currentCharacter;
	private CharacterTurntableInstance currentInstance;
	private GameObject currentModel;
	private int loadingDefinitionId = -1;
	private SceneTurntableController sceneCameraController;
	private float transformEndTime;

	public Camera TurntableCamera {
		get { return turntableCamera; }
	}

	public CharacterTurntableInstance CurrentCharacterTurntableInstance {
		get { return currentInstance; }
	}

	public Character CurrentVisibleCharacter {
		get { return currentCharacter; }
	}

	/// <summary>
	/// Shows the player's current character until a screen asks for another: the screens read
	/// CurrentVisibleCharacter from their Start, and the transition into the first menu scene, which
	/// makes this object, waits for the load.
	/// </summary>
	private IEnumerator Start()
	{
		yield return StartCoroutine(Singleton<UserProfileManager>.Instance.WaitForUserProfile());
		if (currentCharacter == null) {
			LoadNextModel(Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter.DefinitionId);
		}
	}

	public void LoadNextModel(int characterDefinitionId)
	{
		DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
		currentCharacter = dataModel.CharacterDefinitionForId(characterDefinitionId);
		if (loadingDefinitionId == characterDefinitionId || currentCharacter == null) {
			return;
		}
		loadingDefinitionId = characterDefinitionId;
		StartCoroutine(LoadModel(currentCharacter, dataModel.GetPortraitBundleId(currentCharacter)));
	}

	private IEnumerator LoadModel(Character character, int bundleId)
	{
		yield return StartCoroutine(characterProxy.ChangeAssetCoroutine(character.CharacterName, bundleId));
		GameObject model = characterProxy.Prefab;
		// A later LoadNextModel wins; this model is dropped.
		if (loadingDefinitionId != character.CharacterId) {
			Destroy(model);
			yield break;
		}
		if (currentModel != null && currentModel != model) {
			Destroy(currentModel);
		}
		currentModel = model;
		currentInstance = model != null ? model.GetComponent<CharacterTurntableInstance>() : null;
		WeaponRefreshOnCharacter();
		if (sceneCameraController != null) {
			sceneCameraController.Refresh();
		}
	}

	/// <summary>
	/// Hangs the shown character's weapons on it: the equipped ones for the player's current
	/// character, the definition's defaults for any other.
	/// </summary>
	public void WeaponRefreshOnCharacter()
	{
		ThriftProtocol.UserProfile profile = Singleton<UserProfileManager>.Instance.UserProfile;
		if (currentCharacter == null || profile == null) {
			return;
		}
		if (profile.CurrentCharacter.DefinitionId == currentCharacter.CharacterId) {
			ThriftProtocol.EquippedGear equipment = profile.CurrentCharacterEquipment;
			MeleeWeaponRefreshOnGearDetail(PlayerInventory.GetMeleeWeaponForId(equipment.EquippedMeleeWeapon, currentCharacter.CharacterId).DefinitionId);
			RangedWeaponRefreshOnGearDetail(PlayerInventory.GetRangedWeaponForId(equipment.EquippedRangedWeapon, currentCharacter.CharacterId).DefinitionId);
		} else {
			MeleeWeaponRefreshOnGearDetail(currentCharacter.DefaultMeleeId);
			RangedWeaponRefreshOnGearDetail(currentCharacter.DefaultRangedId);
		}
	}

	public void MeleeWeaponRefreshOnGearDetail(int defId)
	{
		DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
		WeaponMelee weapon = dataModel.MeleeWeaponDefinitionForId(defId);
		if (weapon != null) {
			StartCoroutine(AttachWeapon(meleeProxy, weapon.Asset, dataModel.GetMeleeWeaponBundleId(weapon), true));
		}
	}

	public void RangedWeaponRefreshOnGearDetail(int defId)
	{
		DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
		WeaponRanged weapon = dataModel.RangedWeaponDefinitionForId(defId);
		if (weapon != null) {
			StartCoroutine(AttachWeapon(rangedProxy, weapon.Asset, dataModel.GetRangedWeaponBundleId(weapon), false));
		}
	}

	private IEnumerator AttachWeapon(PrefabProxy proxy, string asset, int bundleId, bool melee)
	{
		yield return StartCoroutine(proxy.ChangeAssetCoroutine(asset, bundleId));
		GameObject weapon = proxy.Prefab;
		CharacterWeaponPlacementManager placement = currentModel != null ? currentModel.GetComponentInChildren<CharacterWeaponPlacementManager>() : null;
		if (weapon == null || placement == null) {
			yield break;
		}
		GameObject old = melee ? placement.meleeWeapon : placement.rangedWeapon;
		if (old != null && old != weapon) {
			Destroy(old);
		}
		(melee ? placement.meleeWeaponAttach : placement.rangedWeaponAttach).MakeChild(weapon.transform);
		if (melee) {
			placement.meleeWeapon = weapon;
		} else {
			placement.rangedWeapon = weapon;
		}
		weapon.SetActive(true);
	}

	/// <summary>
	/// Plays the equip states that the gear screen asked for, then clears the requests.
	/// </summary>
	public void PlayEquipAnimaions()
	{
		if (playLeftHandAnim) {
			PlayTurntableAnimation("EquipLeftHand", 0.2f);
		}
		if (playRightHandAnim) {
			PlayTurntableAnimation("EquipRightHand", 0.2f);
		}
		playLeftHandAnim = playRightHandAnim = false;
	}

	public void RefreshCamForNextScene(TurntableCameraLocationId locationId)
	{
		if (sceneCameraController != null) {
			sceneCameraController.RefreshForNextScene(locationId);
		}
	}

	public void SetSceneCameraController(SceneTurntableController controller)
	{
		sceneCameraController = controller;
	}

	/// <summary>
	/// A horizontal drag turns the model about its up axis.
	/// </summary>
	public void InteractWithTurntableModel(Vector2 drag)
	{
		if (currentModel != null) {
			currentModel.transform.localRotation *= Quaternion.AngleAxis(-drag.x * dragDegreesPerPixel, Vector3.up);
		}
	}

	public void ResetAllModelRotations()
	{
		if (currentModel != null) {
			currentModel.transform.localRotation = Quaternion.identity;
		}
	}

	/// <summary>
	/// Cross-fades the model's animator to the state over time seconds.
	/// </summary>
	public void PlayTurntableAnimation(string anim, float time)
	{
		Animator animator = currentModel != null ? currentModel.GetComponentInChildren<Animator>() : null;
		if (animator != null) {
			animator.CrossFade(anim, time);
		}
	}

	public void TransformTransformer(bool carMode)
	{
		PlayTurntableAnimation(carMode ? "TransformToCar" : "TransformToRobot", 0.1f);
		transformEndTime = Time.time + transformDuration;
	}

	public bool IsTransformerAnimating()
	{
		return Time.time < transformEndTime;
	}

	public void PlayCharacterLevelUpEffects()
	{
		if (levelUpEffect != null) {
			levelUpEffect.Play();
		}
	}

	public void EnableArmorDisplay(bool enable)
	{
		if (armorDisplay != null) {
			armorDisplay.SetActive(enable);
		}
	}

	public void ShowArmor(int armorDefId)
	{
		DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
		Armor armor = dataModel.ArmorDefinitionForId(armorDefId);
		if (armor != null) {
			StartCoroutine(LoadArmor(armor.Asset, dataModel.GetArmorBundleId(armor)));
		}
	}

	private IEnumerator LoadArmor(string asset, int bundleId)
	{
		GameObject old = armorProxy.Prefab;
		yield return StartCoroutine(armorProxy.ChangeAssetCoroutine(asset, bundleId));
		if (old != null && old != armorProxy.Prefab) {
			Destroy(old);
		}
	}

	/// <summary>
	/// Plays the upgrade effect of the gear's rarity.
	/// </summary>
	public void PlayGearUpgradeAnimation(int rarity, ThriftProtocol.ItemType itemType)
	{
		if (gearUpgradeEffects != null && rarity >= 1 && rarity <= gearUpgradeEffects.Length) {
			gearUpgradeEffects[rarity - 1].Play();
		}
	}
}
