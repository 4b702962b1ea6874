/*
 * Drives the gear detail scene for melee weapons. It turns owned melee weapons into a filtered
 * working array, orders it, fills scroll buttons, and updates the stats, turntable and equip
 * button for the current selection. Owned pieces, levels and equipment slots come from the user
 * profile singleton, and rarity, thumbnails, types and character groups come from the data model's
 * melee definitions. meleeList is assigned only in FilterRarity, so that call must precede
 * sorting, reversing, counting or filling buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ThriftDataModel;
using AffinityType = ThriftProtocol.AffinityType;
using EquippedGear = ThriftProtocol.EquippedGear;
using MeleeWeapon = ThriftProtocol.MeleeWeapon;
using SharedConstants = ThriftProtocol.SharedConstants;
using UserProfile = ThriftProtocol.UserProfile;

public class MeleeGearDetailSceneModel : GearDetailSceneModel
{
	/// <summary>
	/// Sets gearType to MeleeWeapon, which the base constructor leaves at its default.
	/// </summary>
	public MeleeGearDetailSceneModel() : base()
	{
		gearType = ThriftProtocol.ItemType.MeleeWeapon;
	}
	
	public override void Reset()
	{
		UserProfile userProfile = Singleton<UserProfileManager>.Instance.UserProfile;
		// True only when the player owns no melee weapon.
		noGearOwned = userProfile.Inventory.MeleeWeaponMap.Values.Count <= 0;
		// The initial highlight is the melee weapon in the current character's equipment entry,
		// keyed by its instance id.
		currentlyHighlightedGearId = userProfile.EquipmentByCharacterId[userProfile.CurrentCharacter.InstanceId].EquippedMeleeWeapon;
	}
	
	/// <summary>
	/// Keeps each owned melee weapon whose definition rarity is one of the requested values;
	/// requesting {1,2} drops rarity 3 to 5 pieces. The result replaces meleeList outright, so
	/// earlier ordering is discarded, and an empty request gives an empty list.
	/// </summary>
	public override void FilterRarity(int[] rarity)
	{
		var gearData = Singleton<DataModelManager>.Instance.DataModel.WeaponsMelee;
		List<MeleeWeapon> tempList = new List<MeleeWeapon>();
		
		foreach(var gear in Singleton<UserProfileManager>.Instance.UserProfile.Inventory.MeleeWeaponMap.Values)
		{
			if (Array.FindIndex<int>(rarity, (int x) => { return x == gearData[gear.DefinitionId].Rarity; }) >= 0 )
			{
				tempList.Add(gear);
			}
		}
		
		meleeList = tempList.ToArray();
	}
	
	/// <summary>
	/// Runs in two passes: a descending sort by rarity, then a descending sort by level inside each
	/// rarity's run.
	/// </summary>
	public override void SortByRarityThenLevel()
	{
		var gearMeleeDictionary = Singleton<DataModelManager>.Instance.DataModel.WeaponsMelee;
		// Because the comparer compares y against x, higher rarities come first and equal rarities
		// end up adjacent, which the run search below relies on.
		Sort(0, meleeList.Length, new MeleeSortByRarity(gearMeleeDictionary));
	
		for (int i = 0; i < RARITY.Length; ++i)
		{
			// With rarities [4,2,2] and RARITY[i] = 2, index is 1 and the last position is 2, so
			// len is 2; for rarity 5, index is -1 and the block is skipped.
			int index = IndexOfRarity(RARITY[i],gearMeleeDictionary);
			int len = LastIndexOfRarity(RARITY[i],gearMeleeDictionary) - index + 1;
			
			if (index >= 0)
			{
				Sort(index,len, new MeleeSortByLevel());
			}
		}
	}
	
	/// <summary>
	/// Orders by DpMelee, highest first.
	/// </summary>
	public override void SortByPower()
	{
		Sort(0, meleeList.Length, new MeleeSortByPower());
	}
	
	/// <summary>
	/// Reverses whatever order meleeList currently has.
	/// </summary>
	public override void ReverseList()
	{
		Array.Reverse(meleeList);
	}

	
    public override int ScrollListCount
    {
		get
		{
            return meleeList.Length;
		}
    }
	
	/// <summary>
	/// Scans every character's equipment and returns the key of the first one whose melee slot
	/// holds gearInstanceId, or null if none does.
	/// </summary>
	public override string EquippedOnCharacterInServer(string gearInstanceId)
	{
		foreach (var item in Singleton<UserProfileManager>.Instance.UserProfile.EquipmentByCharacterId)
		{
			if (item.Value.EquippedMeleeWeapon == gearInstanceId)
				return item.Key;
		}
		return null;
	}
	
	private ThriftProtocol.MeleeWeapon[] meleeList;
	
	/// <summary>
	/// Updates only the level label, taking the level from the profile's lookup by instance id.
	/// </summary>
	public override void SetUpgradedDetails(GearScrollButtonController button)
	{
		var MeleeWeapon = Singleton<UserProfileManager>.Instance.UserProfile.MeleeWeaponForId(button.gearInstanceId);
		button.ShowGearLevel(MeleeWeapon.Level);
	}
	
	/// <summary>
	/// Copies one meleeList entry onto a scroll button; the stored gearInstanceId is the key that
	/// the selection, upgrade and sell methods later use in MeleeWeaponMap.
	/// </summary>
	public override void SetButtonDetails(GearScrollButtonController button, int index)
	{
		var gear = meleeList[index];
		var gearDefinition = Singleton<DataModelManager>.Instance.DataModel.WeaponsMelee[gear.DefinitionId];
		button.gearInstanceId = gear.InstanceId;
		button.rarity.SetRarity(gearDefinition.Rarity);
		button.ShowGearImage(gearDefinition.ThumbnailAsset, Singleton<DataModelManager>.Instance.DataModel.GetMeleeWeaponBundleId(gearDefinition));
		button.ShowGearLevel(gear.Level);
		button.ShowGearAffinity(gearDefinition.AffinityId);
	}
	
	/// <summary>
	/// Builds an equip request from the character and weapon instance ids and hands it to
	/// InventoryHelpers.SetMeleeWeapon, which runs cb through its completion callback.
	/// </summary>
	public override void SetGearInServer(string gearInstanceId, string characterId, Action cb)
	{
        ThriftProtocol.Equipment.SetEquipmentRequest request = new ThriftProtocol.Equipment.SetEquipmentRequest();
        request.CharacterInstanceId = characterId;
		request.ItemInstanceId = gearInstanceId;
        InventoryHelpers.SetMeleeWeapon(request, () => cb() );
	}
	
	/// <summary>
	/// Displays the current character's default melee weapon from PlayerInventory with the equip
	/// button disabled and the restriction notice hidden.
	/// </summary>
	public override void UpdateSceneUIWithDefaultData(GearDetailStatsContainer gearStats, ButtonController equipButton, CharacterTurntableController turntable, GameObject characterSpecificHolder)
	{
		var defaultMeleeWeapon = PlayerInventory.GetMeleeWeaponForId(SharedConstants.DefaultGearId, Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter.DefinitionId);
		var defaultMeleeWeaponDefinition = Singleton<DataModelManager>.Instance.DataModel.WeaponsMelee[defaultMeleeWeapon.DefinitionId];
		UpdateCommonUIStats(defaultMeleeWeapon, defaultMeleeWeaponDefinition, gearStats, turntable);
		characterSpecificHolder.SetActive(false);
		equipButton.Enable(false);
	}

	/// <summary>
	/// Selecting the weapon recorded in currentlyEquippedLocalGearId offers Unequip. Any other
	/// weapon offers Equip, which is then disabled with a notice in two cases: the weapon is tied
	/// to a character group lacking the current character, or that character's strict melee filter
	/// names a different type.
	/// </summary>
	public override void UpdateSceneUIWithData(GearScrollButtonController button, GearDetailStatsContainer gearStats, ButtonController equipButton, UILabel equipButtonText, CharacterTurntableController turntable, GameObject characterSpecificHolder, UILabel characterSpecificText)
	{
		var MeleeWeapon = Singleton<UserProfileManager>.Instance.UserProfile.Inventory.MeleeWeaponMap[button.gearInstanceId];
		var MeleeWeaponDefinition = Singleton<DataModelManager>.Instance.DataModel.WeaponsMelee[MeleeWeapon.DefinitionId];
		UpdateCommonUIStats(MeleeWeapon, MeleeWeaponDefinition, gearStats, turntable);
		// Cleared up front so only the restriction that applies to this selection is shown.
		characterSpecificHolder.SetActive(false);
		
		if (currentlyEquippedLocalGearId == button.gearInstanceId)
		{
			MakeUnequipButtonState(equipButton, equipButtonText);
		}
		else
		{
			MakeEquipButtonState(equipButton, equipButtonText);
			
			var character = Singleton<DataModelManager>.Instance.DataModel.Characters[Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter.DefinitionId];
			// Only the first failing rule sets the notice, so the group name takes precedence over
			// the strict-filter message.
			if (PlayerInventory.IsCharacterSpecificMeleeWeapon(MeleeWeaponDefinition) && 
					!Singleton<DataModelManager>.Instance.DataModel.CharacterGroupContainsCharacter(MeleeWeaponDefinition.CharacterGroupId, Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter.DefinitionId))
			{
					EnableCharacterSpecificText(characterSpecificHolder, characterSpecificText, Singleton<DataModelManager>.Instance.DataModel.CharacterGroupMaster[MeleeWeaponDefinition.CharacterGroupId].GroupName);
					equipButton.Enable(false);
			}
			else if (!string.IsNullOrEmpty(character.StrictMeleeFiltering) && character.StrictMeleeFiltering != MeleeWeaponDefinition.Type)
			{
				EnableStrictFilteringText(characterSpecificHolder, characterSpecificText, character.CharacterName);
				equipButton.Enable(false);
			}
		}
	}
	
	/// <summary>
	/// Fills the stats panel, stores DpMelee as currentPower, and refreshes the turntable with the
	/// weapon's definition id.
	/// </summary>
	private void UpdateCommonUIStats(MeleeWeapon currSelcted, WeaponMelee dataSelected, GearDetailStatsContainer gearStats, CharacterTurntableController turntable)
	{
		gearStats.UpdateContainer(currSelcted, dataSelected);
		currentPower = currSelcted.DpMelee;
        turntable.MeleeWeaponRefreshOnGearDetail(currSelcted.DefinitionId);
	}
	
	/// <summary>
	/// The upgrade price comes from PlayerInventory, given the owned weapon, its definition and the
	/// data model.
	/// </summary>
	public override int UpgradeCost(GearScrollButtonController button)
	{
		var meleeWeapon = Singleton<UserProfileManager>.Instance.UserProfile.Inventory.MeleeWeaponMap[button.gearInstanceId];
		var meleeWeaponDefinition = Singleton<DataModelManager>.Instance.DataModel.WeaponsMelee[meleeWeapon.DefinitionId];
		return PlayerInventory.GetCostForMeleeUpgrade(meleeWeapon, meleeWeaponDefinition, Singleton<DataModelManager>.Instance.DataModel);
	}
	
	/// <summary>
	/// Passes the weapon's definition rarity to the turntable's upgrade animation.
	/// </summary>
	public override void OnUpgradeSuccessful(CharacterTurntableController turntable, string instanceId)
	{
		var gear = Singleton<UserProfileManager>.Instance.UserProfile.Inventory.MeleeWeaponMap[instanceId];
		var gearDefinition = Singleton<DataModelManager>.Instance.DataModel.WeaponsMelee[gear.DefinitionId];
		turntable.PlayGearUpgradeAnimation(gearDefinition.Rarity, ThriftProtocol.ItemType.MeleeWeapon);
	}
	
	public override float SellCost(GearScrollButtonController button)
	{
		var gear = Singleton<UserProfileManager>.Instance.UserProfile.Inventory.MeleeWeaponMap[button.gearInstanceId];
		return gear.SellPrice;
	}
	
	/// <summary>
	/// Sets the turntable's left-hand animation flag; the base version does nothing.
	/// </summary>
	public override void SetTurntableAnimationFlags(CharacterTurntableController turntable)
	{
		turntable.playLeftHandAnim = true;
	}
	
	private class MeleeSortByPower : IComparer
	{
		int IComparer.Compare( object x, object y )
		{
			return ((MeleeWeapon)y).DpMelee.CompareTo(((MeleeWeapon)x).DpMelee);
		}
	}
	
	/// <summary>
	/// Rarity lives on the definition rather than the owned weapon, so this comparer keeps the
	/// definition dictionary.
	/// </summary>
	private class MeleeSortByRarity : IComparer
	{
		private Dictionary<int, WeaponMelee> gearData;
		public MeleeSortByRarity(Dictionary<int, WeaponMelee> meleeDictionary)
		{
			gearData = meleeDictionary;
		}
		
		int IComparer.Compare( object x, object y )
		{
			return gearData[((MeleeWeapon)y).DefinitionId].Rarity.CompareTo(gearData[((MeleeWeapon)x).DefinitionId].Rarity);
		}
	}
	
	private class MeleeSortByLevel : IComparer
	{
		int IComparer.Compare( object x, object y )
		{
			return ((MeleeWeapon)y).Level.CompareTo(((MeleeWeapon)x).Level);
		}
	}

	/// <summary>
	/// In-place Array.Sort over length entries from startIndex; it is not stable, so weapons with
	/// equal keys can change order.
	/// </summary>
	private void Sort(int startIndex, int length, IComparer parameter)
	{
		Array.Sort(meleeList, startIndex, length, parameter);
	}
	
	/// <summary>
	/// Returns the first index with the given rarity, or -1.
	/// </summary>
	private int IndexOfRarity(int rarity, Dictionary<int, WeaponMelee> gearData)
	{
		for (int i = 0; i < meleeList.Length; ++i)
		{
			if (gearData[meleeList[i].DefinitionId].Rarity == rarity)
				return i;
		}
		return -1;
	}
	
	
	/// <summary>
	/// Searches backward for the last index with the given rarity, or -1. Together with
	/// IndexOfRarity it bounds a run that is contiguous only after the rarity sort.
	/// </summary>
	private int LastIndexOfRarity(int rarity, Dictionary<int, WeaponMelee> gearData)
	{
		for (int i = meleeList.Length-1; i >= 0; --i)
		{
			if (gearData[meleeList[i].DefinitionId].Rarity == rarity)
				return i;
		}
		return -1;
	}
}
