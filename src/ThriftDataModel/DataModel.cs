/*
 * Holds the whole downloaded data set, a Version number, one Config struct and 43 keyed tables or
 * lists of other structs, and converts it to and from a Thrift protocol. Every property setter
 * raises a matching flag in __isset. Read walks the incoming field headers, builds each table
 * afresh through those setters and skips anything it does not expect. Write sends, in field-id
 * order, Version when flagged and each other field only when it is both flagged and non-null. The
 * lookup helpers in DataModel.Helpers.cs read these tables once Read has filled them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public partial class DataModel : TAbstractBase, TBase
  {
    /// <summary>
    /// Read as a 64-bit integer from field 1 and printed by LogDataModel. It is 0 both before any
    /// read and when field 1 never arrived; __isset.version tells the two apart.
    /// </summary>
    private long _version;
    public long Version
    {
      get
      {
        return _version;
      }
      // Each setter in this class raises its flag before storing, even for 0 or null. Write uses
      // the flag to decide whether a field goes out, and for reference types it also needs a
      // non-null value.
      set
      {
        __isset.version = true;
        this._version = value;
      }
    }

    /// <summary>
    /// A single nested struct from field 2. BlueValueForMission, GreenValueForMission and
    /// RedValueForMission read its BlueSpark, GreenSpark and RedSpark, and return 0 while it is
    /// null.
    /// </summary>
    private Config _config;
    public Config Config
    {
      get
      {
        return _config;
      }
      set
      {
        __isset.config = true;
        this._config = value;
      }
    }

    /// <summary>
    /// Affinity structs under int keys from field 3. Like every table here, it stays null when the
    /// stream has no such field, so readers must test for null before use.
    /// </summary>
    private Dictionary<int, Affinity> _affinity;
    public Dictionary<int, Affinity> Affinity
    {
      get
      {
        return _affinity;
      }
      set
      {
        __isset.affinity = true;
        this._affinity = value;
      }
    }

    /// <summary>
    /// Armor definitions from field 4, resolved by ArmorDefinitionForId. ValueForMod sums the mods
    /// named by an Armor's six GearMod slots.
    /// </summary>
    private Dictionary<int, Armor> _armor;
    public Dictionary<int, Armor> Armor
    {
      get
      {
        return _armor;
      }
      set
      {
        __isset.armor = true;
        this._armor = value;
      }
    }

    /// <summary>
    /// StoreItemTagText values under string keys from field 5. Lookups use the dictionary's default
    /// string comparer, which is ordinal and case-sensitive.
    /// </summary>
    private Dictionary<string, StoreItemTagText> _ascBonus;
    public Dictionary<string, StoreItemTagText> AscBonus
    {
      get
      {
        return _ascBonus;
      }
      set
      {
        __isset.ascBonus = true;
        this._ascBonus = value;
      }
    }

    /// <summary>
    /// Boss structs under int keys from field 6. IsBossMission reads Mission.IsBoss and does not
    /// consult this table.
    /// </summary>
    private Dictionary<int, Boss> _bosses;
    public Dictionary<int, Boss> Bosses
    {
      get
      {
        return _bosses;
      }
      set
      {
        __isset.bosses = true;
        this._bosses = value;
      }
    }

    /// <summary>
    /// A list of CampaignGift per string key, from field 7. Each key holds its own list, read as a
    /// nested Thrift list, and the list keeps the order it was sent in.
    /// </summary>
    private Dictionary<string, List<CampaignGift>> _campaignGifts;
    public Dictionary<string, List<CampaignGift>> CampaignGifts
    {
      get
      {
        return _campaignGifts;
      }
      set
      {
        __isset.campaignGifts = true;
        this._campaignGifts = value;
      }
    }

    /// <summary>
    /// Character groups by int id from field 8. CharacterGroupContainsCharacter looks a group up
    /// here and tests its CharacterIds.
    /// </summary>
    private Dictionary<int, CharacterGroupMaster> _characterGroupMaster;
    public Dictionary<int, CharacterGroupMaster> CharacterGroupMaster
    {
      get
      {
        return _characterGroupMaster;
      }
      set
      {
        __isset.characterGroupMaster = true;
        this._characterGroupMaster = value;
      }
    }

    /// <summary>
    /// Evolution rows per int key from field 9. The rows keep wire order, which is the only order
    /// this class gives them.
    /// </summary>
    private Dictionary<int, List<CharacterLevelEvolution>> _characterLevelEvolution;
    public Dictionary<int, List<CharacterLevelEvolution>> CharacterLevelEvolution
    {
      get
      {
        return _characterLevelEvolution;
      }
      set
      {
        __isset.characterLevelEvolution = true;
        this._characterLevelEvolution = value;
      }
    }

    /// <summary>
    /// Character definitions from field 10. CharacterDefinitionForId and each per-character tuning
    /// helper resolve through this table, and an absent id yields 0 or false.
    /// </summary>
    private Dictionary<int, Character> _characters;
    public Dictionary<int, Character> Characters
    {
      get
      {
        return _characters;
      }
      set
      {
        __isset.characters = true;
        this._characters = value;
      }
    }

    /// <summary>
    /// XP rows from field 11, kept in wire order. GetLevelForXp turns a row's list position into a
    /// level, so reordering this list changes the levels it reports.
    /// </summary>
    private List<CharacterXP> _characterXP;
    public List<CharacterXP> CharacterXP
    {
      get
      {
        return _characterXP;
      }
      set
      {
        __isset.characterXP = true;
        this._characterXP = value;
      }
    }

    /// <summary>
    /// Cinematic entries under int keys from field 12, each holding an asset name and a bundle id.
    /// </summary>
    private Dictionary<int, Cinematic> _cinematics;
    public Dictionary<int, Cinematic> Cinematics
    {
      get
      {
        return _cinematics;
      }
      set
      {
        __isset.cinematics = true;
        this._cinematics = value;
      }
    }

    /// <summary>
    /// Enemy definitions from field 13, resolved by EnemyDefinitionForId.
    /// </summary>
    private Dictionary<int, Enemy> _enemies;
    public Dictionary<int, Enemy> Enemies
    {
      get
      {
        return _enemies;
      }
      set
      {
        __isset.enemies = true;
        this._enemies = value;
      }
    }

    /// <summary>
    /// EnemyAsset entries from field 14. GetEnemyAssetBundleId reads BundleId from an entry it is
    /// given rather than looking one up here.
    /// </summary>
    private Dictionary<int, EnemyAsset> _enemyAssets;
    public Dictionary<int, EnemyAsset> EnemyAssets
    {
      get
      {
        return _enemyAssets;
      }
      set
      {
        __isset.enemyAssets = true;
        this._enemyAssets = value;
      }
    }

    /// <summary>
    /// Events by int key from field 15. CurrentlyRunningEvent and GetEarliestEvent scan every
    /// value, and LogDataModel reports its count as events.
    /// </summary>
    private Dictionary<int, EventMaster> _eventMaster;
    public Dictionary<int, EventMaster> EventMaster
    {
      get
      {
        return _eventMaster;
      }
      set
      {
        __isset.eventMaster = true;
        this._eventMaster = value;
      }
    }

    /// <summary>
    /// Reward lists per event id from field 16. RewardsForEventPointsEarned filters one list by its
    /// MinPoints window and sorts the matches.
    /// </summary>
    private Dictionary<int, List<EventPointRewards>> _eventPointRewards;
    public Dictionary<int, List<EventPointRewards>> EventPointRewards
    {
      get
      {
        return _eventPointRewards;
      }
      set
      {
        __isset.eventPointRewards = true;
        this._eventPointRewards = value;
      }
    }

    /// <summary>
    /// A list of GachaBucket rows per int key, from field 17, read as nested lists in wire order.
    /// </summary>
    private Dictionary<int, List<GachaBucket>> _gachaBucket;
    public Dictionary<int, List<GachaBucket>> GachaBucket
    {
      get
      {
        return _gachaBucket;
      }
      set
      {
        __isset.gachaBucket = true;
        this._gachaBucket = value;
      }
    }

    /// <summary>
    /// A list of GachaExtra rows per int key, from field 18; same nested-list shape as GachaBucket.
    /// </summary>
    private Dictionary<int, List<GachaExtra>> _gachaExtra;
    public Dictionary<int, List<GachaExtra>> GachaExtra
    {
      get
      {
        return _gachaExtra;
      }
      set
      {
        __isset.gachaExtra = true;
        this._gachaExtra = value;
      }
    }

    /// <summary>
    /// GachaOffer entries under int keys from field 19; LogDataModel reports its count as gacha
    /// offers.
    /// </summary>
    private Dictionary<int, GachaOffer> _gachaOffers;
    public Dictionary<int, GachaOffer> GachaOffers
    {
      get
      {
        return _gachaOffers;
      }
      set
      {
        __isset.gachaOffers = true;
        this._gachaOffers = value;
      }
    }

    /// <summary>
    /// Gacha definitions under int keys from field 20. GetGachaBundleId reads BundleId from a Gacha
    /// it is given.
    /// </summary>
    private Dictionary<int, Gacha> _gachas;
    public Dictionary<int, Gacha> Gachas
    {
      get
      {
        return _gachas;
      }
      set
      {
        __isset.gachas = true;
        this._gachas = value;
      }
    }

    /// <summary>
    /// A list of GachaWeight rows per int key, from field 21, kept in wire order.
    /// </summary>
    private Dictionary<int, List<GachaWeight>> _gachaWeight;
    public Dictionary<int, List<GachaWeight>> GachaWeight
    {
      get
      {
        return _gachaWeight;
      }
      set
      {
        __isset.gachaWeight = true;
        this._gachaWeight = value;
      }
    }

    /// <summary>
    /// A flat list of GearLevelUp rows from field 22, with no keys; position in the list is the
    /// only ordering.
    /// </summary>
    private List<GearLevelUp> _gearLevelUp;
    public List<GearLevelUp> GearLevelUp
    {
      get
      {
        return _gearLevelUp;
      }
      set
      {
        __isset.gearLevelUp = true;
        this._gearLevelUp = value;
      }
    }

    /// <summary>
    /// Mod definitions by id from field 23, shared by all gear. ValueForMod and
    /// EventGearModForEvent resolve a gear's mod ids here and pass over ids that are not present.
    /// </summary>
    private Dictionary<int, GearMod> _gearMods;
    public Dictionary<int, GearMod> GearMods
    {
      get
      {
        return _gearMods;
      }
      set
      {
        __isset.gearMods = true;
        this._gearMods = value;
      }
    }

    /// <summary>
    /// GiftingCampaign entries under string keys from field 24, compared case-sensitively.
    /// </summary>
    private Dictionary<string, GiftingCampaign> _giftingCampaigns;
    public Dictionary<string, GiftingCampaign> GiftingCampaigns
    {
      get
      {
        return _giftingCampaigns;
      }
      set
      {
        __isset.giftingCampaigns = true;
        this._giftingCampaigns = value;
      }
    }

    /// <summary>
    /// Item definitions from field 25. ItemForName scans the values by name, and
    /// IsMapRewardPresentForMap checks a map's RewardId against these keys.
    /// </summary>
    private Dictionary<int, Item> _items;
    public Dictionary<int, Item> Items
    {
      get
      {
        return _items;
      }
      set
      {
        __isset.items = true;
        this._items = value;
      }
    }

    /// <summary>
    /// Tier lists per event id from field 26. LeaderboardTiersList returns a copy sorted by
    /// MinRank, while TierForRank searches the stored order.
    /// </summary>
    private Dictionary<int, List<LeaderboardTier>> _leaderboardTiers;
    public Dictionary<int, List<LeaderboardTier>> LeaderboardTiers
    {
      get
      {
        return _leaderboardTiers;
      }
      set
      {
        __isset.leaderboardTiers = true;
        this._leaderboardTiers = value;
      }
    }

    /// <summary>
    /// A flat list of LocalNotification entries from field 27, kept in wire order.
    /// </summary>
    private List<LocalNotification> _localNotifications;
    public List<LocalNotification> LocalNotifications
    {
      get
      {
        return _localNotifications;
      }
      set
      {
        __isset.localNotifications = true;
        this._localNotifications = value;
      }
    }

    /// <summary>
    /// Map definitions from field 28. IsMapRewardPresentForMap, IsMapSpecial and IsMissionDataValid
    /// resolve map ids here.
    /// </summary>
    private Dictionary<int, Map> _maps;
    public Dictionary<int, Map> Maps
    {
      get
      {
        return _maps;
      }
      set
      {
        __isset.maps = true;
        this._maps = value;
      }
    }

    /// <summary>
    /// Mission definitions from field 29. GetTotalStarsForMap scans every value, and
    /// IsMissionDataValid checks UnlockedBy ids against these keys.
    /// </summary>
    private Dictionary<int, Mission> _missions;
    public Dictionary<int, Mission> Missions
    {
      get
      {
        return _missions;
      }
      set
      {
        __isset.missions = true;
        this._missions = value;
      }
    }

    /// <summary>
    /// News entries from field 30. GetCurrentNews picks the highest Version, so list order only
    /// matters among equal versions.
    /// </summary>
    private List<News> _news;
    public List<News> News
    {
      get
      {
        return _news;
      }
      set
      {
        __isset.news = true;
        this._news = value;
      }
    }

    /// <summary>
    /// Objective definitions from field 31. ObjectiveDefinitionForId and IsMissionDataValid resolve
    /// a mission's objective ids here.
    /// </summary>
    private Dictionary<int, Objective> _objectives;
    public Dictionary<int, Objective> Objectives
    {
      get
      {
        return _objectives;
      }
      set
      {
        __isset.objectives = true;
        this._objectives = value;
      }
    }

    /// <summary>
    /// A flat list of PlayerRelation entries from field 32.
    /// </summary>
    private List<PlayerRelation> _playerRelations;
    public List<PlayerRelation> PlayerRelations
    {
      get
      {
        return _playerRelations;
      }
      set
      {
        __isset.playerRelations = true;
        this._playerRelations = value;
      }
    }

    /// <summary>
    /// A flat list of PromoButton entries from field 33, kept in wire order.
    /// </summary>
    private List<PromoButton> _promoButtons;
    public List<PromoButton> PromoButtons
    {
      get
      {
        return _promoButtons;
      }
      set
      {
        __isset.promoButtons = true;
        this._promoButtons = value;
      }
    }

    /// <summary>
    /// A flat list of Promo entries from field 34, kept in wire order.
    /// </summary>
    private List<Promo> _promos;
    public List<Promo> Promos
    {
      get
      {
        return _promos;
      }
      set
      {
        __isset.promos = true;
        this._promos = value;
      }
    }

    /// <summary>
    /// Score-tier lists keyed by a mission's PointId, not by its mission id, from field 35.
    /// ScoreToPointList goes from mission to PointId to this list, then sorts by MinScore.
    /// </summary>
    private Dictionary<int, List<ScoreToPoints>> _scoreToPoints;
    public Dictionary<int, List<ScoreToPoints>> ScoreToPoints
    {
      get
      {
        return _scoreToPoints;
      }
      set
      {
        __isset.scoreToPoints = true;
        this._scoreToPoints = value;
      }
    }

    /// <summary>
    /// Store items under int keys from field 36. LogDataModel reports its count as store items.
    /// </summary>
    private Dictionary<int, StoreItem> _store;
    public Dictionary<int, StoreItem> Store
    {
      get
      {
        return _store;
      }
      set
      {
        __isset.store = true;
        this._store = value;
      }
    }

    /// <summary>
    /// A list of StoreBundleItem rows per int key, from field 37, kept in wire order.
    /// </summary>
    private Dictionary<int, List<StoreBundleItem>> _storeBundles;
    public Dictionary<int, List<StoreBundleItem>> StoreBundles
    {
      get
      {
        return _storeBundles;
      }
      set
      {
        __isset.storeBundles = true;
        this._storeBundles = value;
      }
    }

    /// <summary>
    /// Store categories under int keys from field 38. GetStoreCategoryBundleId reads BundleId from
    /// a category it is given.
    /// </summary>
    private Dictionary<int, StoreCategory> _storeCategories;
    public Dictionary<int, StoreCategory> StoreCategories
    {
      get
      {
        return _storeCategories;
      }
      set
      {
        __isset.storeCategories = true;
        this._storeCategories = value;
      }
    }

    /// <summary>
    /// TutorialLink entries under string keys from field 39.
    /// </summary>
    private Dictionary<string, TutorialLink> _tutorialLinks;
    public Dictionary<string, TutorialLink> TutorialLinks
    {
      get
      {
        return _tutorialLinks;
      }
      set
      {
        __isset.tutorialLinks = true;
        this._tutorialLinks = value;
      }
    }

    /// <summary>
    /// Tutorial text entries under int keys from field 40.
    /// </summary>
    private Dictionary<int, TutorialTextEntry> _tutorialText;
    public Dictionary<int, TutorialTextEntry> TutorialText
    {
      get
      {
        return _tutorialText;
      }
      set
      {
        __isset.tutorialText = true;
        this._tutorialText = value;
      }
    }

    /// <summary>
    /// Melee weapons from field 41, resolved by MeleeWeaponDefinitionForId; ValueForMod reads their
    /// six GearMod slots.
    /// </summary>
    private Dictionary<int, WeaponMelee> _weaponsMelee;
    public Dictionary<int, WeaponMelee> WeaponsMelee
    {
      get
      {
        return _weaponsMelee;
      }
      set
      {
        __isset.weaponsMelee = true;
        this._weaponsMelee = value;
      }
    }

    /// <summary>
    /// Ranged weapons from field 42, resolved by RangedWeaponDefinitionForId; ValueForMod reads
    /// their six GearMod slots.
    /// </summary>
    private Dictionary<int, WeaponRanged> _weaponsRanged;
    public Dictionary<int, WeaponRanged> WeaponsRanged
    {
      get
      {
        return _weaponsRanged;
      }
      set
      {
        __isset.weaponsRanged = true;
        this._weaponsRanged = value;
      }
    }

    /// <summary>
    /// Reward lists keyed by a tier's TierId, from field 43. GetRewardsForTier hands back the
    /// stored list itself when the key exists.
    /// </summary>
    private Dictionary<int, List<LeaderboardReward>> _leaderboardRewards;
    public Dictionary<int, List<LeaderboardReward>> LeaderboardRewards
    {
      get
      {
        return _leaderboardRewards;
      }
      set
      {
        __isset.leaderboardRewards = true;
        this._leaderboardRewards = value;
      }
    }

    /// <summary>
    /// Chain-attack step lists keyed by a definition id, from field 44. ChainAttackFor picks the
    /// first step in a list whose AttackNumber matches.
    /// </summary>
    private Dictionary<int, List<ChainAttack>> _chainAttacks;
    public Dictionary<int, List<ChainAttack>> ChainAttacks
    {
      get
      {
        return _chainAttacks;
      }
      set
      {
        __isset.chainAttacks = true;
        this._chainAttacks = value;
      }
    }

    /// <summary>
    /// A two-level string map from field 45. The outer key is what EnemyTuningForId looks up, and
    /// the inner pairs are name to value text, which is not parsed here.
    /// </summary>
    private Dictionary<string, Dictionary<string, string>> _enemyTuning;
    public Dictionary<string, Dictionary<string, string>> EnemyTuning
    {
      get
      {
        return _enemyTuning;
      }
      set
      {
        __isset.enemyTuning = true;
        this._enemyTuning = value;
      }
    }


    /// <summary>
    /// One flag per field, all false on a new instance. Read raises a flag only for a field that is
    /// actually present with the expected wire type, so after a read the flags show which tables
    /// the download carried.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool version;
      public bool config;
      public bool affinity;
      public bool armor;
      public bool ascBonus;
      public bool bosses;
      public bool campaignGifts;
      public bool characterGroupMaster;
      public bool characterLevelEvolution;
      public bool characters;
      public bool characterXP;
      public bool cinematics;
      public bool enemies;
      public bool enemyAssets;
      public bool eventMaster;
      public bool eventPointRewards;
      public bool gachaBucket;
      public bool gachaExtra;
      public bool gachaOffers;
      public bool gachas;
      public bool gachaWeight;
      public bool gearLevelUp;
      public bool gearMods;
      public bool giftingCampaigns;
      public bool items;
      public bool leaderboardTiers;
      public bool localNotifications;
      public bool maps;
      public bool missions;
      public bool news;
      public bool objectives;
      public bool playerRelations;
      public bool promoButtons;
      public bool promos;
      public bool scoreToPoints;
      public bool store;
      public bool storeBundles;
      public bool storeCategories;
      public bool tutorialLinks;
      public bool tutorialText;
      public bool weaponsMelee;
      public bool weaponsRanged;
      public bool leaderboardRewards;
      public bool chainAttacks;
      public bool enemyTuning;
    }

    /// <summary>
    /// Every table starts null, not empty, until Read or a setter fills it; the helpers treat a
    /// null table as having no entries.
    /// </summary>
    public DataModel() {
    }

    /// <summary>
    /// Consumes one DataModel struct. For each known field it allocates a new collection, reads the
    /// number of entries given in the container header and assigns the result through the property
    /// setter. Fields may arrive in any order. A field missing from the stream leaves this
    /// instance's current value untouched, because nothing is cleared first.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // Nested structs consume their own stop markers inside their Read calls, so this check
        // only ever sees the top-level one.
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // A known id with the wrong wire type is skipped, not converted, so Version keeps its
            // previous value and flag.
            if (field.Type == TType.I64) {
              Version = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.Struct) {
              // The new Config is assigned before its own Read runs, so if that read throws,
              // Config already refers to the partly filled object.
              Config = new Config();
              Config.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.Map) {
              {
                // The table is replaced, not merged: a second field 3 in the same stream discards
                // the entries of the first.
                Affinity = new Dictionary<int, Affinity>();
                TMap _map1 = iprot.ReadMapBegin();
                // Runs exactly as many times as the count in the map header; each entry is an I32
                // key followed by a whole Affinity struct.
                for( int _i2 = 0; _i2 < _map1.Count; ++_i2)
                {
                  int _key3;
                  Affinity _val4;
                  _key3 = iprot.ReadI32();
                  _val4 = new Affinity();
                  _val4.Read(iprot);
                  // Indexer assignment lets a repeated key overwrite the earlier value, where Add
                  // would throw ArgumentException.
                  Affinity[_key3] = _val4;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Map) {
              {
                // Same pattern as field 3: a fresh dictionary, int keys and Armor values, each
                // read fully before it is stored.
                Armor = new Dictionary<int, Armor>();
                TMap _map5 = iprot.ReadMapBegin();
                for( int _i6 = 0; _i6 < _map5.Count; ++_i6)
                {
                  int _key7;
                  Armor _val8;
                  _key7 = iprot.ReadI32();
                  _val8 = new Armor();
                  _val8.Read(iprot);
                  Armor[_key7] = _val8;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Map) {
              {
                // Keys are read with ReadString; the overwrite rule for repeated keys applies here
                // too.
                AscBonus = new Dictionary<string, StoreItemTagText>();
                TMap _map9 = iprot.ReadMapBegin();
                for( int _i10 = 0; _i10 < _map9.Count; ++_i10)
                {
                  string _key11;
                  StoreItemTagText _val12;
                  _key11 = iprot.ReadString();
                  _val12 = new StoreItemTagText();
                  _val12.Read(iprot);
                  AscBonus[_key11] = _val12;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.Map) {
              {
                // Boss entries follow the int-key, struct-value pattern of field 3.
                Bosses = new Dictionary<int, Boss>();
                TMap _map13 = iprot.ReadMapBegin();
                for( int _i14 = 0; _i14 < _map13.Count; ++_i14)
                {
                  int _key15;
                  Boss _val16;
                  _key15 = iprot.ReadI32();
                  _val16 = new Boss();
                  _val16.Read(iprot);
                  Bosses[_key15] = _val16;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.Map) {
              {
                // A map whose values are lists: each key is read first, then its list header and
                // elements.
                CampaignGifts = new Dictionary<string, List<CampaignGift>>();
                TMap _map17 = iprot.ReadMapBegin();
                for( int _i18 = 0; _i18 < _map17.Count; ++_i18)
                {
                  string _key19;
                  List<CampaignGift> _val20;
                  _key19 = iprot.ReadString();
                  {
                    // Each key gets its own new list, filled in wire order up to the count in the
                    // nested list header.
                    _val20 = new List<CampaignGift>();
                    TList _list21 = iprot.ReadListBegin();
                    for( int _i22 = 0; _i22 < _list21.Count; ++_i22)
                    {
                      CampaignGift _elem23;
                      _elem23 = new CampaignGift();
                      _elem23.Read(iprot);
                      _val20.Add(_elem23);
                    }
                    iprot.ReadListEnd();
                  }
                  // The list is stored only after ReadListEnd, so a repeated key replaces the
                  // whole earlier list rather than extending it.
                  CampaignGifts[_key19] = _val20;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.Map) {
              {
                // Group entries follow the int-key, struct-value pattern of field 3.
                CharacterGroupMaster = new Dictionary<int, CharacterGroupMaster>();
                TMap _map24 = iprot.ReadMapBegin();
                for( int _i25 = 0; _i25 < _map24.Count; ++_i25)
                {
                  int _key26;
                  CharacterGroupMaster _val27;
                  _key26 = iprot.ReadI32();
                  _val27 = new CharacterGroupMaster();
                  _val27.Read(iprot);
                  CharacterGroupMaster[_key26] = _val27;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.Map) {
              {
                // Same map-of-lists shape as field 7, but with I32 keys and
                // CharacterLevelEvolution elements.
                CharacterLevelEvolution = new Dictionary<int, List<CharacterLevelEvolution>>();
                TMap _map28 = iprot.ReadMapBegin();
                for( int _i29 = 0; _i29 < _map28.Count; ++_i29)
                {
                  int _key30;
                  List<CharacterLevelEvolution> _val31;
                  _key30 = iprot.ReadI32();
                  {
                    _val31 = new List<CharacterLevelEvolution>();
                    TList _list32 = iprot.ReadListBegin();
                    for( int _i33 = 0; _i33 < _list32.Count; ++_i33)
                    {
                      CharacterLevelEvolution _elem34;
                      _elem34 = new CharacterLevelEvolution();
                      _elem34.Read(iprot);
                      _val31.Add(_elem34);
                    }
                    iprot.ReadListEnd();
                  }
                  CharacterLevelEvolution[_key30] = _val31;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.Map) {
              {
                // Each Character is read fully through its own Read before it is stored under its
                // key.
                Characters = new Dictionary<int, Character>();
                TMap _map35 = iprot.ReadMapBegin();
                for( int _i36 = 0; _i36 < _map35.Count; ++_i36)
                {
                  int _key37;
                  Character _val38;
                  _key37 = iprot.ReadI32();
                  _val38 = new Character();
                  _val38.Read(iprot);
                  Characters[_key37] = _val38;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.List) {
              {
                // A top-level list, not a map. Elements are appended with Add, so duplicates and
                // wire order are kept, and GetLevelForXp depends on that order.
                CharacterXP = new List<CharacterXP>();
                TList _list39 = iprot.ReadListBegin();
                for( int _i40 = 0; _i40 < _list39.Count; ++_i40)
                {
                  CharacterXP _elem41;
                  _elem41 = new CharacterXP();
                  _elem41.Read(iprot);
                  CharacterXP.Add(_elem41);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.Map) {
              {
                // Cinematic entries follow the int-key, struct-value pattern; each one's Read
                // fills Asset and BundleId.
                Cinematics = new Dictionary<int, Cinematic>();
                TMap _map42 = iprot.ReadMapBegin();
                for( int _i43 = 0; _i43 < _map42.Count; ++_i43)
                {
                  int _key44;
                  Cinematic _val45;
                  _key44 = iprot.ReadI32();
                  _val45 = new Cinematic();
                  _val45.Read(iprot);
                  Cinematics[_key44] = _val45;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == TType.Map) {
              {
                // Enemy entries follow the int-key, struct-value pattern of field 3.
                Enemies = new Dictionary<int, Enemy>();
                TMap _map46 = iprot.ReadMapBegin();
                for( int _i47 = 0; _i47 < _map46.Count; ++_i47)
                {
                  int _key48;
                  Enemy _val49;
                  _key48 = iprot.ReadI32();
                  _val49 = new Enemy();
                  _val49.Read(iprot);
                  Enemies[_key48] = _val49;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == TType.Map) {
              {
                // EnemyAsset entries follow the same int-key, struct-value pattern.
                EnemyAssets = new Dictionary<int, EnemyAsset>();
                TMap _map50 = iprot.ReadMapBegin();
                for( int _i51 = 0; _i51 < _map50.Count; ++_i51)
                {
                  int _key52;
                  EnemyAsset _val53;
                  _key52 = iprot.ReadI32();
                  _val53 = new EnemyAsset();
                  _val53.Read(iprot);
                  EnemyAssets[_key52] = _val53;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 15:
            if (field.Type == TType.Map) {
              {
                // Events are stored under the wire key; lookups elsewhere filter on EventId
                // values, which this loop does not compare with the key.
                EventMaster = new Dictionary<int, EventMaster>();
                TMap _map54 = iprot.ReadMapBegin();
                for( int _i55 = 0; _i55 < _map54.Count; ++_i55)
                {
                  int _key56;
                  EventMaster _val57;
                  _key56 = iprot.ReadI32();
                  _val57 = new EventMaster();
                  _val57.Read(iprot);
                  EventMaster[_key56] = _val57;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 16:
            if (field.Type == TType.Map) {
              {
                // Per-event reward lists use the map-of-lists shape, keeping each list's wire
                // order.
                EventPointRewards = new Dictionary<int, List<EventPointRewards>>();
                TMap _map58 = iprot.ReadMapBegin();
                for( int _i59 = 0; _i59 < _map58.Count; ++_i59)
                {
                  int _key60;
                  List<EventPointRewards> _val61;
                  _key60 = iprot.ReadI32();
                  {
                    _val61 = new List<EventPointRewards>();
                    TList _list62 = iprot.ReadListBegin();
                    for( int _i63 = 0; _i63 < _list62.Count; ++_i63)
                    {
                      EventPointRewards _elem64;
                      _elem64 = new EventPointRewards();
                      _elem64.Read(iprot);
                      _val61.Add(_elem64);
                    }
                    iprot.ReadListEnd();
                  }
                  EventPointRewards[_key60] = _val61;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 17:
            if (field.Type == TType.Map) {
              {
                // GachaBucket lists use the map-of-lists shape; each inner list is rebuilt for its
                // key.
                GachaBucket = new Dictionary<int, List<GachaBucket>>();
                TMap _map65 = iprot.ReadMapBegin();
                for( int _i66 = 0; _i66 < _map65.Count; ++_i66)
                {
                  int _key67;
                  List<GachaBucket> _val68;
                  _key67 = iprot.ReadI32();
                  {
                    _val68 = new List<GachaBucket>();
                    TList _list69 = iprot.ReadListBegin();
                    for( int _i70 = 0; _i70 < _list69.Count; ++_i70)
                    {
                      GachaBucket _elem71;
                      _elem71 = new GachaBucket();
                      _elem71.Read(iprot);
                      _val68.Add(_elem71);
                    }
                    iprot.ReadListEnd();
                  }
                  GachaBucket[_key67] = _val68;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 18:
            if (field.Type == TType.Map) {
              {
                // GachaExtra lists use the same map-of-lists shape.
                GachaExtra = new Dictionary<int, List<GachaExtra>>();
                TMap _map72 = iprot.ReadMapBegin();
                for( int _i73 = 0; _i73 < _map72.Count; ++_i73)
                {
                  int _key74;
                  List<GachaExtra> _val75;
                  _key74 = iprot.ReadI32();
                  {
                    _val75 = new List<GachaExtra>();
                    TList _list76 = iprot.ReadListBegin();
                    for( int _i77 = 0; _i77 < _list76.Count; ++_i77)
                    {
                      GachaExtra _elem78;
                      _elem78 = new GachaExtra();
                      _elem78.Read(iprot);
                      _val75.Add(_elem78);
                    }
                    iprot.ReadListEnd();
                  }
                  GachaExtra[_key74] = _val75;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 19:
            if (field.Type == TType.Map) {
              {
                // GachaOffer entries follow the int-key, struct-value pattern.
                GachaOffers = new Dictionary<int, GachaOffer>();
                TMap _map79 = iprot.ReadMapBegin();
                for( int _i80 = 0; _i80 < _map79.Count; ++_i80)
                {
                  int _key81;
                  GachaOffer _val82;
                  _key81 = iprot.ReadI32();
                  _val82 = new GachaOffer();
                  _val82.Read(iprot);
                  GachaOffers[_key81] = _val82;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 20:
            if (field.Type == TType.Map) {
              {
                // Gacha entries follow the int-key, struct-value pattern.
                Gachas = new Dictionary<int, Gacha>();
                TMap _map83 = iprot.ReadMapBegin();
                for( int _i84 = 0; _i84 < _map83.Count; ++_i84)
                {
                  int _key85;
                  Gacha _val86;
                  _key85 = iprot.ReadI32();
                  _val86 = new Gacha();
                  _val86.Read(iprot);
                  Gachas[_key85] = _val86;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 21:
            if (field.Type == TType.Map) {
              {
                // GachaWeight lists use the map-of-lists shape.
                GachaWeight = new Dictionary<int, List<GachaWeight>>();
                TMap _map87 = iprot.ReadMapBegin();
                for( int _i88 = 0; _i88 < _map87.Count; ++_i88)
                {
                  int _key89;
                  List<GachaWeight> _val90;
                  _key89 = iprot.ReadI32();
                  {
                    _val90 = new List<GachaWeight>();
                    TList _list91 = iprot.ReadListBegin();
                    for( int _i92 = 0; _i92 < _list91.Count; ++_i92)
                    {
                      GachaWeight _elem93;
                      _elem93 = new GachaWeight();
                      _elem93.Read(iprot);
                      _val90.Add(_elem93);
                    }
                    iprot.ReadListEnd();
                  }
                  GachaWeight[_key89] = _val90;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 22:
            if (field.Type == TType.List) {
              {
                // A flat list like field 11; elements are appended in wire order.
                GearLevelUp = new List<GearLevelUp>();
                TList _list94 = iprot.ReadListBegin();
                for( int _i95 = 0; _i95 < _list94.Count; ++_i95)
                {
                  GearLevelUp _elem96;
                  _elem96 = new GearLevelUp();
                  _elem96.Read(iprot);
                  GearLevelUp.Add(_elem96);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 23:
            if (field.Type == TType.Map) {
              {
                // Mod definitions follow the int-key, struct-value pattern; the gear helpers
                // resolve ids against these keys.
                GearMods = new Dictionary<int, GearMod>();
                TMap _map97 = iprot.ReadMapBegin();
                for( int _i98 = 0; _i98 < _map97.Count; ++_i98)
                {
                  int _key99;
                  GearMod _val100;
                  _key99 = iprot.ReadI32();
                  _val100 = new GearMod();
                  _val100.Read(iprot);
                  GearMods[_key99] = _val100;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 24:
            if (field.Type == TType.Map) {
              {
                // String keys again, read with ReadString before each GiftingCampaign struct.
                GiftingCampaigns = new Dictionary<string, GiftingCampaign>();
                TMap _map101 = iprot.ReadMapBegin();
                for( int _i102 = 0; _i102 < _map101.Count; ++_i102)
                {
                  string _key103;
                  GiftingCampaign _val104;
                  _key103 = iprot.ReadString();
                  _val104 = new GiftingCampaign();
                  _val104.Read(iprot);
                  GiftingCampaigns[_key103] = _val104;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 25:
            if (field.Type == TType.Map) {
              {
                // Item entries follow the int-key, struct-value pattern.
                Items = new Dictionary<int, Item>();
                TMap _map105 = iprot.ReadMapBegin();
                for( int _i106 = 0; _i106 < _map105.Count; ++_i106)
                {
                  int _key107;
                  Item _val108;
                  _key107 = iprot.ReadI32();
                  _val108 = new Item();
                  _val108.Read(iprot);
                  Items[_key107] = _val108;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 26:
            if (field.Type == TType.Map) {
              {
                // Tier lists per event id use the map-of-lists shape; their stored order is what
                // TierForRank searches.
                LeaderboardTiers = new Dictionary<int, List<LeaderboardTier>>();
                TMap _map109 = iprot.ReadMapBegin();
                for( int _i110 = 0; _i110 < _map109.Count; ++_i110)
                {
                  int _key111;
                  List<LeaderboardTier> _val112;
                  _key111 = iprot.ReadI32();
                  {
                    _val112 = new List<LeaderboardTier>();
                    TList _list113 = iprot.ReadListBegin();
                    for( int _i114 = 0; _i114 < _list113.Count; ++_i114)
                    {
                      LeaderboardTier _elem115;
                      _elem115 = new LeaderboardTier();
                      _elem115.Read(iprot);
                      _val112.Add(_elem115);
                    }
                    iprot.ReadListEnd();
                  }
                  LeaderboardTiers[_key111] = _val112;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 27:
            if (field.Type == TType.List) {
              {
                // A flat list appended in wire order.
                LocalNotifications = new List<LocalNotification>();
                TList _list116 = iprot.ReadListBegin();
                for( int _i117 = 0; _i117 < _list116.Count; ++_i117)
                {
                  LocalNotification _elem118;
                  _elem118 = new LocalNotification();
                  _elem118.Read(iprot);
                  LocalNotifications.Add(_elem118);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 28:
            if (field.Type == TType.Map) {
              {
                // Map entries follow the int-key, struct-value pattern.
                Maps = new Dictionary<int, Map>();
                TMap _map119 = iprot.ReadMapBegin();
                for( int _i120 = 0; _i120 < _map119.Count; ++_i120)
                {
                  int _key121;
                  Map _val122;
                  _key121 = iprot.ReadI32();
                  _val122 = new Map();
                  _val122.Read(iprot);
                  Maps[_key121] = _val122;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 29:
            if (field.Type == TType.Map) {
              {
                // Mission entries follow the int-key, struct-value pattern.
                Missions = new Dictionary<int, Mission>();
                TMap _map123 = iprot.ReadMapBegin();
                for( int _i124 = 0; _i124 < _map123.Count; ++_i124)
                {
                  int _key125;
                  Mission _val126;
                  _key125 = iprot.ReadI32();
                  _val126 = new Mission();
                  _val126.Read(iprot);
                  Missions[_key125] = _val126;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 30:
            if (field.Type == TType.List) {
              {
                // News entries are appended in wire order, which decides ties in GetCurrentNews.
                News = new List<News>();
                TList _list127 = iprot.ReadListBegin();
                for( int _i128 = 0; _i128 < _list127.Count; ++_i128)
                {
                  News _elem129;
                  _elem129 = new News();
                  _elem129.Read(iprot);
                  News.Add(_elem129);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 31:
            if (field.Type == TType.Map) {
              {
                // Objective entries follow the int-key, struct-value pattern.
                Objectives = new Dictionary<int, Objective>();
                TMap _map130 = iprot.ReadMapBegin();
                for( int _i131 = 0; _i131 < _map130.Count; ++_i131)
                {
                  int _key132;
                  Objective _val133;
                  _key132 = iprot.ReadI32();
                  _val133 = new Objective();
                  _val133.Read(iprot);
                  Objectives[_key132] = _val133;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 32:
            if (field.Type == TType.List) {
              {
                // PlayerRelation entries are appended in wire order.
                PlayerRelations = new List<PlayerRelation>();
                TList _list134 = iprot.ReadListBegin();
                for( int _i135 = 0; _i135 < _list134.Count; ++_i135)
                {
                  PlayerRelation _elem136;
                  _elem136 = new PlayerRelation();
                  _elem136.Read(iprot);
                  PlayerRelations.Add(_elem136);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 33:
            if (field.Type == TType.List) {
              {
                // PromoButton entries are appended in wire order.
                PromoButtons = new List<PromoButton>();
                TList _list137 = iprot.ReadListBegin();
                for( int _i138 = 0; _i138 < _list137.Count; ++_i138)
                {
                  PromoButton _elem139;
                  _elem139 = new PromoButton();
                  _elem139.Read(iprot);
                  PromoButtons.Add(_elem139);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 34:
            if (field.Type == TType.List) {
              {
                // Promo entries are appended in wire order.
                Promos = new List<Promo>();
                TList _list140 = iprot.ReadListBegin();
                for( int _i141 = 0; _i141 < _list140.Count; ++_i141)
                {
                  Promo _elem142;
                  _elem142 = new Promo();
                  _elem142.Read(iprot);
                  Promos.Add(_elem142);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 35:
            if (field.Type == TType.Map) {
              {
                // Score-tier lists use the map-of-lists shape; the rows are sorted later by
                // ScoreToPointList, not here.
                ScoreToPoints = new Dictionary<int, List<ScoreToPoints>>();
                TMap _map143 = iprot.ReadMapBegin();
                for( int _i144 = 0; _i144 < _map143.Count; ++_i144)
                {
                  int _key145;
                  List<ScoreToPoints> _val146;
                  _key145 = iprot.ReadI32();
                  {
                    _val146 = new List<ScoreToPoints>();
                    TList _list147 = iprot.ReadListBegin();
                    for( int _i148 = 0; _i148 < _list147.Count; ++_i148)
                    {
                      ScoreToPoints _elem149;
                      _elem149 = new ScoreToPoints();
                      _elem149.Read(iprot);
                      _val146.Add(_elem149);
                    }
                    iprot.ReadListEnd();
                  }
                  ScoreToPoints[_key145] = _val146;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 36:
            if (field.Type == TType.Map) {
              {
                // Store item entries follow the int-key, struct-value pattern.
                Store = new Dictionary<int, StoreItem>();
                TMap _map150 = iprot.ReadMapBegin();
                for( int _i151 = 0; _i151 < _map150.Count; ++_i151)
                {
                  int _key152;
                  StoreItem _val153;
                  _key152 = iprot.ReadI32();
                  _val153 = new StoreItem();
                  _val153.Read(iprot);
                  Store[_key152] = _val153;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 37:
            if (field.Type == TType.Map) {
              {
                // StoreBundleItem lists use the map-of-lists shape.
                StoreBundles = new Dictionary<int, List<StoreBundleItem>>();
                TMap _map154 = iprot.ReadMapBegin();
                for( int _i155 = 0; _i155 < _map154.Count; ++_i155)
                {
                  int _key156;
                  List<StoreBundleItem> _val157;
                  _key156 = iprot.ReadI32();
                  {
                    _val157 = new List<StoreBundleItem>();
                    TList _list158 = iprot.ReadListBegin();
                    for( int _i159 = 0; _i159 < _list158.Count; ++_i159)
                    {
                      StoreBundleItem _elem160;
                      _elem160 = new StoreBundleItem();
                      _elem160.Read(iprot);
                      _val157.Add(_elem160);
                    }
                    iprot.ReadListEnd();
                  }
                  StoreBundles[_key156] = _val157;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 38:
            if (field.Type == TType.Map) {
              {
                // StoreCategory entries follow the int-key, struct-value pattern.
                StoreCategories = new Dictionary<int, StoreCategory>();
                TMap _map161 = iprot.ReadMapBegin();
                for( int _i162 = 0; _i162 < _map161.Count; ++_i162)
                {
                  int _key163;
                  StoreCategory _val164;
                  _key163 = iprot.ReadI32();
                  _val164 = new StoreCategory();
                  _val164.Read(iprot);
                  StoreCategories[_key163] = _val164;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 39:
            if (field.Type == TType.Map) {
              {
                // String keys read with ReadString, then a TutorialLink struct each.
                TutorialLinks = new Dictionary<string, TutorialLink>();
                TMap _map165 = iprot.ReadMapBegin();
                for( int _i166 = 0; _i166 < _map165.Count; ++_i166)
                {
                  string _key167;
                  TutorialLink _val168;
                  _key167 = iprot.ReadString();
                  _val168 = new TutorialLink();
                  _val168.Read(iprot);
                  TutorialLinks[_key167] = _val168;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 40:
            if (field.Type == TType.Map) {
              {
                // TutorialTextEntry entries follow the int-key, struct-value pattern.
                TutorialText = new Dictionary<int, TutorialTextEntry>();
                TMap _map169 = iprot.ReadMapBegin();
                for( int _i170 = 0; _i170 < _map169.Count; ++_i170)
                {
                  int _key171;
                  TutorialTextEntry _val172;
                  _key171 = iprot.ReadI32();
                  _val172 = new TutorialTextEntry();
                  _val172.Read(iprot);
                  TutorialText[_key171] = _val172;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 41:
            if (field.Type == TType.Map) {
              {
                // Melee weapon entries follow the int-key, struct-value pattern.
                WeaponsMelee = new Dictionary<int, WeaponMelee>();
                TMap _map173 = iprot.ReadMapBegin();
                for( int _i174 = 0; _i174 < _map173.Count; ++_i174)
                {
                  int _key175;
                  WeaponMelee _val176;
                  _key175 = iprot.ReadI32();
                  _val176 = new WeaponMelee();
                  _val176.Read(iprot);
                  WeaponsMelee[_key175] = _val176;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 42:
            if (field.Type == TType.Map) {
              {
                // Ranged weapon entries follow the int-key, struct-value pattern.
                WeaponsRanged = new Dictionary<int, WeaponRanged>();
                TMap _map177 = iprot.ReadMapBegin();
                for( int _i178 = 0; _i178 < _map177.Count; ++_i178)
                {
                  int _key179;
                  WeaponRanged _val180;
                  _key179 = iprot.ReadI32();
                  _val180 = new WeaponRanged();
                  _val180.Read(iprot);
                  WeaponsRanged[_key179] = _val180;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 43:
            if (field.Type == TType.Map) {
              {
                // Reward lists per tier id use the map-of-lists shape.
                LeaderboardRewards = new Dictionary<int, List<LeaderboardReward>>();
                TMap _map181 = iprot.ReadMapBegin();
                for( int _i182 = 0; _i182 < _map181.Count; ++_i182)
                {
                  int _key183;
                  List<LeaderboardReward> _val184;
                  _key183 = iprot.ReadI32();
                  {
                    _val184 = new List<LeaderboardReward>();
                    TList _list185 = iprot.ReadListBegin();
                    for( int _i186 = 0; _i186 < _list185.Count; ++_i186)
                    {
                      LeaderboardReward _elem187;
                      _elem187 = new LeaderboardReward();
                      _elem187.Read(iprot);
                      _val184.Add(_elem187);
                    }
                    iprot.ReadListEnd();
                  }
                  LeaderboardRewards[_key183] = _val184;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 44:
            if (field.Type == TType.Map) {
              {
                // Chain-attack step lists use the map-of-lists shape, with steps kept in wire
                // order.
                ChainAttacks = new Dictionary<int, List<ChainAttack>>();
                TMap _map188 = iprot.ReadMapBegin();
                for( int _i189 = 0; _i189 < _map188.Count; ++_i189)
                {
                  int _key190;
                  List<ChainAttack> _val191;
                  _key190 = iprot.ReadI32();
                  {
                    _val191 = new List<ChainAttack>();
                    TList _list192 = iprot.ReadListBegin();
                    for( int _i193 = 0; _i193 < _list192.Count; ++_i193)
                    {
                      ChainAttack _elem194;
                      _elem194 = new ChainAttack();
                      _elem194.Read(iprot);
                      _val191.Add(_elem194);
                    }
                    iprot.ReadListEnd();
                  }
                  ChainAttacks[_key190] = _val191;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 45:
            if (field.Type == TType.Map) {
              {
                // The only field with a map inside a map: each outer string key is followed by a
                // complete inner map.
                EnemyTuning = new Dictionary<string, Dictionary<string, string>>();
                TMap _map195 = iprot.ReadMapBegin();
                for( int _i196 = 0; _i196 < _map195.Count; ++_i196)
                {
                  string _key197;
                  Dictionary<string, string> _val198;
                  _key197 = iprot.ReadString();
                  {
                    _val198 = new Dictionary<string, string>();
                    // The inner map header carries its own count, separate from the outer one, and
                    // both loops must run to their counts to keep the stream aligned.
                    TMap _map199 = iprot.ReadMapBegin();
                    for( int _i200 = 0; _i200 < _map199.Count; ++_i200)
                    {
                      string _key201;
                      string _val202;
                      _key201 = iprot.ReadString();
                      _val202 = iprot.ReadString();
                      // Within one enemy's inner map, a repeated name overwrites its earlier
                      // value.
                      _val198[_key201] = _val202;
                    }
                    iprot.ReadMapEnd();
                  }
                  EnemyTuning[_key197] = _val198;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            // Ids outside 1 to 45 are skipped whole; Skip also walks nested containers, so the
            // next header is read from the right position.
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Emits field ids 1 to 45 in order. Each container header carries the Count taken just before
    /// its entries are written, so a collection must not change while Write runs, or the header and
    /// the entries would disagree.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("DataModel");
      oprot.WriteStructBegin(struc);
      // One TField is reused, and every block sets Name, Type and ID again before WriteFieldBegin.
      TField field = new TField();
      // Version is a value type, so its flag alone decides whether it is sent.
      if (__isset.version) {
        field.Name = "version";
        field.Type = TType.I64;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Version);
        oprot.WriteFieldEnd();
      }
      // A Config that is flagged but null is left out; otherwise it writes itself as a nested
      // struct, stop marker included.
      if (Config != null && __isset.config) {
        field.Name = "config";
        field.Type = TType.Struct;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        Config.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Affinity != null && __isset.affinity) {
        field.Name = "affinity";
        field.Type = TType.Map;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          // The header declares I32 keys, struct values and the entry count that a reader will
          // loop over.
          oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, Affinity.Count));
          // Entries go out in the dictionary's enumeration order, which is not sorted by key; each
          // value is fetched by key and must be non-null because Write is called on it.
          foreach (int _iter203 in Affinity.Keys)
          {
            oprot.WriteI32(_iter203);
            Affinity[_iter203].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Armor follows the int-key, struct-value shape of field 3.
      if (Armor != null && __isset.armor) {
        field.Name = "armor";
        field.Type = TType.Map;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, Armor.Count));
          foreach (int _iter204 in Armor.Keys)
          {
            oprot.WriteI32(_iter204);
            Armor[_iter204].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // String keys are written with WriteString before each StoreItemTagText.
      if (AscBonus != null && __isset.ascBonus) {
        field.Name = "ascBonus";
        field.Type = TType.Map;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, AscBonus.Count));
          foreach (string _iter205 in AscBonus.Keys)
          {
            oprot.WriteString(_iter205);
            AscBonus[_iter205].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Boss entries follow the int-key, struct-value shape.
      if (Bosses != null && __isset.bosses) {
        field.Name = "bosses";
        field.Type = TType.Map;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, Bosses.Count));
          foreach (int _iter206 in Bosses.Keys)
          {
            oprot.WriteI32(_iter206);
            Bosses[_iter206].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (CampaignGifts != null && __isset.campaignGifts) {
        field.Name = "campaignGifts";
        field.Type = TType.Map;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        {
          // The value type is List, so each key below is followed by a complete list.
          oprot.WriteMapBegin(new TMap(TType.String, TType.List, CampaignGifts.Count));
          foreach (string _iter207 in CampaignGifts.Keys)
          {
            oprot.WriteString(_iter207);
            {
              // Each key's list gets its own header with its own count, so every list value must
              // be non-null.
              oprot.WriteListBegin(new TList(TType.Struct, CampaignGifts[_iter207].Count));
              foreach (CampaignGift _iter208 in CampaignGifts[_iter207])
              {
                _iter208.Write(oprot);
              }
              oprot.WriteListEnd();
            }
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Group entries follow the int-key, struct-value shape.
      if (CharacterGroupMaster != null && __isset.characterGroupMaster) {
        field.Name = "characterGroupMaster";
        field.Type = TType.Map;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, CharacterGroupMaster.Count));
          foreach (int _iter209 in CharacterGroupMaster.Keys)
          {
            oprot.WriteI32(_iter209);
            CharacterGroupMaster[_iter209].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Evolution rows are written per key in list order, which is the order Read restores.
      if (CharacterLevelEvolution != null && __isset.characterLevelEvolution) {
        field.Name = "characterLevelEvolution";
        field.Type = TType.Map;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.List, CharacterLevelEvolution.Count));
          foreach (int _iter210 in CharacterLevelEvolution.Keys)
          {
            oprot.WriteI32(_iter210);
            {
              oprot.WriteListBegin(new TList(TType.Struct, CharacterLevelEvolution[_iter210].Count));
              foreach (CharacterLevelEvolution _iter211 in CharacterLevelEvolution[_iter210])
              {
                _iter211.Write(oprot);
              }
              oprot.WriteListEnd();
            }
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Character entries follow the int-key, struct-value shape.
      if (Characters != null && __isset.characters) {
        field.Name = "characters";
        field.Type = TType.Map;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, Characters.Count));
          foreach (int _iter212 in Characters.Keys)
          {
            oprot.WriteI32(_iter212);
            Characters[_iter212].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (CharacterXP != null && __isset.characterXP) {
        field.Name = "characterXP";
        field.Type = TType.List;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        {
          // Rows go out in list order, preserving the positions GetLevelForXp reads as levels.
          oprot.WriteListBegin(new TList(TType.Struct, CharacterXP.Count));
          foreach (CharacterXP _iter213 in CharacterXP)
          {
            _iter213.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Cinematic entries follow the int-key, struct-value shape, each writing only its own
      // flagged fields.
      if (Cinematics != null && __isset.cinematics) {
        field.Name = "cinematics";
        field.Type = TType.Map;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, Cinematics.Count));
          foreach (int _iter214 in Cinematics.Keys)
          {
            oprot.WriteI32(_iter214);
            Cinematics[_iter214].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Enemy entries follow the int-key, struct-value shape.
      if (Enemies != null && __isset.enemies) {
        field.Name = "enemies";
        field.Type = TType.Map;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, Enemies.Count));
          foreach (int _iter215 in Enemies.Keys)
          {
            oprot.WriteI32(_iter215);
            Enemies[_iter215].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // EnemyAsset entries follow the int-key, struct-value shape.
      if (EnemyAssets != null && __isset.enemyAssets) {
        field.Name = "enemyAssets";
        field.Type = TType.Map;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, EnemyAssets.Count));
          foreach (int _iter216 in EnemyAssets.Keys)
          {
            oprot.WriteI32(_iter216);
            EnemyAssets[_iter216].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Events are written under their dictionary keys, not under their EventId values.
      if (EventMaster != null && __isset.eventMaster) {
        field.Name = "eventMaster";
        field.Type = TType.Map;
        field.ID = 15;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, EventMaster.Count));
          foreach (int _iter217 in EventMaster.Keys)
          {
            oprot.WriteI32(_iter217);
            EventMaster[_iter217].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Per-event reward lists use the map-of-lists shape of field 7.
      if (EventPointRewards != null && __isset.eventPointRewards) {
        field.Name = "eventPointRewards";
        field.Type = TType.Map;
        field.ID = 16;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.List, EventPointRewards.Count));
          foreach (int _iter218 in EventPointRewards.Keys)
          {
            oprot.WriteI32(_iter218);
            {
              oprot.WriteListBegin(new TList(TType.Struct, EventPointRewards[_iter218].Count));
              foreach (EventPointRewards _iter219 in EventPointRewards[_iter218])
              {
                _iter219.Write(oprot);
              }
              oprot.WriteListEnd();
            }
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // GachaBucket lists use the map-of-lists shape.
      if (GachaBucket != null && __isset.gachaBucket) {
        field.Name = "gachaBucket";
        field.Type = TType.Map;
        field.ID = 17;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.List, GachaBucket.Count));
          foreach (int _iter220 in GachaBucket.Keys)
          {
            oprot.WriteI32(_iter220);
            {
              oprot.WriteListBegin(new TList(TType.Struct, GachaBucket[_iter220].Count));
              foreach (GachaBucket _iter221 in GachaBucket[_iter220])
              {
                _iter221.Write(oprot);
              }
              oprot.WriteListEnd();
            }
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // GachaExtra lists use the map-of-lists shape.
      if (GachaExtra != null && __isset.gachaExtra) {
        field.Name = "gachaExtra";
        field.Type = TType.Map;
        field.ID = 18;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.List, GachaExtra.Count));
          foreach (int _iter222 in GachaExtra.Keys)
          {
            oprot.WriteI32(_iter222);
            {
              oprot.WriteListBegin(new TList(TType.Struct, GachaExtra[_iter222].Count));
              foreach (GachaExtra _iter223 in GachaExtra[_iter222])
              {
                _iter223.Write(oprot);
              }
              oprot.WriteListEnd();
            }
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // GachaOffer entries follow the int-key, struct-value shape.
      if (GachaOffers != null && __isset.gachaOffers) {
        field.Name = "gachaOffers";
        field.Type = TType.Map;
        field.ID = 19;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, GachaOffers.Count));
          foreach (int _iter224 in GachaOffers.Keys)
          {
            oprot.WriteI32(_iter224);
            GachaOffers[_iter224].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Gacha entries follow the int-key, struct-value shape.
      if (Gachas != null && __isset.gachas) {
        field.Name = "gachas";
        field.Type = TType.Map;
        field.ID = 20;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, Gachas.Count));
          foreach (int _iter225 in Gachas.Keys)
          {
            oprot.WriteI32(_iter225);
            Gachas[_iter225].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // GachaWeight lists use the map-of-lists shape.
      if (GachaWeight != null && __isset.gachaWeight) {
        field.Name = "gachaWeight";
        field.Type = TType.Map;
        field.ID = 21;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.List, GachaWeight.Count));
          foreach (int _iter226 in GachaWeight.Keys)
          {
            oprot.WriteI32(_iter226);
            {
              oprot.WriteListBegin(new TList(TType.Struct, GachaWeight[_iter226].Count));
              foreach (GachaWeight _iter227 in GachaWeight[_iter226])
              {
                _iter227.Write(oprot);
              }
              oprot.WriteListEnd();
            }
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // A flat list written in its current order.
      if (GearLevelUp != null && __isset.gearLevelUp) {
        field.Name = "gearLevelUp";
        field.Type = TType.List;
        field.ID = 22;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, GearLevelUp.Count));
          foreach (GearLevelUp _iter228 in GearLevelUp)
          {
            _iter228.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Mod definitions follow the int-key, struct-value shape.
      if (GearMods != null && __isset.gearMods) {
        field.Name = "gearMods";
        field.Type = TType.Map;
        field.ID = 23;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, GearMods.Count));
          foreach (int _iter229 in GearMods.Keys)
          {
            oprot.WriteI32(_iter229);
            GearMods[_iter229].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // String keys are written with WriteString before each GiftingCampaign.
      if (GiftingCampaigns != null && __isset.giftingCampaigns) {
        field.Name = "giftingCampaigns";
        field.Type = TType.Map;
        field.ID = 24;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, GiftingCampaigns.Count));
          foreach (string _iter230 in GiftingCampaigns.Keys)
          {
            oprot.WriteString(_iter230);
            GiftingCampaigns[_iter230].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Item entries follow the int-key, struct-value shape.
      if (Items != null && __isset.items) {
        field.Name = "items";
        field.Type = TType.Map;
        field.ID = 25;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, Items.Count));
          foreach (int _iter231 in Items.Keys)
          {
            oprot.WriteI32(_iter231);
            Items[_iter231].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Tier lists keep their stored order on the wire, not the MinRank order that
      // LeaderboardTiersList produces.
      if (LeaderboardTiers != null && __isset.leaderboardTiers) {
        field.Name = "leaderboardTiers";
        field.Type = TType.Map;
        field.ID = 26;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.List, LeaderboardTiers.Count));
          foreach (int _iter232 in LeaderboardTiers.Keys)
          {
            oprot.WriteI32(_iter232);
            {
              oprot.WriteListBegin(new TList(TType.Struct, LeaderboardTiers[_iter232].Count));
              foreach (LeaderboardTier _iter233 in LeaderboardTiers[_iter232])
              {
                _iter233.Write(oprot);
              }
              oprot.WriteListEnd();
            }
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // A flat list written in its current order.
      if (LocalNotifications != null && __isset.localNotifications) {
        field.Name = "localNotifications";
        field.Type = TType.List;
        field.ID = 27;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, LocalNotifications.Count));
          foreach (LocalNotification _iter234 in LocalNotifications)
          {
            _iter234.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Map entries follow the int-key, struct-value shape.
      if (Maps != null && __isset.maps) {
        field.Name = "maps";
        field.Type = TType.Map;
        field.ID = 28;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, Maps.Count));
          foreach (int _iter235 in Maps.Keys)
          {
            oprot.WriteI32(_iter235);
            Maps[_iter235].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Mission entries follow the int-key, struct-value shape.
      if (Missions != null && __isset.missions) {
        field.Name = "missions";
        field.Type = TType.Map;
        field.ID = 29;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, Missions.Count));
          foreach (int _iter236 in Missions.Keys)
          {
            oprot.WriteI32(_iter236);
            Missions[_iter236].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // News entries go out in list order, which decides ties in GetCurrentNews after a reread.
      if (News != null && __isset.news) {
        field.Name = "news";
        field.Type = TType.List;
        field.ID = 30;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, News.Count));
          foreach (News _iter237 in News)
          {
            _iter237.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Objective entries follow the int-key, struct-value shape.
      if (Objectives != null && __isset.objectives) {
        field.Name = "objectives";
        field.Type = TType.Map;
        field.ID = 31;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, Objectives.Count));
          foreach (int _iter238 in Objectives.Keys)
          {
            oprot.WriteI32(_iter238);
            Objectives[_iter238].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // A flat list of PlayerRelation entries written in order.
      if (PlayerRelations != null && __isset.playerRelations) {
        field.Name = "playerRelations";
        field.Type = TType.List;
        field.ID = 32;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, PlayerRelations.Count));
          foreach (PlayerRelation _iter239 in PlayerRelations)
          {
            _iter239.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // A flat list of PromoButton entries written in order.
      if (PromoButtons != null && __isset.promoButtons) {
        field.Name = "promoButtons";
        field.Type = TType.List;
        field.ID = 33;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, PromoButtons.Count));
          foreach (PromoButton _iter240 in PromoButtons)
          {
            _iter240.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // A flat list of Promo entries written in order.
      if (Promos != null && __isset.promos) {
        field.Name = "promos";
        field.Type = TType.List;
        field.ID = 34;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, Promos.Count));
          foreach (Promo _iter241 in Promos)
          {
            _iter241.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Score-tier lists are written in stored order; ScoreToPointList sorts them only when it
      // reads them.
      if (ScoreToPoints != null && __isset.scoreToPoints) {
        field.Name = "scoreToPoints";
        field.Type = TType.Map;
        field.ID = 35;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.List, ScoreToPoints.Count));
          foreach (int _iter242 in ScoreToPoints.Keys)
          {
            oprot.WriteI32(_iter242);
            {
              oprot.WriteListBegin(new TList(TType.Struct, ScoreToPoints[_iter242].Count));
              foreach (ScoreToPoints _iter243 in ScoreToPoints[_iter242])
              {
                _iter243.Write(oprot);
              }
              oprot.WriteListEnd();
            }
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Store items follow the int-key, struct-value shape.
      if (Store != null && __isset.store) {
        field.Name = "store";
        field.Type = TType.Map;
        field.ID = 36;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, Store.Count));
          foreach (int _iter244 in Store.Keys)
          {
            oprot.WriteI32(_iter244);
            Store[_iter244].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // StoreBundleItem lists use the map-of-lists shape.
      if (StoreBundles != null && __isset.storeBundles) {
        field.Name = "storeBundles";
        field.Type = TType.Map;
        field.ID = 37;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.List, StoreBundles.Count));
          foreach (int _iter245 in StoreBundles.Keys)
          {
            oprot.WriteI32(_iter245);
            {
              oprot.WriteListBegin(new TList(TType.Struct, StoreBundles[_iter245].Count));
              foreach (StoreBundleItem _iter246 in StoreBundles[_iter245])
              {
                _iter246.Write(oprot);
              }
              oprot.WriteListEnd();
            }
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // StoreCategory entries follow the int-key, struct-value shape.
      if (StoreCategories != null && __isset.storeCategories) {
        field.Name = "storeCategories";
        field.Type = TType.Map;
        field.ID = 38;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, StoreCategories.Count));
          foreach (int _iter247 in StoreCategories.Keys)
          {
            oprot.WriteI32(_iter247);
            StoreCategories[_iter247].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // String keys are written with WriteString before each TutorialLink.
      if (TutorialLinks != null && __isset.tutorialLinks) {
        field.Name = "tutorialLinks";
        field.Type = TType.Map;
        field.ID = 39;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, TutorialLinks.Count));
          foreach (string _iter248 in TutorialLinks.Keys)
          {
            oprot.WriteString(_iter248);
            TutorialLinks[_iter248].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // TutorialTextEntry entries follow the int-key, struct-value shape.
      if (TutorialText != null && __isset.tutorialText) {
        field.Name = "tutorialText";
        field.Type = TType.Map;
        field.ID = 40;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, TutorialText.Count));
          foreach (int _iter249 in TutorialText.Keys)
          {
            oprot.WriteI32(_iter249);
            TutorialText[_iter249].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Melee weapons follow the int-key, struct-value shape.
      if (WeaponsMelee != null && __isset.weaponsMelee) {
        field.Name = "weaponsMelee";
        field.Type = TType.Map;
        field.ID = 41;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, WeaponsMelee.Count));
          foreach (int _iter250 in WeaponsMelee.Keys)
          {
            oprot.WriteI32(_iter250);
            WeaponsMelee[_iter250].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Ranged weapons follow the int-key, struct-value shape.
      if (WeaponsRanged != null && __isset.weaponsRanged) {
        field.Name = "weaponsRanged";
        field.Type = TType.Map;
        field.ID = 42;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, WeaponsRanged.Count));
          foreach (int _iter251 in WeaponsRanged.Keys)
          {
            oprot.WriteI32(_iter251);
            WeaponsRanged[_iter251].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Reward lists per tier id use the map-of-lists shape.
      if (LeaderboardRewards != null && __isset.leaderboardRewards) {
        field.Name = "leaderboardRewards";
        field.Type = TType.Map;
        field.ID = 43;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.List, LeaderboardRewards.Count));
          foreach (int _iter252 in LeaderboardRewards.Keys)
          {
            oprot.WriteI32(_iter252);
            {
              oprot.WriteListBegin(new TList(TType.Struct, LeaderboardRewards[_iter252].Count));
              foreach (LeaderboardReward _iter253 in LeaderboardRewards[_iter252])
              {
                _iter253.Write(oprot);
              }
              oprot.WriteListEnd();
            }
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Chain-attack step lists keep their stored order, which is the order ChainAttackFor
      // searches after a reread.
      if (ChainAttacks != null && __isset.chainAttacks) {
        field.Name = "chainAttacks";
        field.Type = TType.Map;
        field.ID = 44;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.List, ChainAttacks.Count));
          foreach (int _iter254 in ChainAttacks.Keys)
          {
            oprot.WriteI32(_iter254);
            {
              oprot.WriteListBegin(new TList(TType.Struct, ChainAttacks[_iter254].Count));
              foreach (ChainAttack _iter255 in ChainAttacks[_iter254])
              {
                _iter255.Write(oprot);
              }
              oprot.WriteListEnd();
            }
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (EnemyTuning != null && __isset.enemyTuning) {
        field.Name = "enemyTuning";
        field.Type = TType.Map;
        field.ID = 45;
        oprot.WriteFieldBegin(field);
        {
          // The outer header declares Map values, so each enemy key is followed by a complete
          // inner map.
          oprot.WriteMapBegin(new TMap(TType.String, TType.Map, EnemyTuning.Count));
          foreach (string _iter256 in EnemyTuning.Keys)
          {
            oprot.WriteString(_iter256);
            {
              // Each inner map gets its own String-to-String header with that enemy's entry count.
              oprot.WriteMapBegin(new TMap(TType.String, TType.String, EnemyTuning[_iter256].Count));
              foreach (string _iter257 in EnemyTuning[_iter256].Keys)
              {
                oprot.WriteString(_iter257);
                // Each value is fetched by both keys inside the inner enumeration, so the inner
                // dictionary must not change during the loop.
                oprot.WriteString(EnemyTuning[_iter256][_iter257]);
              }
              oprot.WriteMapEnd();
            }
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Read's loop stops on this marker; without it, a reader would consume the next struct's
      // bytes as fields.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints Version, then the string form of each property whatever its flag. A null table
    /// appends nothing, and a dictionary or list prints its type name rather than its entries, so
    /// the output shows which tables are present, not what they hold.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("DataModel(");
      __sb.Append("Version: ");
      __sb.Append(Version);
      __sb.Append(",Config: ");
      // Config is appended through its own ToString, so its fields do appear in the text.
      __sb.Append(Config);
      __sb.Append(",Affinity: ");
      __sb.Append(Affinity);
      __sb.Append(",Armor: ");
      __sb.Append(Armor);
      __sb.Append(",AscBonus: ");
      __sb.Append(AscBonus);
      __sb.Append(",Bosses: ");
      __sb.Append(Bosses);
      __sb.Append(",CampaignGifts: ");
      __sb.Append(CampaignGifts);
      __sb.Append(",CharacterGroupMaster: ");
      __sb.Append(CharacterGroupMaster);
      __sb.Append(",CharacterLevelEvolution: ");
      __sb.Append(CharacterLevelEvolution);
      __sb.Append(",Characters: ");
      __sb.Append(Characters);
      __sb.Append(",CharacterXP: ");
      __sb.Append(CharacterXP);
      __sb.Append(",Cinematics: ");
      __sb.Append(Cinematics);
      __sb.Append(",Enemies: ");
      __sb.Append(Enemies);
      __sb.Append(",EnemyAssets: ");
      __sb.Append(EnemyAssets);
      __sb.Append(",EventMaster: ");
      __sb.Append(EventMaster);
      __sb.Append(",EventPointRewards: ");
      __sb.Append(EventPointRewards);
      __sb.Append(",GachaBucket: ");
      __sb.Append(GachaBucket);
      __sb.Append(",GachaExtra: ");
      __sb.Append(GachaExtra);
      __sb.Append(",GachaOffers: ");
      __sb.Append(GachaOffers);
      __sb.Append(",Gachas: ");
      __sb.Append(Gachas);
      __sb.Append(",GachaWeight: ");
      __sb.Append(GachaWeight);
      __sb.Append(",GearLevelUp: ");
      __sb.Append(GearLevelUp);
      __sb.Append(",GearMods: ");
      __sb.Append(GearMods);
      __sb.Append(",GiftingCampaigns: ");
      __sb.Append(GiftingCampaigns);
      __sb.Append(",Items: ");
      __sb.Append(Items);
      __sb.Append(",LeaderboardTiers: ");
      __sb.Append(LeaderboardTiers);
      __sb.Append(",LocalNotifications: ");
      __sb.Append(LocalNotifications);
      __sb.Append(",Maps: ");
      __sb.Append(Maps);
      __sb.Append(",Missions: ");
      __sb.Append(Missions);
      __sb.Append(",News: ");
      __sb.Append(News);
      __sb.Append(",Objectives: ");
      __sb.Append(Objectives);
      __sb.Append(",PlayerRelations: ");
      __sb.Append(PlayerRelations);
      __sb.Append(",PromoButtons: ");
      __sb.Append(PromoButtons);
      __sb.Append(",Promos: ");
      __sb.Append(Promos);
      __sb.Append(",ScoreToPoints: ");
      __sb.Append(ScoreToPoints);
      __sb.Append(",Store: ");
      __sb.Append(Store);
      __sb.Append(",StoreBundles: ");
      __sb.Append(StoreBundles);
      __sb.Append(",StoreCategories: ");
      __sb.Append(StoreCategories);
      __sb.Append(",TutorialLinks: ");
      __sb.Append(TutorialLinks);
      __sb.Append(",TutorialText: ");
      __sb.Append(TutorialText);
      __sb.Append(",WeaponsMelee: ");
      __sb.Append(WeaponsMelee);
      __sb.Append(",WeaponsRanged: ");
      __sb.Append(WeaponsRanged);
      __sb.Append(",LeaderboardRewards: ");
      __sb.Append(LeaderboardRewards);
      __sb.Append(",ChainAttacks: ");
      __sb.Append(ChainAttacks);
      __sb.Append(",EnemyTuning: ");
      // Even this nested map prints only its type name, not the tuning pairs.
      __sb.Append(EnemyTuning);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
