/*
 * Runs the character preparation screen. Once the session is ready, it builds the list of
 * selectable characters, filtered by the chosen mission if there is one. It then fills the labels,
 * gear thumbnails, affinity icons and XP bar for whichever character the turntable shows. Arrow
 * buttons and swipes step displayedDefId through characterSelectionList and reload both the model
 * and the UI. A locked character gets placeholder stats, unlock buttons, a bundle offer with a
 * countdown and a Facebook connect prompt. Unlocks end in CharacterUnlocked, profile and Mobage
 * balance events re-run the same refresh, and the Go button validates the mission before starting
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Fabric;
using ThriftDataModel;
using ThriftProtocol;
using ThriftProtocol.Equipment;
using UnityEngine;
using Character = ThriftDataModel.Character;

/// <summary>
/// Scene controller bound to CharacterPrepSceneModel. A null model, or a model whose missionId is
/// below zero, means the screen was opened without a mission.
/// </summary>
public class CharacterPrepSceneController : GameSceneController<CharacterPrepSceneModel>
{
	public UILabel characterName;
	public UILabel characterLevel;
	public UILabel characterXp;
	/// <summary>
	/// UpdateEnergonText shows these labels in red with "Get More" until the profile holds enough
	/// energon for the mission.
	/// </summary>
	public UILabel missionEnegronRequirement;
	public UILabel missionEnergonText;
	public RarityController armorFrame;
	public RarityController meleeFrame;
	public RarityController rangedFrame;
	/// <summary>
	/// currentXp is the filled part of the XP bar, and its width is set as a fraction of levelXp's
	/// width.
	/// </summary>
	public UISprite currentXp;
	public UISprite levelXp;
	public ItemIcon armorAffinity;
	public ItemIcon meleeAffinity;
	public ItemIcon rangedAffinity;
	public ItemIcon missionAffinity;
	public UITexture armorThumbnail;
	public UITexture meleeThumbnail;
	public UITexture rangedThumbnail;
	public UILabel armorLevelLabel;
	public UILabel meleeLevelLabel;
	public UILabel rangedLevelLabel;
	/// <summary>
	/// ResetLoadingGearIcons restarts these tweens, and each one is hidden once the matching
	/// thumbnail is applied.
	/// </summary>
	public TweenAlpha armorLoading;
	public TweenAlpha meleeLoading;
	public TweenAlpha rangedLoading;
	/// <summary>
	/// The label is written only when the scene model names a multiplier group, and the indicator
	/// is shown only for characters in that group.
	/// </summary>
	public UILabel characterMultiplierLabel;
	public UISprite characterMultiplierIndicator;
    /// <summary>
    /// ShowGearImage instantiates a copy of this template for each thumbnail load, and the load
    /// callback destroys the copy after a successful thumbnail read.
    /// </summary>
    public PrefabProxy masterProxy;
	public GameObject goButton;
	public PressToPlayWidget pressToPlay;
	/// <summary>
	/// lockedCharacterUI objects are shown only while a locked character is displayed, and
	/// unlockedCharacterUI objects only otherwise.
	/// </summary>
	public GameObject[] lockedCharacterUI;
	public GameObject[] unlockedCharacterUI;
	/// <summary>
	/// These colliders are turned off for locked characters, so the gear detail screens cannot be
	/// opened for them.
	/// </summary>
	public Collider[] gearButtons;
	public ItemIcon unlockMaterialIcon;
	public UILabel unlockMaterialCost;
	public ButtonController unlockCharacterButton;
    /// <summary>
    /// Second unlock option, driven by the definition's CostItemId2 and CostCount2. When it is
    /// shown, the first button is repositioned.
    /// </summary>
    public ItemIcon unlockMaterialIcon2;
    public UILabel unlockMaterialCost2;
    public ButtonController unlockCharacterButton2;
    /// <summary>
    /// ValidateUnlocking shows this button only when the player lacks the cost item, that item is
    /// the Facebook login gift currency, and the profile has no Facebook id.
    /// </summary>
    public ButtonController facebookConnectButton;
    public ItemIcon facebookRewardIcon;
    public UILabel facebookRewardCountLabel;
	public UISceneAudioController audioController;

	/// <summary>
	/// Obtained from PersistentSceneObjects in SessionReadyCallback and null until then, which is
	/// why several methods check it before use.
	/// </summary>
	CharacterTurntableController turntableController;
	/// <summary>
	/// Definition ids the turntable can cycle through, built once in SessionReadyCallback.
	/// </summary>
	int[] characterSelectionList;
	/// <summary>
	/// Definition id of the character currently on the turntable. It starts as the profile's
	/// current character.
	/// </summary>
	int displayedDefId;
	/// <summary>
	/// Character group that gets the event multiplier. -1 means the mission has no multiplier
	/// group.
	/// </summary>
	int multiplierGroup = -1;

	public ButtonController leftCharacterButton;
	public ButtonController rightCharacterButton;
	public UILabel hitPoints;
	public UILabel melee;
	public UILabel ranged;
	public UILabel tier;
	public UILabel level;
	public ButtonController characterDetailsButton;
	public SwipeGestureController swipeController;

	public Color disbaleButtonColor;
    public GachaNotification gachaNotification;

	/// <summary>
	/// Bundle purchase button for a locked character, managed by SetCharacterBundleButton and
	/// hidden when its countdown completes.
	/// </summary>
	public GameObject characterBundleButton;
    public UILabel characterBundleButtonLabel;
	public UILabel characterBundleTimeLeft;

	/// <summary>
	/// Unlock option last chosen (1 or 2). RequestCharacterEvolution sends it as CurrencyOption.
	/// </summary>
	private int unlockCurrencyOption;
    private GachaOffer activeGachaOffer;

	StoreBuyController storeBuyController;
	Countdown countdown;
	/// <summary>
	/// Bundle store item for the last locked character shown. RestartCountdownTimer does nothing
	/// while it is null.
	/// </summary>
	StoreItem storeItem;

	/// <summary>
	/// Removes the two handlers added in Start, so the singletons stop calling into this destroyed
	/// controller.
	/// </summary>
	private void OnDestroy()
	{
		// Unregister for UserProfile changes
		Singleton<UserProfileManager>.Instance.Updated -= OnGearChangedInGearDetailScreenReturn;
		Singleton<MobagePurchaseManager>.Instance.MobageBalanceUpdated -= OnMobageBalanceUpdated;
	}

    private void Start()
    {
        // Register for UserProfile changes
        Singleton<UserProfileManager>.Instance.Updated += OnGearChangedInGearDetailScreenReturn;
		Singleton<MobagePurchaseManager>.Instance.MobageBalanceUpdated += OnMobageBalanceUpdated;

		// Sets the tint both unlock buttons use while disabled, for example when the unlock cost
		// is not met.
		unlockCharacterButton.SetDisabledColor(disbaleButtonColor);
        unlockCharacterButton2.SetDisabledColor(disbaleButtonColor);

        // Assigned before SessionReadyCallback is registered, because that callback calls
        // SetStoreItem on it.
        storeBuyController = GetComponent<StoreBuyController>();

        Singleton<StartupManager>.Instance.Callback(SessionReadyCallback);
    }

	/// <summary>
	/// Polls the profile's energon once per second until it reaches the mission requirement, then
	/// switches the labels to white "START". For example, a requirement of 10 with 6 energon keeps
	/// the red state until a poll sees 10 or more.
	/// </summary>
	private IEnumerator UpdateEnergonText(Mission missionData)
	{
		int currentEnergon = Singleton<UserProfileManager>.Instance.UserProfile.CurrentEnergon();
		int reqEnergon = missionData.EnergonReq;
	    missionEnegronRequirement.text = missionData.EnergonReq.ToString();
		missionEnergonText.color = missionEnegronRequirement.color = Color.red;
		missionEnergonText.text = "Get More";
		while(currentEnergon < reqEnergon)
		{
			currentEnergon = Singleton<UserProfileManager>.Instance.UserProfile.CurrentEnergon();
			yield return new WaitForSeconds(1.0f);
		}
		missionEnergonText.color = missionEnegronRequirement.color = Color.white;
		missionEnergonText.text = "START";
	}

	// Callback for when gears are changed in the gear detail screen
	public void OnGearChangedInGearDetailScreenReturn(UserProfile newUserProfile)
	{
		// Subscribed to UserProfileManager.Updated in Start, so this runs on every profile update,
		// not only on return from gear detail. It refreshes the stats, restarts any bundle
		// countdown and re-dresses the turntable model with the current weapons.
		UpdateUIBasedOnCurrentCharacter();
		RestartCountdownTimer();

		if(turntableController != null)
		{
			turntableController.WeaponRefreshOnCharacter();
		}
	}

	public void OnBeginTransitionIn()
	{
		base.OnBeginTransitionIn();
		if (Singleton<UserProfileManager>.Instance.UserProfile != null)
		{
			// Reloads the model for displayedDefId, so returning from another scene shows the
			// character last browsed. It then refreshes the UI and weapons before playing the
			// equip animations.
			turntableController.LoadNextModel(displayedDefId);

			UpdateUIBasedOnCurrentCharacter();
			turntableController.WeaponRefreshOnCharacter();

			turntableController.PlayEquipAnimaions();
		}
	}
	
	public override void OnEndTransitionIn()
	{
		base.OnEndTransitionIn();

		GetComponent<SceneTurntableController>().Refresh();
	}

	public void OnBeginTransitionOut()
	{
		base.OnBeginTransitionOut();

		// reset to selected char when leaving for any scene but mission select
		if(SceneTransitionManager.GetCurrentScene() != SceneRegistry.Scene.MissionSelect && Singleton<UserProfileManager>.Instance.UserProfile != null)
		{
			// MissionSelect is skipped here and handled in OnEndTransitionOut instead. Between the
			// two hooks, the turntable ends on the profile's selected character for every
			// destination.
			turntableController.LoadNextModel(Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter.DefinitionId);
		}

		// preload gear detail page turntable
		if (SceneTransitionManager.GetCurrentScene() == SceneRegistry.Scene.GearDetail)
		{
			// Moves the turntable camera ahead of time so the gear detail scene opens on its own
			// view.
			turntableController.RefreshCamForNextScene(TurntableCameraLocationId.GearDetail);
		}
	}

	public void OnEndTransitionOut()
	{
		base.OnEndTransitionOut();

		if(SceneTransitionManager.GetCurrentScene() == SceneRegistry.Scene.MissionSelect && Singleton<UserProfileManager>.Instance.UserProfile != null)
		{
			turntableController.LoadNextModel(Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter.DefinitionId);
		}
		
	}
	
	protected void SessionReadyCallback()
	{
	    // The session can be ready without a profile. In that case only a retry popup is shown,
	    // and turntableController and characterSelectionList stay unset.
	    if (Singleton<UserProfileManager>.Instance.UserProfile == null)
	    {
			PopupManager.Show(StandardPopupDataModel.Ok("Character load timeout", "Please retry", StandardPopupDataModel.StandarPopupType.Normal));
	        return;
	    }

		displayedDefId = Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacterDefinitionId();
		
		PersistentSceneObjects persistentSceneObjects = GetComponent<PersistentSceneObjects>();
		
		List<int> tempCharacterSelectionList = new List<int>();
		turntableController = persistentSceneObjects.GetPersistentObjectComponent<CharacterTurntableController>();
		
		// Set up the selectable character list & mission
		storeBuyController.SetStoreItem(StoreHelper.GetCharacterBundleStoreItemByCharacter(turntableController.CurrentVisibleCharacter.CharacterId), null);
		// With no mission, the Go button and mission affinity are hidden and every non-hidden
		// character can be browsed.
		if(model == null || model.missionId < 0)
		{
			goButton.SetActive(false);
			missionAffinity.gameObject.SetActive(false);

			foreach (Character character in Singleton<DataModelManager>.Instance.DataModel.Characters.Values)
			{
				if (!PlayerInventory.IsCharacterHidden(character.CharacterId))
				{
					tempCharacterSelectionList.Add(character.CharacterId);
				}
			}
			characterSelectionList = tempCharacterSelectionList.ToArray();
		}
		else
		{
			// Mission scenario
			Mission mission = Singleton<DataModelManager>.Instance.DataModel.Missions[model.missionId];
			
			// For a character-specific mission, only characters in the mission's character group
			// are listed. Otherwise every non-hidden character is listed.
			foreach (Character character in Singleton<DataModelManager>.Instance.DataModel.Characters.Values)
			{
				if (!PlayerInventory.IsCharacterHidden(character.CharacterId))
				{
					if (!PlayerInventory.IsCharacterSpecificMission(mission)
						|| Singleton<DataModelManager>.Instance.DataModel
							.CharacterGroupContainsCharacter(mission.CharacterGroupId, character.CharacterId))
					{
						tempCharacterSelectionList.Add(character.CharacterId);
					}
				}
			}
			characterSelectionList = tempCharacterSelectionList.ToArray();
			
			// If the displayed character can't play this mission, display an unlocked one from the list,
			// or the first one if all of them are locked
			if (PlayerInventory.IsCharacterSpecificMission(mission) &&
				!Singleton<DataModelManager>.Instance.DataModel.CharacterGroupContainsCharacter(
					mission.CharacterGroupId,
					displayedDefId))
			{
				// Falls back to the first entry, then the loop overwrites it with each unlocked
				// character, so the last unlocked one wins. For example, a list of [3, 5, 8] with
				// 5 and 8 unlocked ends on 8, and with all three locked it stays on 3.
				displayedDefId = characterSelectionList[0];

				foreach (int characterId in characterSelectionList)
				{
					if (!PlayerInventory.IsCharacterLocked(Singleton<DataModelManager>.Instance.DataModel.Characters[characterId]))
					{
						displayedDefId = characterId;
					}
				}
			}
			
			// this is the scenario where there's only one choice
			if(characterSelectionList.Length <= 1)
			{
				// disable scroll buttons
				leftCharacterButton.Enable(false);
				rightCharacterButton.Enable(false);
			}

			// Players holding at least one energonBoostInf never see the energon wait state.
			if(Singleton<UserProfileManager>.Instance.UserProfile.GetCurrencyCount("energonBoostInf") < 1)
			{
				StartCoroutine(UpdateEnergonText(mission));
			}

			if(model.multiplierCharacterGroup != -1)
			{
				// The label shows multiplier plus one, so a model multiplier of 2 reads "X3".
				characterMultiplierLabel.text = "X" + (model.multiplier + 1);
				multiplierGroup = model.multiplierCharacterGroup;
			}
		}
		DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
		// The first fbLogin campaign gift supplies the reward icon and count for the Facebook
		// connect button. Only currency gifts are shown, and the count label is written only for
		// quantities above one.
		CampaignGift cg = dataModel.CampaignGifts["fbLogin"][0];
        string assetName = null;
		int bundleId = 0;
		if (cg.ProductType == ItemType.Currency)
		{
			Item item = dataModel.Items[cg.ProductId];
			assetName = item.AssetName;
			bundleId = dataModel.GetItemBundleId(item);

	        if (facebookRewardIcon.gameObject.activeInHierarchy)
	            facebookRewardIcon.setIcon(assetName, bundleId);

			if (cg.Quantity > 1)
				facebookRewardCountLabel.text = string.Format("GET {0}", cg.Quantity);
		}
		
		// Renders the profile's current character through the owned-instance overload of UpdateUI.
		UpdateUI(Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter);

		// Attaches the press-to-play hint to the Go button while the first mission is unlocked
		// with zero stars.
		if (Singleton<UserProfileManager>.Instance.UserProfile.IsFirstMissionUnlockedWithZeroStars())
		{
			pressToPlay.gameObject.SetActive(true);
			pressToPlay.AttachToWidget(goButton.GetComponent<UIWidget>(), true, 0f, 0f,1f);
		}
        swipeController.dragDelegate = DragInput;
        // Registers CharacterBundleUnlocked as the purchase callback for the bundle of the
        // character on the turntable.
        GetComponent<StoreBuyController>().SetStoreItem(StoreHelper.GetCharacterBundleStoreItemByCharacter(turntableController.CurrentVisibleCharacter.CharacterId),CharacterBundleUnlocked);



    }

	/// <summary>
	/// Shows the indicator only when a multiplier group is set and it contains the given definition
	/// id.
	/// </summary>
	private void UpdateEventMultiplierUI(int characterDefinitionId)
	{
		if(multiplierGroup != -1)
		{
			characterMultiplierIndicator.gameObject.SetActive(Singleton<DataModelManager>.Instance.DataModel.CharacterGroupContainsCharacter(multiplierGroup, characterDefinitionId));
		}
		else
		{
			characterMultiplierIndicator.gameObject.SetActive(false);
		}
	}
	
	// Update all UI
	private void UpdateUI(global::ThriftProtocol.Character currCharacter)
	{
		// Overload for an owned character instance. Gear is looked up by instance id, stats come
		// from PlayerInventory using that gear, and rarity, thumbnails and affinities come from
		// the gear definitions. The ThriftDataModel overload below handles locked characters.
		UserProfile userProfile = Singleton<UserProfileManager>.Instance.UserProfile;
		EquippedGear equippedGear = userProfile.EquipmentByCharacterId[currCharacter.InstanceId];
		RangedWeapon rangedWeapon = PlayerInventory.GetRangedWeaponForId(equippedGear.EquippedRangedWeapon, currCharacter.DefinitionId);
		MeleeWeapon meleeWeapon = PlayerInventory.GetMeleeWeaponForId(equippedGear.EquippedMeleeWeapon, currCharacter.DefinitionId);
		ThriftProtocol.Armor armor = PlayerInventory.GetArmorForId(equippedGear.EquippedArmor, currCharacter.DefinitionId);
		PlayerInventory.GearSet equipment = new PlayerInventory.GearSet(meleeWeapon, rangedWeapon, armor);

		characterName.text = Singleton<DataModelManager>.Instance.DataModel.Characters[currCharacter.DefinitionId].CharacterName;
		characterLevel.text = currCharacter.Level.ToString();

		// Shows XP within the current level against the XP that level requires, for example
		// "120/400 xp".
		characterXp.text = PlayerInventory.GetLevelXp(currCharacter, Singleton<DataModelManager>.Instance.DataModel)
			+ "/" + PlayerInventory.GetLevelXpRequired(currCharacter, Singleton<DataModelManager>.Instance.DataModel) + " xp";
		hitPoints.text = PlayerInventory.GetMaxHP(currCharacter, equipment).ToString("N0");
		ranged.text = PlayerInventory.GetRangedDamageAmount(currCharacter, rangedWeapon).ToString("N0");
		melee.text = PlayerInventory.GetMeleeDamageAmount(currCharacter, meleeWeapon).ToString("N0");
		meleeLevelLabel.text = meleeWeapon.Level.ToString();
		armorLevelLabel.text = armor.Level.ToString();
		rangedLevelLabel.text = rangedWeapon.Level.ToString();
		level.text = "LV. " + currCharacter.Level;
		// EvoCount is shown one-based, so an EvoCount of 0 reads "TIER 1".
		tier.text = "TIER " + (currCharacter.EvoCount + 1);

		// set rarity
		DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
		WeaponRanged rangedDef = dataModel.WeaponsRanged[rangedWeapon.DefinitionId];
		WeaponMelee meleeDef = dataModel.WeaponsMelee[meleeWeapon.DefinitionId];
		ThriftDataModel.Armor armorDef = dataModel.Armor[armor.DefinitionId];
		
		armorFrame.SetRarity(armorDef.Rarity);
		rangedFrame.SetRarity(rangedDef.Rarity);
		meleeFrame.SetRarity(meleeDef.Rarity);

		// gear thumbnail icon
		ResetLoadingGearIcons();
		// The three thumbnail loads run in parallel. Each passes its definition id so its callback
		// can drop a result that no longer matches the equipped item after a quick character or
		// gear change.
		StartCoroutine(ShowGearImage(armorDef.ThumbnailAsset, dataModel.GetArmorBundleId(armorDef), AfterArmorLoaded, armor.DefinitionId));
		StartCoroutine(ShowGearImage(rangedDef.ThumbnailAsset, dataModel.GetRangedWeaponBundleId(rangedDef), AfterRangedLoaded, rangedWeapon.DefinitionId));
		StartCoroutine(ShowGearImage(meleeDef.ThumbnailAsset, dataModel.GetMeleeWeaponBundleId(meleeDef), AfterMeleeLoaded, meleeWeapon.DefinitionId));
		
		// affinity
		UpdateAffinityUI(equipment);
		
		// Fill width is the normalized level progress times the full bar width, truncated to int.
		// For example, 0.25 of a 400-wide bar gives 100.
		currentXp.width = (int)(PlayerInventory.GetNormalizedCurrentLevelXp(currCharacter, Singleton<DataModelManager>.Instance.DataModel) * levelXp.width);
		
		characterDetailsButton.Enable(true);
		
		// toggle locked character UI
		if(turntableController != null)
		{
			// The locked state follows the turntable's visible character, not currCharacter.
			ToggleUIForLockedCharacter(turntableController.CurrentVisibleCharacter);
		}
		
		UpdateEventMultiplierUI(currCharacter.DefinitionId);
	}

	private void UpdateAffinityUI(PlayerInventory.GearSet currentlyEquiped)
	{
		// first, reset all alpha
		missionAffinity.GetComponent<UITexture>().alpha = 0f;
		// All four affinity icons start hidden. Each one is set up again only when its mission or
		// gear has an affinity id above zero.
		rangedAffinity.GetComponent<UITexture>().alpha = 0f;
		meleeAffinity.GetComponent<UITexture>().alpha = 0f;
		armorAffinity.GetComponent<UITexture>().alpha = 0f;

		if(model != null && model.missionId >= 0)
		{
			global::ThriftDataModel.Mission missionObjective = Singleton<DataModelManager>.Instance.DataModel.Missions[model.missionId];
			
			if (missionObjective.AffinityId > 0)
			{
				DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
				Affinity affinity = dataModel.Affinity[missionObjective.AffinityId];
				// showOnLoad is set before setIcon. The mission affinity uses the label asset and
				// also fills its description button, while gear affinities use only the tag asset.
				missionAffinity.showOnLoad = true;
				missionAffinity.setIcon(affinity.LabelAsset, dataModel.GetAffinityAssetBundleId(affinity));
				missionAffinity.GetComponent<ItemDescriptionButtonController>().SetDetails(affinity.LabelAsset, dataModel.GetAffinityAssetBundleId(affinity), affinity.AffinityName, affinity.Description, null, null, null);
			}
		}
		
		WeaponRanged rangedDef = Singleton<DataModelManager>.Instance.DataModel.RangedWeaponDefinitionForId(currentlyEquiped.rangedWeapon.DefinitionId);
		if (rangedDef != null && rangedDef.AffinityId > 0)
		{
			DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
			Affinity affinity = dataModel.Affinity[rangedDef.AffinityId];
			if (affinity != null)
			{
				rangedAffinity.showOnLoad = true;
				rangedAffinity.setIcon(affinity.TagAsset, dataModel.GetAffinityAssetBundleId(affinity));
			}
		}
		
		WeaponMelee meleeDef = Singleton<DataModelManager>.Instance.DataModel.MeleeWeaponDefinitionForId(currentlyEquiped.meleeWeapon.DefinitionId);
		if (meleeDef != null && meleeDef.AffinityId > 0)
		{
			DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
			Affinity affinity = dataModel.Affinity[meleeDef.AffinityId];
			if (affinity != null)
			{
				meleeAffinity.showOnLoad = true;
				meleeAffinity.setIcon(affinity.TagAsset, dataModel.GetAffinityAssetBundleId(affinity));
			}
		}
		
		ThriftDataModel.Armor armorDef = Singleton<DataModelManager>.Instance.DataModel.ArmorDefinitionForId(currentlyEquiped.armor.DefinitionId);
		if (armorDef != null && armorDef.AffinityId > 0)
		{
			DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
			Affinity affinity = dataModel.Affinity[armorDef.AffinityId];
			if (affinity != null)
			{
				armorAffinity.showOnLoad = true;
			    armorAffinity.setIcon(affinity.TagAsset, dataModel.GetAffinityAssetBundleId(affinity));
			}
		}
	}

	private void ResetLoadingGearIcons()
	{
		// Restarts the three loading tweens and clears the thumbnails, so the previous gear images
		// are not shown while the new ones load.
		armorLoading.ResetToBeginning();
		meleeLoading.ResetToBeginning();
		rangedLoading.ResetToBeginning();
		
		armorLoading.PlayForward();
		meleeLoading.PlayForward();
		rangedLoading.PlayForward();

		armorThumbnail.mainTexture = meleeThumbnail.mainTexture = rangedThumbnail.mainTexture = null;
	}

	// used for locked characters
	void UpdateUI(Character currCharacter)
	{
		// Overload for a locked character definition. Only the name is real; stats show dashes,
		// the XP bar is emptied and the details button is disabled.
		characterName.text = currCharacter.CharacterName;
		characterLevel.text = "-";
		characterXp.text = "0/0 XP";
		currentXp.width = 0;
		hitPoints.text = "-";
		melee.text = "-";
		ranged.text = "-";
		level.text = "LV. -";
		tier.text = "TIER -";
		characterDetailsButton.Enable(false);

		// toggle locked character UI
		if(turntableController != null)
		{
			ToggleUIForLockedCharacter(turntableController.CurrentVisibleCharacter);
		}

		// Locked characters are matched against the multiplier group by CharacterId.
		UpdateEventMultiplierUI(currCharacter.CharacterId);
	}



    public void CharacterBundleUnlocked(bool succeed)
    {
        // Purchase callback from StoreBuyController. On success it selects the displayed
        // character's new instance and shows the store item's name via CharacterUnlocked; on
        // failure a popup names the item.
        StoreItem item = StoreHelper.GetCharacterBundleStoreItemByCharacter(turntableController.CurrentVisibleCharacter.CharacterId);
        if (succeed)
        {
            var characterInstanceId = Singleton<UserProfileManager>.Instance.UserProfile.CharacterInstanceIdForCharachterDefinitionId(turntableController.CurrentVisibleCharacter.CharacterId);
            InventoryHelpers.SelectCharacter(characterInstanceId);

			CharacterUnlocked(turntableController.CurrentVisibleCharacter.CharacterId, item.Name);
        }
        else
        {
			StandardPopupDataModel model = StandardPopupDataModel.One("Purchase Failed.", item.Name, "CONTINUE", null, StandardPopupDataModel.StandarPopupType.Normal);
			PopupManager.Show(model);
        }

    }
	
	// Reload character UI, play message after unlock character
	private void CharacterUnlocked(int defId, string unlockedMsg = null)
	{
		// Without a message, the character's name is shown. After the popup and sound, the
		// turntable and UI are reloaded from the profile's current character.
		Character characterDef = Singleton<DataModelManager>.Instance.DataModel.Characters[defId];

		if (unlockedMsg == null)
			unlockedMsg = characterDef.CharacterName;
		
		StandardPopupDataModel model = StandardPopupDataModel.One("UNLOCKED!", unlockedMsg, "CONTINUE", null, StandardPopupDataModel.StandarPopupType.Normal);
		PopupManager.Show(model);
		audioController.PlayOneShot(audioController.GetClip("Unlock_Character"));
		
		turntableController.LoadNextModel(Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter.DefinitionId);
		UpdateUI(Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter);
	}
	
	// Show/hide UI widgets on locked character state, from unlocked state
	private void EnableLockedCharacterUI(Character character)
	{
		// Also re-evaluates both unlock buttons and the bundle offer, so calling this again after
		// a cancel or a balance check refreshes costs and button states.
		goButton.SetActive(false);
		missionAffinity.gameObject.SetActive(false);

		// Show locked character specific buttons, hide unlocked character specific buttons
		foreach (GameObject go in lockedCharacterUI)
		{
			go.SetActive(true);
		}
		foreach (GameObject go in unlockedCharacterUI)
		{
			go.SetActive(false);
		}

		foreach (Collider collider in gearButtons)
		{
			collider.enabled = false;
		}

		SetUnlockCharacterButtons(character);
		SetCharacterBundleButton(character);
	}
	
	void SetUnlockCharacterButtons(Character character)
	{
        // An option is shown only when its count is positive and its cost item exists in the data
        // model.
        if (character.CostCount > 0 && Singleton<DataModelManager>.Instance.DataModel.Items.ContainsKey(character.CostItemId)) { 
		    unlockCharacterButton.gameObject.SetActive(true);
		    ValidateUnlocking(character, character.CostItemId, character.CostCount, unlockMaterialCost, unlockMaterialIcon, unlockCharacterButton);
        }
        else
        {
            unlockCharacterButton.gameObject.SetActive(false);
        }
        if (character.CostCount2 > 0 && Singleton<DataModelManager>.Instance.DataModel.Items.ContainsKey(character.CostItemId2))
        {
            unlockCharacterButton2.gameObject.SetActive(true);
            ValidateUnlocking(character, character.CostItemId2, character.CostCount2, unlockMaterialCost2, unlockMaterialIcon2, unlockCharacterButton2);

            // With two options, the first button is shifted left by half its width and anchored
            // with different values than the single-button layout used in the else branch.
            float halfWidth = unlockCharacterButton.gameObject.GetComponent<UIWidget>().width / 2f;
            unlockCharacterButton.gameObject.transform.localPosition = new Vector3(-halfWidth, unlockCharacterButton.gameObject.transform.localPosition.y, 0f);
            ListUtil.AnchorAll(unlockCharacterButton.gameObject.transform.parent, unlockCharacterButton.gameObject.GetComponent<UIWidget>(), 0.036f, 0.486f, 0.295f, 0.15f);
        }
        else
        {
            unlockCharacterButton2.gameObject.SetActive(false);
            ListUtil.AnchorAll(unlockCharacterButton.gameObject.transform.parent, unlockCharacterButton.gameObject.GetComponent<UIWidget>(), 0.276f, 0.725f, 0.295f, 0.15f);
        }
	}

	void SetCharacterBundleButton(Character character)
	{
		// The button appears only for a bundle item that is available and whose character is in
		// the store but not owned. It then points the StoreBuyController at that item with
		// CharacterBundleUnlocked.
		storeItem = StoreHelper.GetCharacterBundleStoreItemByCharacter(character.CharacterId);
		if (storeItem != null)
		{
			bool isCharacterBundle = storeItem.IsStoreBundleItem;
			bool itemAvailable = StoreHelper.CheckItemAvailable(storeItem.Id);
			bool productInStoreButNotOwn = StoreHelper.CheckProductInStoreButNotOwn(ItemType.Character, character.CharacterId);
			
			Debug.Log(String.Format("isCharacterBundle? {0} itemAvailable? {1} productInStoreButNotOwn? {2}", isCharacterBundle, itemAvailable, productInStoreButNotOwn));
			
			bool showCharacterBundleButton = isCharacterBundle && itemAvailable && productInStoreButNotOwn;
			characterBundleButton.SetActive(showCharacterBundleButton);
			if (showCharacterBundleButton)
			{
				characterBundleButtonLabel.text = storeItem.Name;
				storeBuyController.SetStoreItem(storeItem, CharacterBundleUnlocked);
				// Start dealine countdown
				string timeLeft = StoreHelper.GetItemTimeLeftSting(storeItem.Id);
				// A non-empty time-left string starts the countdown; otherwise the countdown's
				// container is hidden.
				if (timeLeft != string.Empty)
				{
					RestartCountdownTimer();
				}
				else
				{
					characterBundleTimeLeft.transform.parent.gameObject.SetActive(false);
				}
			}
		}
		else
		{
			Debug.Log ("storeItem is null, so disable characterBundleButton");
			characterBundleButton.SetActive(false);
		}
	}
	
	void ValidateUnlocking(Character character, int itemId, int itemCost, UILabel unlockCost, ItemIcon unlockItemIcon, ButtonController unlockButton)
	{
		// Fills one unlock option's icon, cost label and button state from the player's count of
		// the cost item.
		DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
		Item item = dataModel.Items[itemId];
		int currency = Singleton<UserProfileManager>.Instance.UserProfile.GetCurrencyCount(item.Name);
		unlockItemIcon.setIcon(item.AssetName, Singleton<DataModelManager>.Instance.DataModel.GetItemBundleId(item));
		// Item id 0 is paid from the Mobage bank. The label is cleared and then filled
		// asynchronously as balance/cost. The button stays enabled because UnlockCharacter checks
		// the balance in its confirmation popup.
		if(itemId==0)
		{
			unlockCost.text = string.Empty;
			// Update Balance
			MobagePurchaseManager.GetBankBalance(delegate(MobagePurchaseManager.Result result, int balance, string name)
			{
				// Skips the write if the turntable has moved to another character before the
				// balance arrived.
				if(turntableController.CurrentVisibleCharacter.CharacterId == character.CharacterId)
					unlockCost.text = balance.ToString() + "/" + itemCost.ToString();
			}, false);

			facebookConnectButton.gameObject.SetActive(false);

			unlockButton.Enable(true);
		}
		else
		{
			// For example, 30 owned against a cost of 50 shows "30/50" and disables the button.
			unlockCost.text = currency.ToString() + "/" + itemCost.ToString();
			if(itemCost > currency)
			{
				unlockButton.Enable(false);

                // check if the currency is a free Facebook login currency bundle and the user is not logged in
                var cg = dataModel.CampaignGifts["fbLogin"][0];

			    if (cg.ProductType == ItemType.Currency
                    && itemId == cg.ProductId
                    && Singleton<UserProfileManager>.Instance.UserProfile.UserStats.FacebookId == null)
			    {                        
					facebookConnectButton.gameObject.SetActive(true);
                }
                else
                {
					facebookConnectButton.gameObject.SetActive(false);
                }
            }
			else
			{
				facebookConnectButton.gameObject.SetActive(false);

				unlockButton.Enable(true);
			}
		}
	}

	// Show/hide UI widgets on locked character state, from locked state
	private void DisableLockedCharacterUI(Character character)
	{
		// Show the go button only when a mission is selected
	    if (model != null && model.missionId >= 0)
	    {
			goButton.SetActive(true);
			missionAffinity.gameObject.SetActive(true);
	    }

		// Hide locked character specific buttons, show unlocked character specific buttons
		foreach (GameObject go in lockedCharacterUI)
		{
			go.SetActive(false);
		}
		foreach (GameObject go in unlockedCharacterUI)
		{
			go.SetActive(true);
		}

		// Gear button colliders come back on, so the gear detail screens can be opened again.
		foreach (Collider collider in gearButtons)
		{
			collider.enabled = true;
		}
	}
	
	// Toggle locked state UI for the displayed character
	private void ToggleUIForLockedCharacter(Character character)
	{
		if (PlayerInventory.IsCharacterLocked(character))
		{
			EnableLockedCharacterUI(character);
		}
		else
		{
			DisableLockedCharacterUI(character);
		}
	}

	private IEnumerator ShowGearImage(string asset, int bundleId, Action<int, PrefabProxy> cb, int defId)
	{
		// Each load uses its own copy of masterProxy, so parallel loads never share a proxy. The
		// callback receives the copy and destroys it after reading the thumbnail.
		GameObject tmp = (GameObject)Instantiate(masterProxy.gameObject);
		PrefabProxy proxy = tmp.GetComponent<PrefabProxy>();
		
		yield return StartCoroutine(proxy.ChangeAssetCoroutine(asset, bundleId, null, false));
		
		// defId is passed through unchanged so the callback can compare it with the currently
		// equipped item.
		if (cb != null)
			cb(defId, proxy);
	}
	
	private void AfterRangedLoaded(int loadedDefId, PrefabProxy proxy)
	{
		// Logs an error and returns if the prefab or its ThumbnailHolder texture is missing.
		// Otherwise the texture is applied only if the loaded id still matches the current
		// character's equipped ranged weapon, so a late load for replaced gear is dropped.
		if (proxy.Prefab == null || proxy.Prefab.GetComponent<ThumbnailHolder>() == null || proxy.Prefab.GetComponent<ThumbnailHolder>().thumbnail == null)
		{
			Debug.LogError("PrefabProxy failed on gear ID: "+loadedDefId);
			return;
		}
		EquippedGear rangedGear = Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacterEquipment;
		RangedWeapon rangedWeapon = PlayerInventory.GetRangedWeaponForId(rangedGear.EquippedRangedWeapon, Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter.DefinitionId);
		Texture thumbnail = proxy.Prefab.GetComponent<ThumbnailHolder>().thumbnail;
		if (loadedDefId == rangedWeapon.DefinitionId)
		{
			rangedLoading.gameObject.SetActive(false);
			rangedThumbnail.mainTexture = thumbnail;
		}
		Destroy(proxy.gameObject); // don't need the 3d model
	}

	private void AfterMeleeLoaded(int loadedDefId, PrefabProxy proxy)
	{
		// Same flow as AfterRangedLoaded, for the melee slot.
		if (proxy.Prefab == null || proxy.Prefab.GetComponent<ThumbnailHolder>() == null || proxy.Prefab.GetComponent<ThumbnailHolder>().thumbnail == null)
		{
			Debug.LogError("PrefabProxy failed on gear ID: "+loadedDefId);
			return;
		}
		EquippedGear meleeGear = Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacterEquipment;
		MeleeWeapon meleeWeapon = PlayerInventory.GetMeleeWeaponForId(meleeGear.EquippedMeleeWeapon, Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter.DefinitionId);
		Texture thumbnail = proxy.Prefab.GetComponent<ThumbnailHolder>().thumbnail;
		if (loadedDefId == meleeWeapon.DefinitionId)
		{
			meleeLoading.gameObject.SetActive(false);
			meleeThumbnail.mainTexture = thumbnail;
		}
		Destroy(proxy.gameObject); // don't need the 3d model
	}

	private void AfterArmorLoaded(int loadedDefId, PrefabProxy proxy)
	{
		// Same flow as AfterRangedLoaded, for the armor slot.
		if (proxy.Prefab == null || proxy.Prefab.GetComponent<ThumbnailHolder>() == null || proxy.Prefab.GetComponent<ThumbnailHolder>().thumbnail == null)
		{
			Debug.LogError("PrefabProxy failed on gear ID: "+loadedDefId);
			return;
		}
		EquippedGear armor = Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacterEquipment;
		ThriftProtocol.Armor armorWeapon = PlayerInventory.GetArmorForId(armor.EquippedArmor, Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter.DefinitionId);
		Texture thumbnail = proxy.Prefab.GetComponent<ThumbnailHolder>().thumbnail;
		if (loadedDefId == armorWeapon.DefinitionId)
		{
			armorLoading.gameObject.SetActive(false);
			armorThumbnail.mainTexture = thumbnail;
		}
		Destroy(proxy.gameObject); // don't need the 3d model
	}

	public void OnCharacterDetailButtonPressed()
	{
		// Opens character detail as a pushed scene. The details button is disabled while a locked
		// character is shown.
		CharacterDetailSceneModel scene = new CharacterDetailSceneModel();
		SceneTransitionManagerHelper.PushToScene(SceneRegistry.Scene.CharacterDetail, scene, true);
	}

	bool isBlockingSwipe = false;
	private void DragInput(Vector2 delta)
	{
		// A horizontal drag beyond 0.1 in either direction turns the turntable one step, then
		// swipes are ignored for 0.5 seconds. For example, a delta.x of 0.3 calls
		// OnTurntableRight, and -0.05 does nothing.
		float minDragAmount = 0.1f;
		float blockSwipeTime = 0.5f;

		if(isBlockingSwipe)
			return;

		if( delta.x > minDragAmount)
		{
			OnTurntableRight();
			StartCoroutine(SwipeDetectBlock(blockSwipeTime));
		}
		else if( delta.x < -minDragAmount)
		{
			OnTurntableLeft();
			StartCoroutine(SwipeDetectBlock(blockSwipeTime));
		}
	}

	// Block swipe detection during animation time
	private IEnumerator SwipeDetectBlock(float time)
	{
		// The flag is set before the wait and cleared after it, so DragInput returns early in
		// between.
		isBlockingSwipe = true;
		yield return new WaitForSeconds(time);
		isBlockingSwipe = false;
	}

	public void OnTurntableLeft()
	{
		// Finds displayedDefId in the list and steps one place back through
		// Utilities.NextCircularIndex with the list length. It then loads that model and refreshes
		// the UI.
		int index = System.Array.FindIndex<int>(characterSelectionList, x => x == displayedDefId);
		int newIndex = Utilities.NextCircularIndex(index, -1, characterSelectionList.Length);
		displayedDefId = characterSelectionList[newIndex];

		turntableController.LoadNextModel(displayedDefId);
		UpdateUIBasedOnCurrentCharacter();
	}
	
	public void OnTurntableRight()
	{
		// Same as OnTurntableLeft, with a step of +1.
		int index = System.Array.FindIndex<int>(characterSelectionList, x => x == displayedDefId);
		int newIndex = Utilities.NextCircularIndex(index, 1, characterSelectionList.Length);
		displayedDefId = characterSelectionList[newIndex];

		turntableController.LoadNextModel(displayedDefId);
		UpdateUIBasedOnCurrentCharacter();
	}

	private void OnMobageBalanceUpdated(int newBalance)
	{
		// Mobage-priced unlock labels depend on the bank balance, so a balance change refreshes
		// the UI.
		UpdateUIBasedOnCurrentCharacter();
	}

	private void UpdateUIBasedOnCurrentCharacter()
	{
		// Called from event handlers that can fire before SessionReadyCallback has run, so it does
		// nothing until both the profile and the turntable exist.
		if(Singleton<UserProfileManager>.Instance.UserProfile == null || turntableController == null)
		{
			return;
		}

		// A locked character shows its definition with placeholders. For an unlocked one, the
		// stats come from the profile's current character instance.
		if(PlayerInventory.IsCharacterLocked(turntableController.CurrentVisibleCharacter))
		{
			UpdateUI(turntableController.CurrentVisibleCharacter);
		}
		else
		{
			UpdateUI(Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter);
		}
	}
	
	public void OnArmorButtonPressed()
	{
		// Each gear button pushes GearDetail with a model subtype that picks the slot.
		// OnBeginTransitionOut then preloads the gear detail camera.
		GearDetailSceneModel gearDetailSceneModel = new ArmorGearDetailSceneModel();
		SceneTransitionManagerHelper.PushToScene(SceneRegistry.Scene.GearDetail, gearDetailSceneModel, true);
	}

	public void OnMeleeButtonPressed()
	{
		GearDetailSceneModel gearDetailSceneModel = new MeleeGearDetailSceneModel();
		SceneTransitionManagerHelper.PushToScene(SceneRegistry.Scene.GearDetail, gearDetailSceneModel, true);
	}

	public void OnRangedButtonPressed()
	{
		GearDetailSceneModel gearDetailSceneModel = new RangedGearDetailSceneModel();
		SceneTransitionManagerHelper.PushToScene(SceneRegistry.Scene.GearDetail, gearDetailSceneModel, true);
	}

    public void OnSpaceBridgeButtonPressed()
    {
        StoreGachaSceneModel model = new StoreGachaSceneModel();
        SceneTransitionManagerHelper.PushToScene(SceneRegistry.Scene.StoreGacha, model, true);
    }
	
	public void OnGoButtonPressed()
	{
		// Cancel any pending interstitial
		Singleton<FyberManager>.Instance.CancelShowInterstitial();

		// check if mission is available
		Mission missionObjective = Singleton<DataModelManager>.Instance.DataModel.Missions[model.missionId];
		// Checks run in order, and each failure returns before anything starts: the objective's
		// required character, the character group, the mission's date window, then energon.
		int characterDefId = Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter.DefinitionId;
		// character-specific checks - old style
		int charDef = CharacterForCurrentObjective(missionObjective);
		// -1 means the current objective names no required character.
		if (charDef != -1 && characterDefId != charDef)
		{
			ShowErrorDialog("You do not have the required character to run this mission!");
			return;
		}

		// character group check - new style
		if (PlayerInventory.IsCharacterSpecificMission(missionObjective) &&
			!Singleton<DataModelManager>.Instance.DataModel.CharacterGroupContainsCharacter(
				missionObjective.CharacterGroupId,
				characterDefId))
		{
			ShowErrorDialog("You cannot use this Character on this mission!");
			return;
		}
		// if expired, notify the user
		if (!TimeUtility.IsCurrentTimeWithinRange(missionObjective.StartDate, missionObjective.EndDate))
		{
			// popup error and notify the user that the mission is expired
			ShowErrorDialog("This mission has expired! Please try another mission");
			return;
		}

		// Check energon before start
		int energonReq = missionObjective.EnergonReq;
		int currentEnergon = Singleton<UserProfileManager>.Instance.UserProfile.CurrentEnergon();
		// Missions with no energon requirement skip this check. Otherwise a shortfall opens the
		// recharge popup with the required amount.
		if(energonReq > 0 && currentEnergon < energonReq)
		{
			EnergonRechargePopupModel popupModel = new EnergonRechargePopupModel((float)energonReq);
			PopupManager.Show(popupModel);
			return;
		}
		
		MinigameLoadingScreenController minigameLoadingScreen = ((PersistentSceneObjects)GetComponent<PersistentSceneObjects>())
				.GetPersistentObjectComponent<MinigameLoadingScreenController>();
		
		// The loading screen is shown before InitMission, and TransitionToGame waits for the
		// server's response.
		minigameLoadingScreen.ShowLoadingScreen();
		minigameLoadingScreen.DisplayRandomTipOnSessionReady();
		
		if(model != null)
		{
			Singleton<MissionManager>.Instance.InitMission(model.missionId);
		}
		StartCoroutine(TransitionToGame());
	}

	private IEnumerator TransitionToGame()
	{
		// Polls once per frame until MissionManager reports the start-mission response. On a load
		// error, no minigame scene is pushed.
		while (!Singleton<MissionManager>.Instance.startMissionResponded)
			yield return null;

		if (!Singleton<MissionManager>.Instance.errorOnLoad)
		{
			MinigameSceneModel nextModel = new MinigameSceneModel();
			SceneTransitionManager.PushToScene(SceneRegistry.Scene.Minigame, nextModel, false);
		}
	}

	private int CharacterForCurrentObjective(Mission missionDef)
	{
		// -1 when the profile has no current objective for this mission; otherwise the objective's
		// UseCharacter, which the caller also treats as unrestricted when it is -1.
		int objective = Singleton<UserProfileManager>.Instance.UserProfile.CurrentObjectiveForMission(missionDef);
		
		if(objective == -1)
		{
			return -1;
		}
		
		return Singleton<DataModelManager>.Instance.DataModel.Objectives[objective].UseCharacter;
	}

	private void ShowErrorDialog(string error)
	{
		// Ok only logs, so dismissing the popup leaves the player on this screen.
		StandardPopupDataModel model = StandardPopupDataModel.One("Error", error, "OK", Ok,
			StandardPopupDataModel.StandarPopupType.Normal);
		PopupManager.Show(model);
	}

	public void Ok()
	{
		Log.Debug("PreMission error dialog dismissed");
	}

    public void OnUnlockCharacterPressed()
    {
        // Option 1 uses CostItemId and CostCount, option 2 the second pair. The option number is
        // kept for the unlock request.
        UnlockCharacter(turntableController.CurrentVisibleCharacter.CostItemId, turntableController.CurrentVisibleCharacter.CostCount, 1);
    }
    public void OnUnlockCharacterPressed2()
    {
        UnlockCharacter(turntableController.CurrentVisibleCharacter.CostItemId2, turntableController.CurrentVisibleCharacter.CostCount2, 2);
    }

    public void UnlockCharacter(int unlockItemId,int unlockCost, int currencyOption)
	{
		// Both buttons are disabled together, so a second press cannot start another unlock while
		// a popup is pending.
		unlockCharacterButton.Enable(false);
        unlockCharacterButton2.Enable(false);
        unlockCurrencyOption = currencyOption;
		Debug.Log("Trying to unlock character: " + turntableController.CurrentVisibleCharacter);
		if(unlockItemId == 0)
		{
			// For Mobage-priced unlocks, a loading popup covers the balance fetch. On success, a
			// confirmation popup shows balance and cost and routes a shortfall to
			// OnCharacterUnlockAscBelowRequirement. The locked UI is re-applied whatever the fetch
			// result, and a failed fetch shows no popup.
			int loadingId = LoadingPopupManager.Show(0f, string.Empty);
			MobagePurchaseManager.GetBankBalance(delegate (MobagePurchaseManager.Result result, int balance, string name)
			{
				LoadingPopupManager.Hide(loadingId);
				if(result==MobagePurchaseManager.Result.Success)
				{
					PopupController.Model popup = new ConfirmationPopupDataModel(name, 0, balance, unlockCost, RequestCharacterEvolution, OnCharacterUnlockAscBelowRequirement, UnlockCharacterCanceled);
					PopupManager.Show(popup);
				}
				EnableLockedCharacterUI(turntableController.CurrentVisibleCharacter);
			}, false);
		}
		else
		{
			// For item-priced unlocks, this is a simple confirm popup, since ValidateUnlocking
			// enables the button only when the player holds enough of the item.
			PopupController.Model popup = StandardPopupDataModel.Full("UNLOCK CHARACTER", "Do you want to unlock " + turntableController.CurrentVisibleCharacter.CharacterName + "?", "CANCEL", UnlockCharacterCanceled, "UNLOCK", RequestCharacterEvolution, StandardPopupDataModel.StandarPopupType.Normal);
			PopupManager.Show(popup);
		}
	}	

	public void OnCharacterUnlockAscBelowRequirement()
	{
		// Opens the Mobage bank page, then restores the locked-character buttons.
		MobagePurchaseManager.ShowMobageBankPage(null, null, null);
		UnlockCharacterCanceled();
	}

	public void UnlockCharacterCanceled()
	{
		// Re-applying the locked UI re-runs ValidateUnlocking, which re-enables the unlock buttons
		// disabled in UnlockCharacter wherever their conditions allow.
		EnableLockedCharacterUI(turntableController.CurrentVisibleCharacter);
	}
	
	public void RequestCharacterEvolution()
	{
		// Sends the displayed character and the option stored by UnlockCharacter.
		// CharacterUnlocked runs when InventoryHelpers reports completion.
		UnlockCharacterRequest unlockRequest = new UnlockCharacterRequest();
		unlockRequest.CharacterId = turntableController.CurrentVisibleCharacter.CharacterId;
		unlockRequest.CurrencyOption = unlockCurrencyOption;
		InventoryHelpers.UnlockCharacter(unlockRequest, () => CharacterUnlocked(unlockRequest.CharacterId));

	}

    public void OnFacebookConnect()
    {
        StartCoroutine(OnFacebookConnectInternal());
    }

    public IEnumerator OnFacebookConnectInternal()
    {
        // Waits for the Facebook upgrade attempt and hides the connect button only if the player
        // ends up logged in.
        yield return StartCoroutine(FacebookUpgradeHelper.AttemptFacebookUpgrade());

        if (FB.IsLoggedIn)
        {
			facebookConnectButton.gameObject.SetActive(false);
        }
    }
	public void RestartCountdownTimer()
	{
		// Returns when this component has been destroyed, no bundle item is set, or the object is
		// inactive in the hierarchy.
		if (this == null || storeItem == null || !gameObject.activeInHierarchy)
		{
			return;
		}
		
		TimeSpan timeCountDown = StoreHelper.GetStoreItemTimeLeft(storeItem.Id);
		// Any running countdown is stopped first, so only one countdown writes to the label.
		if (countdown != null)
		{
			countdown.Stop();
			countdown = null;
		}
		// Each tick writes the formatted time to the bundle label. When the countdown completes,
		// the bundle button is hidden.
		countdown = new Countdown(timeCountDown, Countdown.Format.UseTimeUtility, this, delegate(string time) 
		                          {
			characterBundleTimeLeft.text = time;
		}, delegate() 
		                          {
			characterBundleButton.SetActive(false);
		}).Start();
	}
}
