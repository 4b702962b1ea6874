/*
 * Keeps a working array of the player's owned ranged weapons for a gear detail scroll list and
 * fills the list's buttons and the detail UI from it. FilterRarity rebuilds the array from the
 * profile inventory, so it must run before FilterCharacter, the sorts, ReverseList,
 * ScrollListCount or SetButtonDetails, which all read or narrow that array. Per-instance data
 * comes from the profile inventory and per-definition data from the WeaponsRanged dictionary keyed
 * by DefinitionId. Equipping goes through InventoryHelpers.SetRangedWeapon, and the inherited
 * fields noGearOwned, currentlyHighlightedGearId and currentPower are set here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using JsonFx.Json;

using ThriftProtocol;
using ThriftProtocol.Equipment;
using ThriftDataModel;
using Character = ThriftDataModel.Character;

public class RangedGearDetailSceneModel : GearDetailSceneModel
{
    /// <summary>
    /// Working list shown in the scroll view; null until FilterRarity runs, then replaced by
    /// FilterCharacter and reordered in place by the sort and reverse methods.
    /// </summary>
    private RangedWeapon[] rangedList;
    public RangedGearDetailSceneModel() : base() {
        gearType = global::ThriftProtocol.ItemType.RangedWeapon;
    }

    public override void Reset()
    {
        UserProfile userProfile = UserProfileManager.Instance.UserProfile;

        noGearOwned = (userProfile.Inventory.RangedWeaponMap.Values.Count <= 0);
        // Highlights the weapon equipped on the current character, looked up by that character's
        // instance id in the equipment map.
        currentlyHighlightedGearId = userProfile.EquipmentByCharacterId[userProfile.CurrentCharacter.InstanceId].EquippedRangedWeapon;
    }

    public override void FilterRarity(int[] rarity)
    {
        Dictionary<int, WeaponRanged> gearData = DataModelManager.Instance.DataModel.WeaponsRanged;

        List<RangedWeapon> ranged = new List<RangedWeapon>();
        // Rebuilds from the full inventory rather than the current list, so a rarity filter
        // discards any earlier character filter and sort order; an empty rarity array gives an
        // empty list.
        foreach (RangedWeapon gear in UserProfileManager.Instance.UserProfile.Inventory.RangedWeaponMap.Values)
        {
            // Keeps the weapon if its definition's rarity appears anywhere in the array, e.g.
            // rarity {3, 4} and a weapon of rarity 4: FindIndex returns 1, so it is added. A
            // DefinitionId missing from WeaponsRanged throws KeyNotFoundException.
            if (Array.FindIndex(rarity, (x) => x == gearData[gear.DefinitionId].Rarity) >= 0)
            {
                ranged.Add(gear);
            }
        }
        rangedList = ranged.ToArray();
    }

    public override void FilterCharacter(int id)
    {
        // Narrows the current list rather than the inventory, so it composes with the preceding
        // rarity filter; Array.FindAll returns a new array keeping the existing order.
        rangedList = Array.FindAll(rangedList, (x) => DataModelManager.Instance.DataModel.WeaponsRanged[x.DefinitionId].CharacterReqId == id);
    }

    public override void SortByRarityThenLevel()
    {
        Dictionary<int, WeaponRanged> weaponsRanged = DataModelManager.Instance.DataModel.WeaponsRanged;

        // Sorting by rarity first makes each rarity's weapons one contiguous run, which the
        // per-rarity level sorts below rely on since they sort only between a rarity's first and
        // last index.
        Sort(0, rangedList.Length, new RangedSortByRarity(weaponsRanged));

        for(int i = 0; i < RARITY.Length; ++i)
        {
            // Example: after the rarity sort the rarities are [5, 5, 3, 3, 3]; for rarity 3 the
            // start is 2 and the last index 4, so length is 3 and indices 2 to 4 are sorted by
            // level.
            int startRarityIndex = IndexOfRarity(RARITY[i], weaponsRanged);
            int rarityLength = LastIndexOfRarity(RARITY[i], weaponsRanged) - startRarityIndex + 1;
            // A rarity not in the list gives -1 for both indices (length 1), so the guard skips
            // it; rarities present in the list but not in RARITY are not level-sorted.
            if (startRarityIndex >= 0)
            {
                Sort(startRarityIndex, rarityLength, new RangedSortByLevel());
            }
        }
    }

    public override void SortByPower()
    {
        // Highest damage per second first, computed per weapon as the definition's RateOfFire
        // times the instance's DpRanged.
        Sort(0, rangedList.Length, new RangedSortByPower(DataModelManager.Instance.DataModel.WeaponsRanged));
    }

    public override void ReverseList()
    {
        Array.Reverse(rangedList);
    }

    public override int ScrollListCount {
        get {
            return this.rangedList.Length;
        }
    }

    /// <summary>
    /// Scans the profile's equipment entries and returns the key of the first whose equipped ranged
    /// weapon matches, or null when no entry has it.
    /// </summary>
    public override string EquippedOnCharacterInServer(string gearInstanceId)
    {
        foreach (KeyValuePair<string, EquippedGear> entry in UserProfileManager.Instance.UserProfile.EquipmentByCharacterId)
        {
            if (entry.Value.EquippedRangedWeapon == gearInstanceId)
            {
                return entry.Key;
            }
        }

        return null;
    }

    public override void SetUpgradedDetails(GearScrollButtonController button)
    {
        // Reads the weapon afresh from the profile by the button's instance id and shows its
        // current level.
        RangedWeapon selectedGear = UserProfileManager.Instance.UserProfile.RangedWeaponForId(button.gearInstanceId);
        button.ShowGearLevel(selectedGear.Level);
    }

    public override void SetButtonDetails(GearScrollButtonController button, int index)
    {
        // index must lie in 0 to ScrollListCount - 1; the button keeps the instance id so the
        // detail, upgrade, sell and level lookups can find the weapon again.
        RangedWeapon currentGear = rangedList[index];
        WeaponRanged currentGearData = DataModelManager.Instance.DataModel.WeaponsRanged[currentGear.DefinitionId];

        button.gearInstanceId = currentGear.InstanceId;

        button.rarity.SetRarity(currentGearData.Rarity);
        button.ShowGearImage(currentGearData.ThumbnailAsset, DataModelManager.Instance.DataModel.GetRangedWeaponBundleId(currentGearData));
        button.ShowGearLevel(currentGear.Level);
        button.ShowGearAffinity(currentGearData.AffinityId);
    }

    public override void SetGearInServer(string gearInstanceId, string characterId, Action cb)
    {
        // Pairs the chosen weapon instance with the character instance it is to be equipped on.
        SetEquipmentRequest request = new SetEquipmentRequest() {
            CharacterInstanceId = characterId,
            ItemInstanceId = gearInstanceId
        };

        InventoryHelpers.SetRangedWeapon(
            request,
            () => { cb(); }
        );
    }

    public override void UpdateSceneUIWithDefaultData(GearDetailStatsContainer gearStats, ButtonController equipButton, CharacterTurntableController turntable, GameObject characterSpecificHolder)
    {
        // Uses the character's definition id, not its instance id, to pick the default ranged
        // weapon.
        int characterId = UserProfileManager.Instance.UserProfile.CurrentCharacter.DefinitionId;
        RangedWeapon currSelectedGear = PlayerInventory.GetRangedWeaponForId(SharedConstants.DefaultGearId, characterId);
        WeaponRanged dataOnSelected = DataModelManager.Instance.DataModel.WeaponsRanged[currSelectedGear.DefinitionId];

        UpdateCommonUIStats(currSelectedGear, dataOnSelected, gearStats, turntable);
        
        // The default weapon view hides the character notice and disables the equip button.
        characterSpecificHolder.SetActive(false);
        equipButton.Enable(false);
    }

    public override void UpdateSceneUIWithData(GearScrollButtonController button, GearDetailStatsContainer gearStats, ButtonController equipButton, UILabel equipButtonText, CharacterTurntableController turntable, GameObject characterSpecificHolder, UILabel characterSpecificText)
    {
        RangedWeapon currSelectedGear = UserProfileManager.Instance.UserProfile.Inventory.RangedWeaponMap[button.gearInstanceId];
        WeaponRanged dataOnSelected = DataModelManager.Instance.DataModel.WeaponsRanged[currSelectedGear.DefinitionId];

        UpdateCommonUIStats(currSelectedGear, dataOnSelected, gearStats, turntable);
        
        // Hide the notice first so a message left from a previously selected weapon disappears;
        // only the two blocked cases below show it again.
        characterSpecificHolder.SetActive(false);

        // The weapon already equipped locally gets the unequip state and skips the restriction
        // checks.
        if (currentlyEquippedLocalGearId == button.gearInstanceId)
        {
            MakeUnequipButtonState(equipButton, equipButtonText);
        }
        else
        {
            MakeEquipButtonState(equipButton, equipButtonText);
            Character character = DataModelManager.Instance.DataModel.Characters[UserProfileManager.Instance.UserProfile.CurrentCharacter.DefinitionId];
            // The character-group restriction is checked first; when it blocks, the strict-type
            // check is skipped, so at most one notice is shown.
            if ( PlayerInventory.IsCharacterSpecificRangedWeapon(dataOnSelected) && 
                 !DataModelManager.Instance.DataModel.CharacterGroupContainsCharacter(dataOnSelected.CharacterGroupId, UserProfileManager.Instance.UserProfile.CurrentCharacter.DefinitionId))
            {
                EnableCharacterSpecificText(characterSpecificHolder, characterSpecificText, DataModelManager.Instance.DataModel.CharacterGroupMaster[dataOnSelected.CharacterGroupId].GroupName);
                equipButton.Enable(false);
            }
            else if (!String.IsNullOrEmpty(character.StrictRangedFiltering) && character.StrictRangedFiltering != dataOnSelected.Type)
            {
                // A non-empty StrictRangedFiltering on the character allows only weapons whose
                // Type equals it; an empty or null value allows any type.
                EnableStrictFilteringText(characterSpecificHolder, characterSpecificText, character.CharacterName);
                equipButton.Enable(false);
            }
        }
    }

    private void UpdateCommonUIStats(RangedWeapon currSelcted, WeaponRanged dataSelected, GearDetailStatsContainer gearStats, CharacterTurntableController turntable)
    {
        gearStats.UpdateContainer(currSelcted, dataSelected);
        // Stores the instance's ranged damage value in the inherited currentPower.
        this.currentPower = currSelcted.DpRanged;

        turntable.RangedWeaponRefreshOnGearDetail(currSelcted.DefinitionId);
    }

    public override int UpgradeCost(GearScrollButtonController button)
    {
        RangedWeapon selectedGear = UserProfileManager.Instance.UserProfile.Inventory.RangedWeaponMap[button.gearInstanceId];
        WeaponRanged selectedGearData = DataModelManager.Instance.DataModel.WeaponsRanged[selectedGear.DefinitionId];

        return PlayerInventory.GetCostForRangedUpgrade(selectedGear, selectedGearData, DataModelManager.Instance.DataModel);
    }

    public override void OnUpgradeSuccessful(CharacterTurntableController turntable, string instanceId)
    {
        RangedWeapon selectedGear = UserProfileManager.Instance.UserProfile.Inventory.RangedWeaponMap[instanceId];
        WeaponRanged selectedGearData = DataModelManager.Instance.DataModel.WeaponsRanged[selectedGear.DefinitionId];
        // Passes the definition's rarity and the ranged item type to the turntable's upgrade
        // animation.
        turntable.PlayGearUpgradeAnimation(selectedGearData.Rarity, ItemType.RangedWeapon);
    }

    public override float SellCost(GearScrollButtonController button)
    {
        return UserProfileManager.Instance.UserProfile.Inventory.RangedWeaponMap[button.gearInstanceId].SellPrice;
    }

    public override void SetTurntableAnimationFlags(CharacterTurntableController turntable)
    {
        turntable.playRightHandAnim = true;
    }

    /// <summary>
    /// Array.Sort over indices startIndex to startIndex + length - 1 through a non-generic
    /// IComparer; the sort is not stable, so equal keys may change relative order.
    /// </summary>
    private void Sort( int startIndex, int length, IComparer parameter )
    {
        Array.Sort(this.rangedList, startIndex, length, parameter);
    }

    private int IndexOfRarity(int rarity, Dictionary<int, WeaponRanged> gearData)
    {
        // Returns the first index whose definition rarity matches, or -1; it marks a block start
        // only after the rarity sort.
        for(int i = 0; i < rangedList.Length; ++i)
        {
            if(gearData[rangedList[i].DefinitionId].Rarity == rarity)
            {
                return i;
            }
        }

        return -1;
    }

    private int LastIndexOfRarity(int rarity, Dictionary<int, WeaponRanged> gearData)
    {
        // Scans from the back for the last matching index, or -1 when none matches.
        for (int i = rangedList.Length-1; i >= 0; --i)
        {
            if (gearData[rangedList[i].DefinitionId].Rarity == rarity)
            {
                return i;
            }
        }
        
        return -1;
    }

    #region sort comparison classes
    /// <summary>
    /// Each comparer compares y against x, reversing the usual order so the largest value sorts
    /// first.
    /// </summary>
    private class RangedSortByPower : IComparer
    {
        private Dictionary<int, WeaponRanged> gearData;
        public RangedSortByPower(Dictionary<int, WeaponRanged> rangedDictionary)
        {
            this.gearData = rangedDictionary;
        }

        int IComparer.Compare(object x, object y)
        {
            float xRateOfFire = gearData[((RangedWeapon)x).DefinitionId].RateOfFire;
            float yRateOfFore = gearData[((RangedWeapon)y).DefinitionId].RateOfFire;
            float xDamagePerSec = xRateOfFire * ((RangedWeapon)x).DpRanged;
            float yDamagePerSec = yRateOfFore * ((RangedWeapon)y).DpRanged;
            
            // Example: x with RateOfFire 2 and DpRanged 10 gives 20, y with 1.5 and 20 gives 30;
            // 30.CompareTo(20) is positive, so x is placed after y.
            return yDamagePerSec.CompareTo(xDamagePerSec);
        }
    }

    private class RangedSortByRarity : IComparer
    {
        private Dictionary<int, WeaponRanged> gearData;
        public RangedSortByRarity(Dictionary<int, WeaponRanged> rangedDictionary)
        {
            this.gearData = rangedDictionary;
        }

        int IComparer.Compare(object x, object y)
        {
            // Higher rarity first.
            return gearData[((RangedWeapon)y).DefinitionId].Rarity.CompareTo(gearData[((RangedWeapon)x).DefinitionId].Rarity);
        }
    }

    private class RangedSortByLevel : IComparer
    {
        public RangedSortByLevel()
        {
        }

        int IComparer.Compare(object x, object y)
        {
            // Higher level first; used only for sorting within a rarity block.
            return ((RangedWeapon)y).Level.CompareTo(((RangedWeapon)x).Level);
        }
    }
    #endregion
}
