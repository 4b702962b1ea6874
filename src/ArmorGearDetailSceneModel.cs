/*
 * Supplies the gear detail scene with the player's armor. It builds a working array of owned armor
 * filtered by rarity, sorts or reverses it in place, fills scroll buttons from it, and drives the
 * stats panel, turntable and equip button for a selected piece. Owned pieces and equipment slots
 * come from the user profile singleton. Rarity, thumbnails, types and character groups come from
 * the data model singleton. FilterRarity is the only place that assigns armorList, so it must run
 * before any sort, ReverseList, ScrollListCount or SetButtonDetails call, and equipping on the
 * server reports back through the caller's callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ThriftDataModel;
using ThriftProtocol;
using Armor = ThriftProtocol.Armor;
using EquippedGear = ThriftProtocol.EquippedGear;
using UserProfile = ThriftProtocol.UserProfile;

public class ArmorGearDetailSceneModel : GearDetailSceneModel
{
	/// <summary>
	/// Sets gearType to Armor, which the base constructor leaves at its default.
	/// </summary>
	public ArmorGearDetailSceneModel() : base()
	{
		gearType = ThriftProtocol.ItemType.Armor;
	}

	public override void Reset()
	{
		UserProfile userProfile = Singleton<UserProfileManager>.Instance.UserProfile;
		// True only when the inventory's armor map is empty.
		noGearOwned = userProfile.Inventory.ArmorMap.Values.Count <= 0;
		// The initial highlight is the armor in the current character's equipment entry, found by
		// that character's instance id.
		currentlyHighlightedGearId = userProfile.EquipmentByCharacterId[userProfile.CurrentCharacter.InstanceId].EquippedArmor;
	}
	
	/// <summary>
	/// Rebuilds armorList from every owned armor whose definition rarity appears in rarity. For
	/// rarity {3,5}, a rarity-4 piece is dropped and rarity-3 and rarity-5 pieces are kept, in the
	/// order the armor map yields them. An empty array gives an empty list, and any earlier sort is
	/// lost.
	/// </summary>
	public override void FilterRarity(int[] rarity)
	{
		var gearData = Singleton<DataModelManager>.Instance.DataModel.Armor;
		List<Armor> tempList = new List<Armor>();
		
		foreach(var gear in Singleton<UserProfileManager>.Instance.UserProfile.Inventory.ArmorMap.Values)
		{
			// FindIndex returns -1 when no requested value equals the piece's definition rarity.
			if (Array.FindIndex<int>(rarity, (int x) => { return x == gearData[gear.DefinitionId].Rarity; }) >= 0 )
			{
				tempList.Add(gear);
			}
		}
		
		armorList = tempList.ToArray();
	}

	/// <summary>
	/// Orders armorList by rarity from highest to lowest, then by level from highest to lowest
	/// within each rarity.
	/// </summary>
	public override void SortByRarityThenLevel()
	{
		var armorDictionary = Singleton<DataModelManager>.Instance.DataModel.Armor;
		// The rarity comparer reads y before x, so it sorts descending and gathers each rarity
		// into one contiguous run, which the run search below relies on.
		Sort(0, armorList.Length, new ArmorSortByRarity(armorDictionary));
	
		// For each rarity 1 to 5, the first and last positions bound its run; with rarities
		// [5,5,3,3,3], rarity 3 gives index 2 and last 4, so len is 3 and only positions 2 to 4
		// are re-sorted by level.
		for (int i = 0; i < RARITY.Length; ++i)
		{
			int index = IndexOfRarity(RARITY[i],armorDictionary);
			int len = LastIndexOfRarity(RARITY[i],armorDictionary) - index + 1;
			
			// A rarity absent from the list gives index -1 and len 1, and this check skips it so
			// Sort never receives a negative start.
			if (index >= 0)
			{
				Sort(index,len, new ArmorSortByLevel());
			}
		}
	}
	
	/// <summary>
	/// Highest Hp first, since the power comparer compares y to x.
	/// </summary>
	public override void SortByPower()
	{
		Sort(0, armorList.Length, new ArmorSortByPower());
	}
	
	/// <summary>
	/// Flips the current order, turning either descending sort into ascending.
	/// </summary>
	public override void ReverseList()
	{
		Array.Reverse(armorList);
	}

	/// <summary>
	/// Returns the key of the first equipment entry whose equipped armor matches gearInstanceId, or
	/// null when no character wears it.
	/// </summary>
	public override string EquippedOnCharacterInServer(string gearInstanceId)
	{
		foreach (var item in Singleton<UserProfileManager>.Instance.UserProfile.EquipmentByCharacterId)
		{
			if (item.Value.EquippedArmor == gearInstanceId)
				return item.Key;
		}
		return null;
	}	
	
    public override int ScrollListCount
    {
		get
		{
            return armorList.Length;
		}
    }
	
	private ThriftProtocol.Armor[] armorList;
	
	/// <summary>
	/// Refreshes only the level label, reading the level from the profile by instance id rather
	/// than from armorList.
	/// </summary>
	public override void SetUpgradedDetails(GearScrollButtonController button)
	{
		var armor = Singleton<UserProfileManager>.Instance.UserProfile.ArmorForId(button.gearInstanceId);
		button.ShowGearLevel(armor.Level);
	}
	
	/// <summary>
	/// Fills one scroll button from armorList at index and stores the instance id that the
	/// selection, upgrade and sell methods later use to look the piece up in ArmorMap.
	/// </summary>
	public override void SetButtonDetails(GearScrollButtonController button, int index)
	{
		var gear = armorList[index];
		var gearDefinition = Singleton<DataModelManager>.Instance.DataModel.Armor[gear.DefinitionId];
		button.gearInstanceId = gear.InstanceId;
		button.rarity.SetRarity(gearDefinition.Rarity);
		button.ShowGearImage(gearDefinition.ThumbnailAsset, Singleton<DataModelManager>.Instance.DataModel.GetArmorBundleId(gearDefinition));
		button.ShowGearLevel(gear.Level);
		button.ShowGearAffinity(gearDefinition.AffinityId);
	}
	
	/// <summary>
	/// Sends an equip request pairing the armor instance with the character instance; cb runs when
	/// InventoryHelpers.SetArmor invokes its completion callback.
	/// </summary>
	public override void SetGearInServer(string gearInstanceId, string characterId, Action cb)
	{
        ThriftProtocol.Equipment.SetEquipmentRequest request = new ThriftProtocol.Equipment.SetEquipmentRequest();
        request.CharacterInstanceId = characterId;
		request.ItemInstanceId = gearInstanceId;
        InventoryHelpers.SetArmor(request, () => cb() );
	}
	
	/// <summary>
	/// Shows the current character's default armor, looked up with DefaultGearId, with the
	/// restriction notice hidden and the equip button disabled.
	/// </summary>
	public override void UpdateSceneUIWithDefaultData(GearDetailStatsContainer gearStats, ButtonController equipButton, CharacterTurntableController turntable, GameObject characterSpecificHolder)
	{
		var defaultArmor = PlayerInventory.GetArmorForId(ThriftProtocol.SharedConstants.DefaultGearId, Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter.DefinitionId);
		var defaultArmorDefinition = Singleton<DataModelManager>.Instance.DataModel.Armor[defaultArmor.DefinitionId];
		UpdateCommonUIStats(defaultArmor, defaultArmorDefinition, gearStats, turntable);
		characterSpecificHolder.SetActive(false);
		equipButton.Enable(false);
	}

	/// <summary>
	/// If the selected armor matches currentlyEquippedLocalGearId, the button becomes Unequip.
	/// Otherwise it becomes Equip, which is then disabled with a notice in two cases: the armor
	/// belongs to a character group without the current character, or the character has a strict
	/// armor filter that differs from the armor's type.
	/// </summary>
	public override void UpdateSceneUIWithData(GearScrollButtonController button, GearDetailStatsContainer gearStats, ButtonController equipButton, UILabel equipButtonText, CharacterTurntableController turntable, GameObject characterSpecificHolder, UILabel characterSpecificText)
	{
		var armor = Singleton<UserProfileManager>.Instance.UserProfile.Inventory.ArmorMap[button.gearInstanceId];
		var armorDefinition = Singleton<DataModelManager>.Instance.DataModel.Armor[armor.DefinitionId];
		UpdateCommonUIStats(armor, armorDefinition, gearStats, turntable);
		// Hidden first so a notice from a previous selection does not linger when neither
		// restriction applies.
		characterSpecificHolder.SetActive(false);
		
		if (currentlyEquippedLocalGearId == button.gearInstanceId)
		{
			MakeUnequipButtonState(equipButton, equipButtonText);
		}
		else
		{
			MakeEquipButtonState(equipButton, equipButtonText);
			
			ThriftDataModel.Character character = Singleton<DataModelManager>.Instance.DataModel.Characters[Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter.DefinitionId];
			// The group check comes first, so armor failing both rules shows only the group-name
			// notice.
			if (PlayerInventory.IsCharacterSpecificArmor(armorDefinition) && 
			    !Singleton<DataModelManager>.Instance.DataModel.CharacterGroupContainsCharacter(armorDefinition.CharacterGroupId, Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter.DefinitionId))
			{
				EnableCharacterSpecificText(characterSpecificHolder, characterSpecificText, Singleton<DataModelManager>.Instance.DataModel.CharacterGroupMaster[armorDefinition.CharacterGroupId].GroupName);
				equipButton.Enable(false);
			}
			else if (!string.IsNullOrEmpty(character.StrictArmorFiltering) && character.StrictArmorFiltering != armorDefinition.Type)
			{
				EnableStrictFilteringText(characterSpecificHolder, characterSpecificText, character.CharacterName);
				equipButton.Enable(false);
			}
		}
	}
	
	/// <summary>
	/// Shared by the default and selected paths: fills the stats container, records the piece's Hp
	/// as currentPower, and shows that armor's definition on the turntable.
	/// </summary>
	private void UpdateCommonUIStats(ThriftProtocol.Armor currSelcted, ThriftDataModel.Armor dataSelected, GearDetailStatsContainer gearStats, CharacterTurntableController turntable)
	{
		gearStats.UpdateContainer(currSelcted, dataSelected);
		
		currentPower = currSelcted.Hp;
        turntable.EnableArmorDisplay(true);
        turntable.ShowArmor(currSelcted.DefinitionId);
	}
	
	/// <summary>
	/// The upgrade price comes from PlayerInventory, using the owned piece, its definition and the
	/// data model.
	/// </summary>
	public override int UpgradeCost(GearScrollButtonController button)
	{
		var armor = Singleton<UserProfileManager>.Instance.UserProfile.Inventory.ArmorMap[button.gearInstanceId];
		var armorDefinition = Singleton<DataModelManager>.Instance.DataModel.Armor[armor.DefinitionId];
		return PlayerInventory.GetCostForArmorUpgrade(armor, armorDefinition, Singleton<DataModelManager>.Instance.DataModel);
	}
	
	/// <summary>
	/// Passes the piece's definition rarity to the turntable's upgrade animation.
	/// </summary>
	public override void OnUpgradeSuccessful(CharacterTurntableController turntable, string instanceId)
	{
		var gear = Singleton<UserProfileManager>.Instance.UserProfile.Inventory.ArmorMap[instanceId];
		var gearDefinition = Singleton<DataModelManager>.Instance.DataModel.Armor[gear.DefinitionId];
		turntable.PlayGearUpgradeAnimation(gearDefinition.Rarity, ThriftProtocol.ItemType.Armor);	}
	
	
	public override float SellCost(GearScrollButtonController button)
	{
		var gear = Singleton<UserProfileManager>.Instance.UserProfile.Inventory.ArmorMap[button.gearInstanceId];
		return gear.SellPrice;
	}
	
	private class ArmorSortByPower : IComparer
	{
		int IComparer.Compare( object x, object y )
		{
			return ((ThriftProtocol.Armor)y).Hp.CompareTo(((ThriftProtocol.Armor)x).Hp);
		}
	}
	
	/// <summary>
	/// Rarity lives on the definition rather than the owned piece, so this comparer keeps the
	/// definition dictionary to look it up by DefinitionId.
	/// </summary>
	private class ArmorSortByRarity : IComparer
	{
		private Dictionary<int, ThriftDataModel.Armor> gearData;
		public ArmorSortByRarity(Dictionary<int, ThriftDataModel.Armor> armorDictionary)
		{
			gearData = armorDictionary;
		}
		
		int IComparer.Compare( object x, object y )
		{
			return gearData[((ThriftProtocol.Armor)y).DefinitionId].Rarity.CompareTo(gearData[((ThriftProtocol.Armor)x).DefinitionId].Rarity);
		}
	}
	
	private class ArmorSortByLevel : IComparer
	{
		int IComparer.Compare( object x, object y )
		{
			return ((ThriftProtocol.Armor)y).Level.CompareTo(((ThriftProtocol.Armor)x).Level);
		}
	}

	/// <summary>
	/// Sorts armorList in place over length entries from startIndex; Array.Sort is not stable, so
	/// pieces with equal keys may change order.
	/// </summary>
	private void Sort(int startIndex, int length, IComparer parameter)
	{
		Array.Sort(armorList, startIndex, length, parameter);
	}
	
	/// <summary>
	/// Returns the first position whose rarity equals rarity, or -1. Together with
	/// LastIndexOfRarity it bounds a run that is contiguous only after the rarity sort.
	/// </summary>
	private int IndexOfRarity(int rarity, Dictionary<int, ThriftDataModel.Armor> gearData)
	{
		for (int i = 0; i < armorList.Length; ++i)
		{
			if (gearData[armorList[i].DefinitionId].Rarity == rarity)
				return i;
		}
		return -1;
	}
	
	
	/// <summary>
	/// Scans from the end, so it returns the last position with that rarity, or -1.
	/// </summary>
	private int LastIndexOfRarity(int rarity, Dictionary<int, ThriftDataModel.Armor> gearData)
	{
		for (int i = armorList.Length-1; i >= 0; --i)
		{
			if (gearData[armorList[i].DefinitionId].Rarity == rarity)
				return i;
		}
		return -1;
	}
}
