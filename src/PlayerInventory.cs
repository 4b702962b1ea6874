/*
 * Static helpers that combine the player's profile from UserProfileManager with the game
 * definitions from DataModelManager. They answer questions for gameplay and UI: which areas and
 * maps are open, a character's derived stats, XP progress, upgrade costs, lock state and inventory
 * limits. Some methods reach the singletons directly, and others take the DataModel as a
 * parameter. Stat methods take a GearSet and pass bonuses through GetTotalValueForMod, which adds
 * the named mod of each of the three equipped definitions to a base value. The class keeps no
 * state of its own, so every result is recomputed from the singletons on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ThriftDataModel;
using ThriftProtocol;
using UnityEngine;
using Mission = ThriftDataModel.Mission;
using UserProfile = ThriftProtocol.UserProfile;
using Character = ThriftProtocol.Character;
using Armor = ThriftProtocol.Armor;

public class PlayerInventory
{
	/// <summary>
	/// Bundles the three pieces a character has equipped so stat methods can take them as one
	/// value. GetTotalValueForMod reads the DefinitionId of each piece, so all three must be set
	/// before a GearSet reaches GetMaxHP, the crit methods or GetLuckySparkChance.
	/// </summary>
	public struct GearSet
	{
		public MeleeWeapon meleeWeapon;
		public RangedWeapon rangedWeapon;
		public Armor armor;

		public GearSet(MeleeWeapon meleeWeapon, RangedWeapon rangedWeapon, Armor armor)
		{
			this.meleeWeapon = meleeWeapon;
			this.rangedWeapon = rangedWeapon;
			this.armor = armor;
		}
	}

	/// <summary>
	/// True once the configured StartSpecialMissionId has a progress entry with more than zero
	/// stars. If the mission has no entry, or its entry has zero stars, the area stays locked.
	/// </summary>
	public static bool IsSpecialAreaUnlocked
	{
		get
		{
			if (Singleton<UserProfileManager>.Instance.UserProfile.MissionProgress.ContainsKey(Singleton<DataModelManager>.Instance.DataModel.Config.StartSpecialMissionId))
			{
				return Singleton<UserProfileManager>.Instance.UserProfile.MissionProgress[
				           Singleton<DataModelManager>.Instance.DataModel.Config.StartSpecialMissionId].Stars > 0;
			}
			return false;
		}
	} 

	/// <summary>
	/// Same rule as IsSpecialAreaUnlocked, keyed on StartEventMissionId instead.
	/// </summary>
	public static bool IsEventAreaUnlocked
	{
		get
		{
			if (Singleton<UserProfileManager>.Instance.UserProfile.MissionProgress.ContainsKey(Singleton<DataModelManager>.Instance.DataModel.Config.StartEventMissionId))
			{
				return Singleton<UserProfileManager>.Instance.UserProfile.MissionProgress[Singleton<DataModelManager>.Instance.DataModel.Config.StartEventMissionId].Stars > 0;
			}
			return false;
		}
	}

	/// <summary>
	/// Needs both the unlocked event area and a non-null CurrentlyRunningEvent, so an unlocked area
	/// with no running event still reads as inaccessible.
	/// </summary>
	public static bool IsCurrentEventAccessible
	{
		get
		{
			return IsEventAreaUnlocked && Singleton<DataModelManager>.Instance.DataModel.CurrentlyRunningEvent != null;
		}
	}

	/// <summary>
	/// Collects the special maps that have at least one reachable mission inside its start and end
	/// dates. A mission is reachable if the player has any progress entry for it, if its UnlockedBy
	/// is negative, or if its UnlockedBy mission has at least one star. For example, a mission
	/// unlocked by mission 12 counts only once mission 12 has one star or more.
	/// </summary>
	public static List<int> ProgressedSpecialMapIds()
	{
		UserProfile userProfile = Singleton<UserProfileManager>.Instance.UserProfile;
		var mapRef = Singleton<DataModelManager>.Instance.DataModel.Maps;
		var progressedMaps = new List<int>();

		foreach (Mission mission in Singleton<DataModelManager>.Instance.DataModel.Missions.Values)
		{
			// Skips missions outside their date window, maps already collected (so each map id
			// appears once) and maps that are not special.
			if (!TimeUtility.IsCurrentTimeWithinRange(mission.StartDate, mission.EndDate) || progressedMaps.Contains(mission.MapId) || !Singleton<DataModelManager>.Instance.DataModel.IsMapSpecial(mission.MapId))
			{
				continue;
			}

			// A progress entry for the mission itself counts even with zero stars; the
			// prerequisite branch below demands at least one star.
			if (userProfile.MissionProgress.ContainsKey(mission.MissionId) || mission.UnlockedBy < 0)
			{
				progressedMaps.Add(mission.MapId);
			}
			else if (userProfile.MissionProgress.ContainsKey(mission.UnlockedBy) && userProfile.MissionProgress[mission.UnlockedBy].Stars > 0)
			{
				progressedMaps.Add(mission.MapId);
			}
		}

		// Sorting is not required here but must be done since progressedMissions ordering is non-deterministic.
		progressedMaps.Sort(delegate(int a, int b)
		                    {
		                    	return mapRef[b].Order.CompareTo(mapRef[a].Order);
		                    });

		return progressedMaps;
	}

	/// <summary>
	/// Mirrors ProgressedSpecialMapIds with the opposite filter: it keeps only non-special maps and
	/// orders them by map id ascending, not by map Order.
	/// </summary>
	public static List<int> ProgressedNormalMapIds()
	{
		UserProfile userProfile = Singleton<UserProfileManager>.Instance.UserProfile;
		var progressedMaps = new List<int>();

		foreach (Mission mission in Singleton<DataModelManager>.Instance.DataModel.Missions.Values)
		{
			if (!TimeUtility.IsCurrentTimeWithinRange(mission.StartDate, mission.EndDate) || progressedMaps.Contains(mission.MapId) || Singleton<DataModelManager>.Instance.DataModel.IsMapSpecial(mission.MapId))
			{
				continue;
			}

			if (userProfile.MissionProgress.ContainsKey(mission.MissionId) || mission.UnlockedBy < 0)
			{
				progressedMaps.Add(mission.MapId);
			}
			else if (userProfile.MissionProgress.ContainsKey(mission.UnlockedBy) && userProfile.MissionProgress[mission.UnlockedBy].Stars > 0)
			{
				progressedMaps.Add(mission.MapId);
			}
		}

		if (progressedMaps.Count != 0)
		{
			// Sorting is not required here but must be done since progressedMissions ordering is non-deterministic.
			progressedMaps.Sort();
		}

		return progressedMaps;
	}

	/// <summary>
	/// Returns the first tier for the event whose MinRank to MaxRank range contains rank, with both
	/// ends inclusive. For example, with tiers 1–10 and 11–50, rank 10 gets the first tier and rank
	/// 11 the second. Returns null when no tiers are loaded or no range matches.
	/// </summary>
	public static LeaderboardTier TierForRank(int rank, int eventId)
	{
		if(Singleton<DataModelManager>.Instance.DataModel.LeaderboardTiers == null)
		{
			return null;
		}
		
		List<LeaderboardTier> tiersForEvent = Singleton<DataModelManager>.Instance.DataModel.LeaderboardTiers[eventId];
		
		foreach(LeaderboardTier tier in tiersForEvent)
		{
			if(rank >= tier.MinRank && rank <= tier.MaxRank)
			{
				return tier;
			}
		}
		
		return null;
	}
	
	public static bool IsCampaignMissionsComplete
	{
		get
		{
			//  determined by whether or not the last mission has been beaten.
			if (Singleton<UserProfileManager>.Instance.UserProfile.MissionProgress.ContainsKey(Singleton<DataModelManager>.Instance.DataModel.Config.LastMissionId))
			{
				// Beaten here means a progress entry for Config.LastMissionId with more than zero
				// stars; a zero-star entry still returns false.
				return Singleton<UserProfileManager>.Instance.UserProfile.MissionProgress[
				           Singleton<DataModelManager>.Instance.DataModel.Config.LastMissionId].Stars > 0;
			}
			return false;
		}
	}
	
	/// <summary>
	/// Flat hp is the character's base Hp plus every 'hpUnit' gear mod plus the armor instance's
	/// own Hp. That total is scaled by 100 plus every 'hpPercentage' mod, read as a percent.
	/// Example: base 100, hpUnit mods 20 and armor Hp 30 give 150; hpPercentage mods of 10 make
	/// 110%, so the result is 165. The product is truncated to a whole number before it returns as
	/// a float.
	/// </summary>
	public static float GetMaxHP(Character character, PlayerInventory.GearSet gear)
	{
		float val = GetTotalValueForMod(character.Hp, gear, "hpUnit") + gear.armor.Hp;
		float pct = GetTotalValueForMod(100f, gear, "hpPercentage");
		
		return (int)(val * (pct / 100f));
	}

    /// <summary>
    /// Adds the character's base melee damage to the weapon instance's DpMelee; gear mods play no
    /// part here.
    /// </summary>
    public static float GetMeleeDamageAmount(Character character, MeleeWeapon meleeWeapon)
    {
        return character.DpMelee + meleeWeapon.DpMelee;
    }

	public static bool IsCharacterSpecificMeleeWeapon(WeaponMelee gear)
    {
        return gear.CharacterGroupId != SharedConstants.NoCharacterSpecificRequirement;
    }

    public static bool IsCharacterSpecificRangedWeapon(WeaponRanged gear)
    {
        return gear.CharacterGroupId != SharedConstants.NoCharacterSpecificRequirement;
    }
	
    public static bool IsCharacterSpecificArmor(ThriftDataModel.Armor gear)
    {
        return gear.CharacterGroupId != SharedConstants.NoCharacterSpecificRequirement;
    }
	
    public static bool IsCharacterSpecificMission(Mission mission)
    {
        return mission.CharacterGroupId != SharedConstants.NoCharacterSpecificRequirement;
    }

	/// <summary>
	/// Starts from the definition's MeleeCrit, not the instance's, and adds every
	/// 'meleeCritPercentage' gear mod. The sum is capped at Config.MaxMeleeCrit, with no lower
	/// bound.
	/// </summary>
	public static float GetMeleeCritChance(Character character, PlayerInventory.GearSet gear)
	{
        ThriftDataModel.Character dataModelCharacter = Singleton<DataModelManager>.Instance.DataModel.CharacterDefinitionForId(character.DefinitionId);
        float meleeCrit = GetTotalValueForMod((float)dataModelCharacter.MeleeCrit, gear, "meleeCritPercentage");
		return Mathf.Min (meleeCrit, (float)Singleton<DataModelManager>.Instance.DataModel.Config.MaxMeleeCrit);
	}

    public static float GetRangedDamageAmount(Character character, RangedWeapon rangedWeapon)
    {
        return character.DpRanged + rangedWeapon.DpRanged;
    }
	
	/// <summary>
	/// Ranged counterpart of GetMeleeCritChance, using RangedCrit, 'rangedCritPercentage' and
	/// Config.MaxRangedCrit.
	/// </summary>
	public static float GetRangedCritChance(Character character, PlayerInventory.GearSet gear)
	{
        ThriftDataModel.Character dataModelCharacter = Singleton<DataModelManager>.Instance.DataModel.CharacterDefinitionForId(character.DefinitionId);
		float rangedCrit = GetTotalValueForMod((float)dataModelCharacter.RangedCrit, gear, "rangedCritPercentage");
		return Mathf.Min (rangedCrit, (float)Singleton<DataModelManager>.Instance.DataModel.Config.MaxRangedCrit);
	}

	/// <summary>
	/// Returns the reciprocal of the definition's RateOfFire, so a RateOfFire of 4 yields 0.25.
	/// </summary>
	public static float GetRateOfFire(RangedWeapon rangedWeapon, DataModel dataModel)
	{
        return 1f / dataModel.WeaponsRanged[rangedWeapon.DefinitionId].RateOfFire; 
	}

    /// <summary>
    /// This and the speed getters below read the character definition by DefinitionId, so they
    /// return the same value for every instance of that character, whatever its level or gear.
    /// </summary>
    public static float GetPickupRadius(Character character, DataModel dataModel)
    {
        return dataModel.Characters[character.DefinitionId].PickupRadius;
    }

	public static float GetMoveSpeed(Character character, DataModel dataModel)
	{
		return dataModel.Characters[character.DefinitionId].ForwardSpeed;
	}
    
	public static float GetCarSpeed(Character character, DataModel dataModel)
	{
		return (float)dataModel.Characters[character.DefinitionId].CarSpeed;
	}

	public static float GetCarAcceleration(Character character, DataModel dataModel)
	{
		return (float)dataModel.Characters[character.DefinitionId].CarAcceleration;
	}

	public static float GetHorizontalSpeed(Character character, DataModel dataModel)
	{
		var charDef = dataModel.Characters[character.DefinitionId];
		return charDef.LateralSpeed;
	}
	
	public static int GetLevelXp(Character character, DataModel dataModel)
	{
		return GetLevelXp(character, dataModel, 0, 0);
	}
	
	/// <summary>
	/// Gives the XP earned inside the current level: total Xp minus the cumulative XP at index
	/// Level - 1. The adjustments let callers preview another level or XP total. Example: Level 3,
	/// Xp 350 and CharacterXP[2].CumulativeXP 300 give 50. Once Level + levelAdjustment reaches the
	/// table size it returns 0, the same cutoff GetLevelXpRequired uses.
	/// </summary>
	public static int GetLevelXp(Character character, DataModel dataModel, int levelAdjustment, int xpAdjustment)
	{
		if(character.Level + levelAdjustment >= dataModel.CharacterXP.Count)
		{
			return 0;
		}
		
		return character.Xp + xpAdjustment - dataModel.CharacterXP[character.Level + levelAdjustment - 1].CumulativeXP;
	}
	
	public static int GetLevelXpRequired(Character character, DataModel dataModel)
	{
		return GetLevelXpRequired(character, dataModel, 0);
	}
	
	/// <summary>
	/// Gives the width of the current level: cumulative XP at index Level minus the value at Level
	/// - 1, so 500 and 300 give 200. Level + levelAdjustment must be at least 1 for the lower index
	/// to exist. Past the end of the table it returns 0.
	/// </summary>
	public static int GetLevelXpRequired(Character character, DataModel dataModel, int levelAdjustment)
	{
		if(character.Level + levelAdjustment >= dataModel.CharacterXP.Count)
		{
			return 0;
		}
		
		return dataModel.CharacterXP[character.Level + levelAdjustment].CumulativeXP - dataModel.CharacterXP[character.Level + levelAdjustment - 1].CumulativeXP;
	}
	
	public static float GetNormalizedCurrentLevelXp(Character character, DataModel dataModel)
	{
		return GetNormalizedCurrentLevelXp(character, dataModel, 0, 0);
	}
	
	/// <summary>
	/// Returns the fraction of the current level completed, clamped to 0..1, so 50 of 200 gives
	/// 0.25. A required span of 0, which the helpers return past the table's end, reads as 1,
	/// meaning complete.
	/// </summary>
	public static float GetNormalizedCurrentLevelXp(Character character, DataModel dataModel, int levelAdjustment, int xpAdjustment)
	{
		float currentLevelXp = (float)GetLevelXp(character, dataModel, levelAdjustment, xpAdjustment);
		float xpRequired = (float)GetLevelXpRequired(character, dataModel, levelAdjustment);
		
		if(xpRequired == 0)
		{
			return 1f;
		}
		
		return Mathf.Clamp01(currentLevelXp / xpRequired);
	}
	
	/// <summary>
	/// Returns -1 as a sentinel once the instance has reached MaxLevel. Otherwise it reads the
	/// GearLevelUp row for the next level and picks the column for rarity 2 to 5. Any other rarity,
	/// including 1, falls to the rarity 1 column. Example: a rarity 3 weapon at level 4 costs
	/// GearLevelUp[5].Rarity3TotalCoinCost.
	/// </summary>
	public static int GetCostForMeleeUpgrade(MeleeWeapon gear, WeaponMelee gearData, DataModel dataModel)
	{
		if(gear.Level >= gearData.MaxLevel)
		{
			return -1;
		}
		
		switch(gearData.Rarity)
		{
		case 2:
			return dataModel.GearLevelUp[gear.Level + 1].Rarity2TotalCoinCost;
		case 3:
			return dataModel.GearLevelUp[gear.Level + 1].Rarity3TotalCoinCost;
		case 4:
			return dataModel.GearLevelUp[gear.Level + 1].Rarity4TotalCoinCost;
		case 5:
			return dataModel.GearLevelUp[gear.Level + 1].Rarity5TotalCoinCost;
		default:
			return dataModel.GearLevelUp[gear.Level + 1].Rarity1TotalCoinCost;
		}
	}
	
	/// <summary>
	/// Same rule as GetCostForMeleeUpgrade, applied to a ranged weapon instance and its definition.
	/// </summary>
	public static int GetCostForRangedUpgrade(RangedWeapon gear, WeaponRanged gearData, DataModel dataModel)
	{
		if(gear.Level >= gearData.MaxLevel)
		{
			return -1;
		}
		
		switch(gearData.Rarity)
		{
		case 2:
			return dataModel.GearLevelUp[gear.Level + 1].Rarity2TotalCoinCost;
		case 3:
			return dataModel.GearLevelUp[gear.Level + 1].Rarity3TotalCoinCost;
		case 4:
			return dataModel.GearLevelUp[gear.Level + 1].Rarity4TotalCoinCost;
		case 5:
			return dataModel.GearLevelUp[gear.Level + 1].Rarity5TotalCoinCost;
		default:
			return dataModel.GearLevelUp[gear.Level + 1].Rarity1TotalCoinCost;
		}
	}
	
	/// <summary>
	/// Same rule as GetCostForMeleeUpgrade, applied to an armor instance and its definition.
	/// </summary>
	public static int GetCostForArmorUpgrade(Armor gear, ThriftDataModel.Armor gearData, DataModel dataModel)
	{
		if(gear.Level >= gearData.MaxLevel)
		{
			return -1;
		}
		
		switch(gearData.Rarity)
		{
		case 2:
			return dataModel.GearLevelUp[gear.Level + 1].Rarity2TotalCoinCost;
		case 3:
			return dataModel.GearLevelUp[gear.Level + 1].Rarity3TotalCoinCost;
		case 4:
			return dataModel.GearLevelUp[gear.Level + 1].Rarity4TotalCoinCost;
		case 5:
			return dataModel.GearLevelUp[gear.Level + 1].Rarity5TotalCoinCost;
		default:
			return dataModel.GearLevelUp[gear.Level + 1].Rarity1TotalCoinCost;
		}
	}
	
	/// <summary>
	/// Prorates the level's EnergonShardCost by the XP still missing: cost times (XP left to the
	/// next threshold / width of the current level), rounded to the nearest int. Returns -1 once
	/// Level has reached the instance's MaxLevel. Example: thresholds 300 and 500, Xp 350 and cost
	/// 40 give a width of 200, 150 left, a ratio of 0.75 and a cost of 30.
	/// </summary>
	public static int GetCostForCharacterLevelUp(Character character, ThriftDataModel.Character characterData, DataModel dataModel)
	{
		if(character.Level >= character.MaxLevel)
		{
			return -1;
		}
		
		int levelXpRequired = dataModel.CharacterXP[character.Level].CumulativeXP;
		// Holds the span between the two thresholds, the same value GetLevelXpRequired returns.
		int previousLevelXpRequired = levelXpRequired - dataModel.CharacterXP[character.Level - 1].CumulativeXP;
		int levelXpLeft = levelXpRequired - character.Xp;
		
		float ratioXpLeft = levelXpLeft / (float)previousLevelXpRequired;
		
		return Mathf.RoundToInt(dataModel.CharacterXP[character.Level].EnergonShardCost * ratioXpLeft);
	}
	
	public static ThriftDataModel.Character GetDataModelCharacter(Character character)
	{
		return Singleton<DataModelManager>.Instance.DataModel.Characters[character.DefinitionId];
	}
	
	/// <summary>
	/// Returns the owned armor with this instance id. If the profile has none, it builds a new
	/// instance of the character's default armor with a null id, set to the definition's MaxLevel
	/// and HpMax.
	/// </summary>
	public static Armor GetArmorForId(string gearId, int characterDefId)
    {
        Armor armor = Singleton<UserProfileManager>.Instance.UserProfile.ArmorForId(gearId);
        if(armor == null)
        {
            DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
            var dataModelCharacter = dataModel.Characters[characterDefId];
            var dataModelArmor = dataModel.ArmorDefinitionForId(dataModelCharacter.DefaultArmorId);
            armor = new Armor(null, dataModelCharacter.DefaultArmorId, dataModelArmor.MaxLevel, dataModelArmor.HpMax, 0);
        }
        return armor;
    }

    /// <summary>
    /// Melee counterpart of GetArmorForId. The default weapon is built at the definition's
    /// MaxLevel, with DpMelee set to its DpMax.
    /// </summary>
    public static  MeleeWeapon GetMeleeWeaponForId(string gearId, int characterDefId)
    {
        MeleeWeapon meleeWeapon = Singleton<UserProfileManager>.Instance.UserProfile.MeleeWeaponForId(gearId);
        if(meleeWeapon == null)
        {
            DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
            var dataModelCharacter = dataModel.Characters[characterDefId];
            var dataModelMelee = dataModel.MeleeWeaponDefinitionForId(dataModelCharacter.DefaultMeleeId);
            meleeWeapon = new MeleeWeapon(null, dataModelCharacter.DefaultMeleeId, dataModelMelee.MaxLevel, 0);
            meleeWeapon.DpMelee = dataModelMelee.DpMax;
        }
        return meleeWeapon;
    }

    /// <summary>
    /// Ranged counterpart of GetArmorForId. The default weapon is built at the definition's
    /// MaxLevel, with DpRanged set to its DpMax.
    /// </summary>
    public static RangedWeapon GetRangedWeaponForId(string gearId, int characterDefId)
    {
        RangedWeapon rangedWeapon = Singleton<UserProfileManager>.Instance.UserProfile.RangedWeaponForId(gearId);
        if(rangedWeapon == null)
        {
            DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
            var dataModelCharacter = dataModel.Characters[characterDefId];
            var dataModelRanged = dataModel.RangedWeaponDefinitionForId(dataModelCharacter.DefaultRangedId);
            rangedWeapon = new RangedWeapon(null, dataModelCharacter.DefaultRangedId, dataModelRanged.MaxLevel, 0);
            rangedWeapon.DpRanged = dataModelRanged.DpMax;
        }
        return rangedWeapon;
    }

    /// <summary>
    /// Resolves the armor definition a character instance wears. If the profile reports the default
    /// equipped, it uses the character definition's DefaultArmorId. Otherwise it uses the
    /// definition of the armor instance named in EquipmentByCharacterId.
    /// </summary>
    public static int GetArmorDefIdForCharacterId(string instanceId)
    {
        var userProfile = Singleton<UserProfileManager>.Instance.UserProfile;
        if(userProfile.IsDefaultArmorEquipped(instanceId))
        {
            return Singleton<DataModelManager>.Instance.DataModel.Characters[userProfile.CharacterForId(instanceId).DefinitionId].DefaultArmorId;
        }
        return userProfile.ArmorForId(userProfile.EquipmentByCharacterId[instanceId].EquippedArmor).DefinitionId;
    }

    /// <summary>
    /// Same resolution as GetArmorDefIdForCharacterId, using the default or equipped ranged weapon.
    /// </summary>
    public static int GetRangedWeaponDefIdForCharacterId(string instanceId)
    {
        var userProfile = Singleton<UserProfileManager>.Instance.UserProfile;
        if(userProfile.IsDefaultRangedEquipped(instanceId))
        {
            return Singleton<DataModelManager>.Instance.DataModel.Characters[userProfile.CharacterForId(instanceId).DefinitionId].DefaultRangedId;
        }
        return userProfile.RangedWeaponForId(userProfile.EquipmentByCharacterId[instanceId].EquippedRangedWeapon).DefinitionId;
    }

	/// <summary>
	/// Same resolution as GetArmorDefIdForCharacterId, using the default or equipped melee weapon.
	/// </summary>
	public static int GetMeleeWeaponDefIdForCharacterId(string instanceId)
	{
        var userProfile = Singleton<UserProfileManager>.Instance.UserProfile;
        if(userProfile.IsDefaultMeleeEquipped(instanceId))
        {
            return Singleton<DataModelManager>.Instance.DataModel.Characters[userProfile.CharacterForId(instanceId).DefinitionId].DefaultMeleeId;
        }
        return userProfile.MeleeWeaponForId(userProfile.EquipmentByCharacterId[instanceId].EquippedMeleeWeapon).DefinitionId;
    }

	/// <summary>
	/// Adds every 'luck' gear mod to the base Luck from the character definition, then caps the sum
	/// at Config.MaxLuck.
	/// </summary>
	public static float GetLuckySparkChance(Character character, GearSet gear)
	{
        ThriftDataModel.Character dataModelCharacter = Singleton<DataModelManager>.Instance.DataModel.CharacterDefinitionForId(character.DefinitionId);
		float luck = GetTotalValueForMod((float)dataModelCharacter.Luck, gear, "luck");
		return Mathf.Min (luck, (float)Singleton<DataModelManager>.Instance.DataModel.Config.MaxLuck);
	}

    /// <summary>
    /// Adds the named mod from each of the three equipped definitions, read through
    /// DataModel.ValueForMod, to the given base value. Example: base 10 with melee 2, ranged 0 and
    /// armor 3 gives 15. Flat and percentage stats both use it, so characterVal means whatever the
    /// caller passes; GetMaxHP passes 100 as its percentage base.
    /// </summary>
    private static float GetTotalValueForMod(float characterVal, GearSet gear, string modName)
    {
        ThriftDataModel.WeaponMelee meleeWeaponGear = Singleton<DataModelManager>.Instance.DataModel.MeleeWeaponDefinitionForId(gear.meleeWeapon.DefinitionId);
        ThriftDataModel.WeaponRanged rangedWeaponGear = Singleton<DataModelManager>.Instance.DataModel.RangedWeaponDefinitionForId(gear.rangedWeapon.DefinitionId);
        ThriftDataModel.Armor armorGear = Singleton<DataModelManager>.Instance.DataModel.ArmorDefinitionForId(gear.armor.DefinitionId);

        float meleeMod = Singleton<DataModelManager>.Instance.DataModel.ValueForMod(meleeWeaponGear, modName);
        float rangedMod = Singleton<DataModelManager>.Instance.DataModel.ValueForMod(rangedWeaponGear, modName);
        float armorMod = Singleton<DataModelManager>.Instance.DataModel.ValueForMod(armorGear, modName);

        return characterVal + meleeMod + rangedMod + armorMod;
    }

    /// <summary>
    /// Returns the first evolution entry, in list order, whose RequiredLevel equals the character's
    /// current MaxLevel. Returns null when no entry matches.
    /// </summary>
    public static ThriftDataModel.CharacterLevelEvolution GetNextCharacterEvolution(Character character)
    {
        ThriftDataModel.CharacterLevelEvolution nextEvolution = null;
        
        int currentLevel = character.MaxLevel;
        List<ThriftDataModel.CharacterLevelEvolution> allCharacterEvolutions = Singleton<DataModelManager>.Instance.DataModel.CharacterLevelEvolution[character.DefinitionId];
        foreach(ThriftDataModel.CharacterLevelEvolution evolution in allCharacterEvolutions)
        {
            if(evolution.RequiredLevel == currentLevel)
            {
                nextEvolution = evolution;
                break;
            }
        }
        
        return nextEvolution;
    }
    
	/// <summary>
	/// A character definition is locked when no owned character has its CharacterId as
	/// DefinitionId. A null argument is reported as not locked. Each call copies the owned
	/// characters to a list and scans it in order.
	/// </summary>
	public static bool IsCharacterLocked(ThriftDataModel.Character character)
	{
        if(character == null)
        {
            return false;
        }

		Dictionary<string, Character> characterMap = Singleton<UserProfileManager>.Instance.UserProfile.Inventory.CharacterMap;
		Character inventoryCharacter = characterMap.Values.ToList().Find(x => x.DefinitionId == character.CharacterId);
      
        if(inventoryCharacter == null)
        {
            return true;
        }
        return false;
	}


	/// <summary>
	/// Hidden only when the definition is flagged HiddenWhileLocked and the player owns no
	/// character of that definition. Unflagged characters are never hidden, owned or not.
	/// </summary>
	public static bool IsCharacterHidden(int definitionId)
	{
		if(Singleton<DataModelManager>.Instance.DataModel.Characters[definitionId].HiddenWhileLocked)
		{
			Character child = Singleton<UserProfileManager>.Instance.UserProfile.Inventory.CharacterMap.Values.ToList().Find(c=>c.DefinitionId == definitionId);
         	if (child == null)
         	{
				return true;
         	}
		}
		return false;
	}

	/// <summary>
	/// Instance overload that matches on the instance's DefinitionId. A null argument is again not
	/// locked, and the character counts as locked when the inventory holds none of that definition.
	/// </summary>
	public static bool IsCharacterLocked(Character character)
	{
        if(character == null)
        {
            return false;
        }

		Dictionary<string, Character> characterMap = Singleton<UserProfileManager>.Instance.UserProfile.Inventory.CharacterMap;
		Character inventoryCharacter = characterMap.Values.ToList().Find(x => x.DefinitionId == character.DefinitionId);
      
        if(inventoryCharacter == null)
        {
            return true;
        }
        return false;
	}
	
	/// <summary>
	/// Sums stars over each mission in the player's progress whose definition lies on mapId, is not
	/// a tutorial and contributes to the map reward. Example: entries of 3, 2 and 1 stars on the
	/// map, where the 1-star mission is a tutorial, give 5. Every MissionId in progress must exist
	/// in dataModel.Missions.
	/// </summary>
	public static int StarsEarnedForMap(int mapId)
	{
		int starsEarned = 0;
		UserProfile userProfile = Singleton<UserProfileManager>.Instance.UserProfile;
		
		DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
		
		if(userProfile.MissionProgress == null || userProfile.MissionProgress.Count == 0)
		{
			return 0;
		}

		foreach(MissionState mission in userProfile.MissionProgress.Values)
		{
			Mission missionDef = dataModel.Missions[mission.MissionId];
			starsEarned += missionDef.MapId == mapId && !missionDef.IsTutorial && missionDef.IsContributingToMapReward ? mission.Stars : 0;
		}
		
		return starsEarned;
	}

    /// <summary>
    /// Fills the given button through SetDetails, or through SetDetailsWithItemFirstTimeIconDisplay
    /// for currency and boosts, and writes the display name into itemName. Item types not listed
    /// here leave both untouched.
    /// </summary>
    public static void SetItemIconAndName(ItemType itemType, int itemId, ref ItemDescriptionButtonController itemIcon, ref string itemName)
    {
        var dataModel = Singleton<DataModelManager>.Instance.DataModel;
        switch(itemType)
        {
            case ItemType.Armor:
            {
                var dataModelItem = dataModel.Armor[itemId];
                itemIcon.SetDetails(dataModelItem.ThumbnailAsset, dataModel.GetArmorBundleId(dataModelItem), dataModelItem.Name, "Tech that can be equipped on a character.");
                itemName = dataModelItem.Name.ToString();
                break;
            }    
            case ItemType.MeleeWeapon:
            {
                var dataModelItem = dataModel.WeaponsMelee[itemId];
                itemIcon.SetDetails(dataModelItem.ThumbnailAsset, dataModel.GetMeleeWeaponBundleId(dataModelItem), dataModelItem.Name, "Melee weapon that can be equipped on a character.");
                itemName = dataModelItem.Name.ToString();

                break;
            }
            case ItemType.RangedWeapon:
            {
                var dataModelItem = dataModel.WeaponsRanged[itemId];
                itemIcon.SetDetails(dataModelItem.ThumbnailAsset, dataModel.GetRangedWeaponBundleId(dataModelItem), dataModelItem.Name, "Ranged weapon that can be equipped on a character.");
                itemName = dataModelItem.Name.ToString();
                break;
            }
            
            // Currency and Boost share the Items table and its first-time icon display.
            case ItemType.Currency:
            case ItemType.Boost:
            {
                var dataModelItem = dataModel.Items[itemId];
                itemIcon.SetDetailsWithItemFirstTimeIconDisplay(dataModelItem);
                itemName = dataModelItem.DisplayName.ToString();
                break;
            }
   
            case ItemType.Character:
            {
                var dataModelItem = dataModel.Characters[itemId];
                itemIcon.SetDetails(dataModelItem.Portrait, dataModel.GetPortraitBundleId(dataModelItem), dataModelItem.CharacterName, "A playable character that can be selected on Loadout.");
                itemName = dataModelItem.CharacterName.ToString();
                break;
            }
        }
    }

	/// <summary>
	/// Armor, ranged and melee are checked in that order, and only the first full category is
	/// reported. The limit, Constants.inventoryLimit (50), appears in the message, the three checks
	/// and the popup title.
	/// </summary>
	public static bool IsInventoryFull(bool showPopup = true)
	{
		bool inventoryFull = false;
		// The message is built on every call. When nothing is full, itemName stays empty and the
		// text goes unused.
		var infoBuilder = new StringBuilder();
		string itemName = string.Empty;
		string itemCount = string.Empty;

		infoBuilder.Append("You have reached a limit of ");
		infoBuilder.Append(Constants.inventoryLimit);
		infoBuilder.Append(" ");
		// Uses >=, so a count equal to the limit already counts as full.
		if(Singleton<UserProfileManager>.Instance.UserProfile.Inventory.ArmorMap.Count >= Constants.inventoryLimit)
		{
			itemName = "Tech";
			itemCount = Singleton<UserProfileManager>.Instance.UserProfile.Inventory.ArmorMap.Count.ToString();
			inventoryFull = true;
		}
		else if(Singleton<UserProfileManager>.Instance.UserProfile.Inventory.RangedWeaponMap.Count >= Constants.inventoryLimit)
		{
			itemName = "Ranged Weapon";
			itemCount = Singleton<UserProfileManager>.Instance.UserProfile.Inventory.RangedWeaponMap.Count.ToString();
			inventoryFull = true;
		}
		else if(Singleton<UserProfileManager>.Instance.UserProfile.Inventory.MeleeWeaponMap.Count >= Constants.inventoryLimit)
		{
			itemName = "Melee Weapon";
			itemCount = Singleton<UserProfileManager>.Instance.UserProfile.Inventory.MeleeWeaponMap.Count.ToString();
			inventoryFull = true;
		}

		infoBuilder.Append(itemName);
		infoBuilder.Append(" items. Sell 1 or more ");
		infoBuilder.Append(itemName);
		infoBuilder.Append(" items before you can obtain more from the Space Bridge.");

		// showPopup only suppresses the dialog; the return value is the same either way.
		if(inventoryFull && showPopup)
		{
			StandardPopupDataModel dataModel = StandardPopupDataModel.Ok("Inventory Full\n(" + itemCount + "/" +
            Constants.inventoryLimit.ToString() +")", infoBuilder.ToString(), StandardPopupDataModel.StandarPopupType.Normal);
			PopupManager.Show(dataModel);
		}

		return inventoryFull;
	}
}
