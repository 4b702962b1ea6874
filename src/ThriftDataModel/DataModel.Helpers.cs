/*
 * Adds lookup and query methods to the DataModel partial class; they read the tables that
 * DataModel.Read fills and never assign to them. Id lookups go through Find. The typed wrappers
 * turn its null into a neutral value such as 0, false, 1f, Vector3.zero or an empty array. Several
 * methods follow a chain: mission to point table, event to tiers or rewards, tier to rewards, and
 * gear to mod ids to GearMods. Each such chain stops at the first missing link.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ThriftDataModel
{
	/// <summary>
	/// Hand-written look-ups over the downloaded data model. Look-ups by id give null (or 0/false)
	/// when the id or its table is absent.
	/// </summary>
	public partial class DataModel
	{
		/// <summary>MD5 of the downloaded bytes, set by the loader; not part of the Thrift data.</summary>
		public string Md5Hash { get; set; }

		/// <summary>
		/// The class constraint lets null mean "not found". The key null check only matters for
		/// string keys, as in EnemyTuningForId, because int keys box to non-null values.
		/// </summary>
		static V Find<K, V>(Dictionary<K, V> map, K key) where V : class {
			V value;
			return map != null && key != null && map.TryGetValue(key, out value) ? value : null;
		}

		/// <summary>
		/// Each count goes through Count, so a table absent from the download logs as 0 instead of
		/// throwing.
		/// </summary>
		public void LogDataModel() {
			UnityEngine.Debug.Log(string.Format("DataModel version {0} (md5 {1}): {2} characters, {3} items, {4} missions, {5} maps, {6} store items, {7} gacha offers, {8} events",
				Version, Md5Hash, Count(Characters), Count(Items), Count(Missions), Count(Maps), Count(Store), Count(GachaOffers), Count(EventMaster)));
		}

		static int Count<K, V>(Dictionary<K, V> map) {
			return map == null ? 0 : map.Count;
		}

		/// <summary>
		/// Scans every item and returns the first exact, case-sensitive name match in the
		/// dictionary's enumeration order. Which of two same-named items comes back depends on that
		/// order.
		/// </summary>
		public Item ItemForName(string name) {
			return Items == null ? null : Items.Values.FirstOrDefault(i => i.Name == name);
		}

		public Armor ArmorDefinitionForId(int id) { return Find(Armor, id); }
		public Character CharacterDefinitionForId(int id) { return Find(Characters, id); }
		public WeaponMelee MeleeWeaponDefinitionForId(int id) { return Find(WeaponsMelee, id); }
		public WeaponRanged RangedWeaponDefinitionForId(int id) { return Find(WeaponsRanged, id); }
		public Enemy EnemyDefinitionForId(int id) { return Find(Enemies, id); }
		public Mission MissionDefinitionForId(int id) { return Find(Missions, id); }
		public Objective ObjectiveDefinitionForId(int id) { return Find(Objectives, id); }

		public Dictionary<string, string> EnemyTuningForId(string id) { return Find(EnemyTuning, id); }

		// Per-character tuning kept on the character definition.
		public bool AltMeleeAttackEnabledForCharacterId(int id) { var c = CharacterDefinitionForId(id); return c != null && c.AltMeleeAttackEnabled; }
		public double AltMeleeDamageForCharacterId(int id) { var c = CharacterDefinitionForId(id); return c == null ? 0 : c.AltMeleeDamage; }
		public bool AltRangedAttackEnabledForCharacterId(int id) { var c = CharacterDefinitionForId(id); return c != null && c.AltRangedAttackEnabled; }
		public float AltRangedDamageForCharacterId(int id) { var c = CharacterDefinitionForId(id); return c == null ? 0f : (float)c.AltRangedDamage; }
		public double DashDurationForCharacterId(int id) { var c = CharacterDefinitionForId(id); return c == null ? 0 : c.DashDuration; }
		public double GetAltToMeleeFactorForCharacterId(int id) { var c = CharacterDefinitionForId(id); return c == null ? 0 : c.AltToMeleeFactor; }
		public int ObstacleBehaviorForCharacterId(int id) { var c = CharacterDefinitionForId(id); return c == null ? 0 : c.ObstacleBehavior; }

		/// <summary>Step <paramref name="attack"/> of the character's chain attack, or null.</summary>
		ChainAttack ChainAttackFor(int attack, int definitionId) {
			// List.Find returns the first step whose AttackNumber matches, so steps need not be
			// sorted; a repeated AttackNumber hides the later row.
			var steps = Find(ChainAttacks, definitionId);
			return steps == null ? null : steps.Find(s => s.AttackNumber == attack);
		}

		public string AnimationTriggerForAttack(int attack, int definitionId) { var a = ChainAttackFor(attack, definitionId); return a == null ? null : a.AnimationTrigger; }
		/// <summary>
		/// A missing step gives 1f, so a caller that multiplies damage by it leaves the damage
		/// unchanged.
		/// </summary>
		public float DamageMultiplierForAttack(int attack, int definitionId) { var a = ChainAttackFor(attack, definitionId); return a == null ? 1f : (float)a.DamageMultiplier; }
		public float TimeLimitForAttack(int attack, int definitionId) { var a = ChainAttackFor(attack, definitionId); return a == null ? 0f : (float)a.TimeLimit; }
		public bool TimeScaleEnabledForAttack(int attack, int definitionId) { var a = ChainAttackFor(attack, definitionId); return a != null && a.TimeScaleEnabled; }

		public UnityEngine.Vector3 TargetVectorForAttack(int attack, int definitionId) {
			var a = ChainAttackFor(attack, definitionId);
			return a == null ? UnityEngine.Vector3.zero : new UnityEngine.Vector3((float)a.TargetX, (float)a.TargetY, (float)a.TargetZ);
		}

		// Spark values are the same in every mission.
		public int BlueValueForMission(Mission m) { return Config == null ? 0 : Config.BlueSpark; }
		public int GreenValueForMission(Mission m) { return Config == null ? 0 : Config.GreenSpark; }
		public int RedValueForMission(Mission m) { return Config == null ? 0 : Config.RedSpark; }

		/// <summary>
		/// Needs both the group and its CharacterIds to be present; otherwise the answer is false
		/// rather than an exception.
		/// </summary>
		public bool CharacterGroupContainsCharacter(int groupId, int characterId) {
			var group = Find(CharacterGroupMaster, groupId);
			return group != null && group.CharacterIds != null && group.CharacterIds.Contains(characterId);
		}

		/// <summary>The first of the gear's mods that raises the points of this event, or null.</summary>
		public GearMod EventGearModForEvent(int[] mods, EventMaster ev) {
			if (ev == null || mods == null) {
				return null;
			}
			// Mods are checked in array order and the first one of type "eventPoints" for this
			// EventId wins; ids with no GearMods entry are passed over.
			foreach (int id in mods) {
				var mod = Find(GearMods, id);
				if (mod != null && mod.Type == "eventPoints" && mod.EventId == ev.EventId) {
					return mod;
				}
			}
			return null;
		}

		/// <summary>Sum of the gear's mods of type <paramref name="modName"/>; gear is a WeaponMelee, WeaponRanged or Armor.</summary>
		public float ValueForMod(object gear, string modName) {
			int[] ids;
			if (gear is WeaponMelee) {
				var g = (WeaponMelee)gear;
				ids = new int[] { g.GearMod1, g.GearMod2, g.GearMod3, g.GearMod4, g.GearMod5, g.GearMod6 };
			} else if (gear is WeaponRanged) {
				var g = (WeaponRanged)gear;
				ids = new int[] { g.GearMod1, g.GearMod2, g.GearMod3, g.GearMod4, g.GearMod5, g.GearMod6 };
			} else if (gear is Armor) {
				var g = (Armor)gear;
				ids = new int[] { g.GearMod1, g.GearMod2, g.GearMod3, g.GearMod4, g.GearMod5, g.GearMod6 };
			} else {
				// Any object other than the three gear types, including null, gives 0.
				return 0f;
			}
			float total = 0f;
			// Amounts of matching mods add up, e.g. slots holding 0.1 and 0.15 of the named type
			// give 0.25. An id used in two slots counts twice, and an id missing from GearMods
			// adds nothing.
			foreach (int id in ids) {
				var mod = Find(GearMods, id);
				if (mod != null && mod.Type == modName) {
					total += (float)mod.Amount;
				}
			}
			return total;
		}

		/// <summary>Text of a mod amount: "percentage" shows a fraction as percent, "multiplier" as xN.</summary>
		public string GetGearModAmountForType(string unit, double amount) {
			// Lower-casing with the invariant culture lets "Percentage" match, and a null unit
			// falls to the default branch.
			switch ((unit ?? string.Empty).ToLowerInvariant()) {
			case "percentage":
				// 0.125 becomes "+12.5%" and 0.1234 becomes "+12.3%", because the 0.# pattern
				// keeps one decimal. The invariant culture keeps a dot as the decimal separator
				// whatever the device locale.
				return "+" + (amount * 100).ToString("0.#", CultureInfo.InvariantCulture) + "%";
			case "multiplier":
				// 1.5 gives "x1.5" and 2 gives "x2"; the default branch prints up to two decimals
				// after a plus sign, e.g. 3.456 as "+3.46".
				return "x" + amount.ToString("0.##", CultureInfo.InvariantCulture);
			default:
				return "+" + amount.ToString("0.##", CultureInfo.InvariantCulture);
			}
		}

		public int GetAffinityAssetBundleId(Affinity a) { return a == null ? 0 : a.BundleId; }
		public int GetArmorBundleId(Armor a) { return a == null ? 0 : a.BundleId; }
		public int GetCharacterGroupBundleId(CharacterGroupMaster g) { return g == null ? 0 : g.BundleId; }
		public int GetCinematicBundleId(Cinematic c) { return c == null ? 0 : c.BundleId; }
		public int GetEnemyAssetBundleId(EnemyAsset a) { return a == null ? 0 : a.BundleId; }
		public int GetEventAssetBundleId(EventMaster e) { return e == null ? 0 : e.BundleId; }
		public int GetGachaBundleId(Gacha g) { return g == null ? 0 : g.BundleId; }
		public int GetItemBundleId(Item i) { return i == null ? 0 : i.BundleId; }
		public int GetMapBundleId(Map m) { return m == null ? 0 : m.BundleId; }
		public int GetMeleeWeaponBundleId(WeaponMelee w) { return w == null ? 0 : w.BundleId; }
		public int GetPortraitBundleId(Character c) { return c == null ? 0 : c.BundleId; }
		public int GetRangedWeaponBundleId(WeaponRanged w) { return w == null ? 0 : w.BundleId; }
		public int GetStoreCategoryBundleId(StoreCategory c) { return c == null ? 0 : c.BundleId; }
		public int GetStoreItemBundleId(StoreItem s) { return s == null ? 0 : s.BundleId; }
		public int GetTierAssetBundleId(LeaderboardTier t) { return t == null ? 0 : t.BundleId; }

		/// <summary>The news with the highest version, or null.</summary>
		public News GetCurrentNews() {
			// OrderByDescending is stable, so among news items with equal Version the one earliest
			// in the list is returned.
			return News == null ? null : News.OrderByDescending(n => n.Version).FirstOrDefault();
		}

		/// <summary>The event whose start and end dates hold the server time now, or null.</summary>
		public EventMaster CurrentlyRunningEvent {
			get {
				if (EventMaster == null) {
					return null;
				}
				// Sorting by EventId first means the lowest id wins when several events cover the
				// current time.
				return EventMaster.Values.OrderBy(e => e.EventId).FirstOrDefault(e => TimeUtility.IsCurrentTimeWithinRange(e.StartDate, e.EndDate));
			}
		}

		/// <summary>The event that starts first (undated ones last), or null.</summary>
		public EventMaster GetEarliestEvent() {
			if (EventMaster == null) {
				return null;
			}
			return EventMaster.Values.OrderBy(e => ParseDate(e.StartDate)).ThenBy(e => e.EventId).FirstOrDefault();
		}

		static DateTime ParseDate(string date) {
			DateTime result;
			// A date that is missing or will not parse becomes DateTime.MaxValue, which is what
			// puts undated events after all dated ones in GetEarliestEvent.
			return DateTime.TryParse(TimeUtility.ConvertToValidFormat(date), out result) ? result : DateTime.MaxValue;
		}

		/// <summary>Level reached with this much XP: one more than the last XP row at or below it.</summary>
		public int GetLevelForXp(int xp) {
			int level = 1;
			if (CharacterXP != null) {
				// The loop never stops early, so the last matching index wins. With thresholds 0,
				// 100 and 250 and an xp of 120, rows 0 and 1 match and the level is 2. An xp below
				// every threshold, or an empty table, leaves the level at 1.
				for (int i = 0; i < CharacterXP.Count; i++) {
					if (CharacterXP[i].CumulativeXP <= xp) {
						level = i + 1;
					}
				}
			}
			return level;
		}

		public List<LeaderboardReward> GetRewardsForTier(LeaderboardTier t) {
			// When the tier has rewards, the stored list itself comes back, so changes to it
			// change the model; otherwise a new empty list is returned.
			var rewards = t == null ? null : Find(LeaderboardRewards, t.TierId);
			return rewards ?? new List<LeaderboardReward>();
		}

		/// <summary>Stars a map can give: one per objective of its missions that count toward the map reward.</summary>
		public int GetTotalStarsForMap(int mapId) {
			int stars = 0;
			if (Missions != null) {
				foreach (var m in Missions.Values) {
					if (m.MapId == mapId && !m.IsTutorial && m.IsContributingToMapReward) {
						// Each objective id above 0 is one star, so objectives 12, 0 and 7 give 2.
						// Tutorial missions and missions not contributing to the map reward are
						// left out.
						stars += (m.ObjectiveId1 > 0 ? 1 : 0) + (m.ObjectiveId2 > 0 ? 1 : 0) + (m.ObjectiveId3 > 0 ? 1 : 0);
					}
				}
			}
			return stars;
		}

		public bool IsBossMission(Mission m) { return m != null && m.IsBoss; }

		public bool IsMapRewardPresentForMap(int mapId) {
			var map = Find(Maps, mapId);
			// The reward counts only if RewardCount is positive and RewardId resolves in Items.
			return map != null && map.RewardCount > 0 && Find(Items, map.RewardId) != null;
		}

		public bool IsMapSpecial(int mapId) {
			var map = Find(Maps, mapId);
			return map != null && map.IsSpecial;
		}

		/// <summary>The event's tiers ordered by rank.</summary>
		public LeaderboardTier[] LeaderboardTiersList(int eventId) {
			var tiers = Find(LeaderboardTiers, eventId);
			// Returns a new sorted array and leaves the stored list's order as it was.
			return tiers == null ? new LeaderboardTier[0] : tiers.OrderBy(t => t.MinRank).ToArray();
		}

		/// <summary>Rewards newly reached when the points went from total - earned up to total.</summary>
		public EventPointRewards[] RewardsForEventPointsEarned(int eventId, int total, int earned) {
			var rewards = Find(EventPointRewards, eventId);
			if (rewards == null) {
				return new EventPointRewards[0];
			}
			// The window is (total - earned, total]. With total 150 and earned 60, rewards at 100
			// and 150 are returned, but one at 90, already reached before, is not. An earned of 0
			// returns nothing.
			return rewards.Where(r => r.MinPoints > total - earned && r.MinPoints <= total).OrderBy(r => r.MinPoints).ToArray();
		}

		/// <summary>The score tiers of the mission's point table, by score.</summary>
		public ScoreToPoints[] ScoreToPointList(int missionId) {
			var mission = MissionDefinitionForId(missionId);
			var points = mission == null ? null : Find(ScoreToPoints, mission.PointId);
			return points == null ? new ScoreToPoints[0] : points.OrderBy(p => p.MinScore).ToArray();
		}

		public LeaderboardTier TierForRank(int rank, int eventId) {
			var tiers = Find(LeaderboardTiers, eventId);
			// Both rank bounds are inclusive, and the first tier in stored order that holds the
			// rank is chosen; a rank outside every tier gives null.
			return tiers == null ? null : tiers.Find(t => rank >= t.MinRank && rank <= t.MaxRank);
		}

		/// <summary>False, with the reason, when the mission points at a map, mission or objective that is not there.</summary>
		public bool IsMissionDataValid(Mission m, out string reason) {
			// Checks run in order, and only the first problem found is reported.
			reason = string.Empty;
			if (m == null) {
				reason = "Mission is missing";
			} else if (Find(Maps, m.MapId) == null) {
				reason = "Mission " + m.MissionId + " has unknown map " + m.MapId;
			} else if (m.UnlockedBy >= 0 && Find(Missions, m.UnlockedBy) == null) {
				reason = "Mission " + m.MissionId + " is unlocked by unknown mission " + m.UnlockedBy;
			} else {
				foreach (int id in new int[] { m.ObjectiveId1, m.ObjectiveId2, m.ObjectiveId3 }) {
					// Objective ids of 0 or below mark an empty slot and are not checked.
					if (id > 0 && Find(Objectives, id) == null) {
						reason = "Mission " + m.MissionId + " has unknown objective " + id;
						break;
					}
				}
			}
			// Validity is read from the reason being empty, so every failing branch must set a
			// non-empty text.
			return reason.Length == 0;
		}
	}
}
