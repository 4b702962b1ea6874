/*
 * Holds a player's profile as a Thrift struct: stats, inventory, equipment per character, mission
 * progress, a currency wallet, offers, a gift inbox and invite stats, plus the helper queries the
 * game runs on them. Read fills the fields from a TProtocol by field ID, and every property setter
 * raises the matching __isset flag. Write emits only fields that are non-null and flagged. The
 * helpers index straight into these collections, so Read or the setters must have populated them
 * first. Character choice is kept in Unity PlayerPrefs, and the currency helpers combine wallet
 * entries with item definitions from DataModelManager and the server time from TimeUtility.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
using ThriftDataModel;
using UnityEngine;


namespace ThriftProtocol
{
    [global::System.Serializable]
    public class UserProfile : TAbstractBase, TBase
    {
        /// <summary>
        /// Largest absolute gap between UserStats.CreatedAt and UserStats.LastLogin that IsNewUser
        /// still treats as a new user. It is in whatever unit those timestamps use.
        /// </summary>
        private const int newUserDelta = 100000;
        /// <summary>
        /// Coroutine that must be started by a MonoBehaviour. It yields on the WWW request until
        /// the download ends, then hands the texture to cb. On an empty URL or a download error it
        /// only logs, so cb is never invoked and callers must not block waiting for it.
        /// </summary>
        public System.Collections.IEnumerator GetUserThumbnail(System.Action<Texture> cb)
        {
            if (string.IsNullOrEmpty(this.UserStats.MobageThumbnailUrl))
            {
                UnityEngine.Debug.LogError("Mobage Thumbnail URL is null");
                yield break;
            }
            var www = new global::UnityEngine.WWW(this.UserStats.MobageThumbnailUrl);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                cb(www.texture);
            }
            else
            {
                UnityEngine.Debug.LogError("Mobage Thumbnail URL error: " + www.error);
            }
        }
        /// <summary>
        /// Uses the mission's star count as the objective index. With 0 stars you get ObjectiveId1,
        /// with 1 star ObjectiveId2, with 2 stars ObjectiveId3, and with 3 or more stars
        /// ObjectiveForMission returns -1. A null map or a mission with no entry counts as index 0.
        /// </summary>
        public int CurrentObjectiveForMission(ThriftDataModel.Mission missionDef)
        {
            int objectiveIndex = 0;
            if (MissionProgress != null && MissionProgress.ContainsKey(missionDef.MissionId))
            {
                objectiveIndex = MissionProgress[missionDef.MissionId].Stars;
            }
            return ObjectiveForMission(missionDef,objectiveIndex);
        }
        /// <summary>
        /// Returns the recorded high score, or 0 when the mission has no progress entry. Unlike
        /// CurrentObjectiveForMission, this does not check MissionProgress for null, so the map
        /// must already be set.
        /// </summary>
        public int ScoreForMission(int missionId)
        {
            if (MissionProgress.ContainsKey(missionId))
            {
                return MissionProgress[missionId].HighScore;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Only indices 0, 1 and 2 map to objective IDs. Every other index, negative ones included,
        /// yields -1.
        /// </summary>
        public int ObjectiveForMission(ThriftDataModel.Mission missionDef,int objectiveIndex)
        {
            int id = 999;
            switch (objectiveIndex)
            {
                case 0:
                    id = missionDef.ObjectiveId1; 
                    break;

                case 1:
                    id = missionDef.ObjectiveId2; 
                    break;

                case 2:
                    id = missionDef.ObjectiveId3; 
                    break;

                default:
                    id = -1;
                    break;
            }
            return id;
        }

        /// <summary>
        /// Gives 0 for a mission with no progress entry, so unplayed missions and missions without
        /// stars look the same.
        /// </summary>
        public int StarsEarnedForMission(int missionId)
        {
            return MissionProgress.ContainsKey(missionId) ? MissionProgress[missionId].Stars : 0;
        }

        /// <summary>
        /// Sums Stars over every progress entry, giving 0 for an empty map. For example, entries
        /// with 3, 2 and 0 stars total 5.
        /// </summary>
        public int TotalStarsEarned()
        {
            int starsEarned = 0;
            foreach (var pair in MissionProgress)
            {
                starsEarned += pair.Value.Stars;
            }
            return starsEarned;
        }

        /// <summary>
        /// Returns true when there is no progress at all. When an entry with key 9999 exists, it
        /// returns true only if the stars across all entries total 3 or fewer. For example, key
        /// 9999 with 3 stars alone gives true, but adding another mission with 1 star makes 4 and
        /// gives false. With any other progress and no 9999 key, it returns false.
        /// </summary>
        public bool IsFirstMissionUnlockedWithZeroStars()
        {
            if (MissionProgress.Count == 0)
            {
                return true;
            }
            if (MissionProgress.ContainsKey(9999))
            {
                return TotalStarsEarned() <= 3;
            }
            return false;
        }

        /// <summary>
        /// Treats the tutorial as complete once more than one mission has a progress entry. An
        /// empty map or a single entry returns false.
        /// </summary>
        public bool IsTutorialComplete()
        {
            return MissionProgress.Count > 1;
        }

        /// <summary>
        /// Scans a snapshot of the entries for the largest FinishedAt. The comparison is strict, so
        /// on a tie the first entry enumerated wins. Entries with FinishedAt of 0 or less never
        /// win, so the result is -1 when nothing has a positive finish time.
        /// </summary>
        public int LastCompletedMissionId
        {
            get
            {
                MissionState lastCompleted = null;
                long largestFinishedAt = 0;
                foreach (var mission in MissionProgress.Values.ToList())
                {
                    if (mission.FinishedAt > largestFinishedAt)
                    {
                        lastCompleted = mission;
                        largestFinishedAt = mission.FinishedAt;
                    }
                }
                if (lastCompleted != null)
                {
                    return lastCompleted.MissionId;
                }
                return -1;
            }
        }
        /// <summary>
        /// Returns null for an instance ID not present in the inventory's character map.
        /// </summary>
        public Character CharacterForId(string id)
        {
            return Inventory.CharacterMap.ContainsKey(id) ? Inventory.CharacterMap[id] : null;
        }
        /// <summary>
        /// Returns -1 instead of throwing when the character instance ID is unknown.
        /// </summary>
        public int DefinitionIdForCharacter(string id)
        {
            return Inventory.CharacterMap.ContainsKey(id) ? Inventory.CharacterMap[id].DefinitionId : -1;
        }

        /// <summary>
        /// Returns the character whose instance ID is stored in PlayerPrefs. If the key is missing,
        /// empty, or names a character no longer in the inventory, it falls back to the first key
        /// the character map enumerates. It writes that key back and saves, so later reads return
        /// the same character. Reading this property can therefore write to PlayerPrefs.
        /// </summary>
        public Character CurrentCharacter
        {
            get
            {
                if (PlayerPrefs.HasKey(Constants.PlayerPrefKeys.CurrentCharacter))
                {
                    var storedString = PlayerPrefs.GetString(Constants.PlayerPrefKeys.CurrentCharacter);
                    if (!string.IsNullOrEmpty(storedString) && Inventory.CharacterMap.ContainsKey(storedString))
                    {
                        return Inventory.CharacterMap[storedString];                                    
                    }
                }

                // Falls back to the first key in enumeration order. The map needs at least one
                // character here.
                var defaultID = Inventory.CharacterMap.Keys.ToArray()[0];
                PlayerPrefs.SetString(Constants.PlayerPrefKeys.CurrentCharacter, defaultID);
                PlayerPrefs.Save();
                return Inventory.CharacterMap[defaultID];
            }
        }

        /// <summary>
        /// Linear scan that returns the first character in enumeration order with the given
        /// definition ID, or the string "unknown" when none matches.
        /// </summary>
        public string CharacterInstanceIdForCharachterDefinitionId(int characterDefinitionId)
        {
            var characterInstanceId = "unknown";
            foreach(var pair in Inventory.CharacterMap)
            {
                if (pair.Value.DefinitionId == characterDefinitionId)
                {
                    characterInstanceId = pair.Value.InstanceId;
                    break;
                }
            }
            return characterInstanceId;
        }
        
        /// <summary>
        /// Resolves the selected character through CurrentCharacter, so it has the same PlayerPrefs
        /// fallback and write, then maps its instance ID back to a definition ID.
        /// </summary>
        public int CurrentCharacterDefinitionId()
        {
            var currentId = this.CurrentCharacter.InstanceId;
            return this.DefinitionIdForCharacter(currentId);
        }
        public int CharacterCount
        {
            get
            {
                return Inventory.CharacterMap.Count;
            }
        }

        /// <summary>
        /// Returns null when the armor instance ID is not in the inventory. The melee and ranged
        /// lookups below follow the same pattern.
        /// </summary>
        public Armor ArmorForId(string id)
        {
            return Inventory.ArmorMap.ContainsKey(id) ? Inventory.ArmorMap[id] : null;
        }

        public MeleeWeapon MeleeWeaponForId(string id)
        {
            return Inventory.MeleeWeaponMap.ContainsKey(id) ? Inventory.MeleeWeaponMap[id] : null;
        }

        public RangedWeapon RangedWeaponForId(string id)
        {
            return Inventory.RangedWeaponMap.ContainsKey(id) ? Inventory.RangedWeaponMap[id] : null;
        }

        /// <summary>
        /// Returns -1 for an unknown armor instance ID, matching the other Definition lookups.
        /// </summary>
        public int DefinitionForArmor(string id)
        {
            return Inventory.ArmorMap.ContainsKey(id) ? Inventory.ArmorMap[id].DefinitionId : -1;
        }

        public int DefinitionForMeleeWeapon(string id)
        {
            return Inventory.MeleeWeaponMap.ContainsKey(id) ? Inventory.MeleeWeaponMap[id].DefinitionId : -1;
        }

        public int DefinitionForRangedWeapon(string id)
        {
            return Inventory.RangedWeaponMap.ContainsKey(id) ? Inventory.RangedWeaponMap[id].DefinitionId : -1;
        }

        /// <summary>
        /// Compares the character's equipped melee slot with SharedConstants.DefaultGearId. The
        /// dictionary indexer throws KeyNotFoundException if the character has no equipment entry,
        /// and the same holds for the ranged and armor checks below.
        /// </summary>
        public bool IsDefaultMeleeEquipped(string id)
        {
            return EquipmentByCharacterId[id].EquippedMeleeWeapon == SharedConstants.DefaultGearId;
        }
        public bool IsDefaultRangedEquipped(string id)
        {
            return EquipmentByCharacterId[id].EquippedRangedWeapon == SharedConstants.DefaultGearId;
        }
        public bool IsDefaultArmorEquipped(string id)
        {
            return EquipmentByCharacterId[id].EquippedArmor == SharedConstants.DefaultGearId;
        }

        /// <summary>
        /// Equipment of the character chosen by CurrentCharacter. It may trigger that property's
        /// PlayerPrefs fallback and requires an equipment entry for the chosen instance ID.
        /// </summary>
        public EquippedGear CurrentCharacterEquipment
        {
            get
            {
                return EquipmentByCharacterId[CurrentCharacter.InstanceId];
            }
        }
        /// <summary>
        /// Returns the instance ID stored in the character's melee slot, which can be compared with
        /// SharedConstants.DefaultGearId as the IsDefault checks do.
        /// </summary>
        public string MeleeWeaponInstanceIdForCharacterInstanceId(string characterInstanceId)
        {
            return EquipmentByCharacterId[characterInstanceId].EquippedMeleeWeapon;
        }
        public string RangedWeaponInstanceIdForCharacterInstanceId(string characterInstanceId)
        {
            return EquipmentByCharacterId[characterInstanceId].EquippedRangedWeapon;
        }
        public string ArmorInstanceIdForCharacterInstanceId(string characterInstanceId)
        {
            return EquipmentByCharacterId[characterInstanceId].EquippedArmor;
        }
        /// <summary>
        /// Returns the first ranged weapon instance whose definition matches, or "unknown". The
        /// melee and armor versions below work the same way.
        /// </summary>
        public string RangedWeaponInstanceIdForDefinitionId(int RangedWeaponDefinitionId)
        {
            var rangedWeaponInstanceId = "unknown";
            foreach(var pair in Inventory.RangedWeaponMap)
            {
                if (pair.Value.DefinitionId == RangedWeaponDefinitionId)
                {
                    rangedWeaponInstanceId = pair.Value.InstanceId;
                    break;
                }  
            }
            return rangedWeaponInstanceId;
        }
        public string MeleeWeaponInstanceIdForDefinitionId(int MeleeWeaponDefinitionId)
        {
            var meleeWeaponInstanceId = "unknown";
            foreach(var pair in Inventory.MeleeWeaponMap)
            {
                if (pair.Value.DefinitionId == MeleeWeaponDefinitionId)
                {
                    meleeWeaponInstanceId = pair.Value.InstanceId;
                    break;
                }  
            }
            return meleeWeaponInstanceId;
        }

        public string ArmorInstanceIdForDefinitionId(int ArmorDefinitionId)
        {
            var armorInstanceId = "unknown";
            foreach(var pair in Inventory.ArmorMap)
            {
                if (pair.Value.DefinitionId == ArmorDefinitionId)
                {
                    armorInstanceId = pair.Value.InstanceId;
                    break;
                }  
            }
            return armorInstanceId;
        }
        /// <summary>
        /// List.Find takes the first wallet entry whose CurrencyName matches exactly. A missing
        /// currency logs a warning and reads as a balance of 0.
        /// </summary>
        public int GetCurrencyCount(string toFind)
        {
            var wallet = this.Wallet.Find(x => x.CurrencyName == toFind);
            if (wallet != null)
            {
                return wallet.Balance;
            }
            else
            {
                UnityEngine.Debug.LogWarning ("Can not find currency by name " + toFind);
                return 0;
            }
        }
        /// <summary>
        /// Adds the recharge accrued since the wallet's last recharge to the stored balance, then
        /// caps the sum at the item's MaxValue. For example, a balance of 5, 130 time units elapsed
        /// and a RechargeRate of 60 give 130/60, truncated to 2. That makes 7, and min(7, 10) is 7.
        /// A stored balance of 9 would give 11, capped to 10. When no item is passed, the
        /// definition is looked up by name.
        /// </summary>
        public int CurrentEnergon(Item currency=null)
        {
            if (currency == null)
            {
                currency = DataModelManager.Instance.DataModel.ItemForName("energon");
            }
            if (currency != null)
            {
                var wallet = this.Wallet.Find(x => x.CurrencyName == currency.Name);
                var amountInWallet = wallet.Balance;
                var amountRecharged = 0;
                float timeSinceRecharge = TimeUtility.ServerTs - wallet.LastRechargeTimestamp;
                // The cast truncates, so partial progress toward the next unit is not counted
                // until a whole RechargeRate interval has passed.
                amountRecharged = (int)(timeSinceRecharge / currency.RechargeRate);
                return Mathf.Min(amountInWallet + amountRecharged, currency.MaxValue);
            }
            else
            {
                // Without an item definition, it logs an error and returns a fixed constant
                // instead of a computed balance.
                UnityEngine.Debug.LogError("Could not find energon currency in DataModelManager.Instance.DataModel.Items");
                return 8675309;
            }
        }

        /// <summary>
        /// Returns the current amount as a fraction of MaxValue, for example 7 of 10 gives 0.7. The
        /// amount is read from the profile held by UserProfileManager.Instance, not through this
        /// instance.
        /// </summary>
        public float NormalizedCurrentEnergon(Item energonItem)
        {
            if (energonItem == null)
            {
                energonItem = DataModelManager.Instance.DataModel.ItemForName("energon");
            }
            int energon = UserProfileManager.Instance.UserProfile.CurrentEnergon(energonItem);
            var maxEnergon = energonItem.MaxValue;
            return ((float)energon / (float)maxEnergon);
        }

        /// <summary>
        /// Raw time since the wallet's last recharge timestamp, using the same subtraction as
        /// CurrentEnergon. It returns 0 when the item definition cannot be found.
        /// </summary>
        public float TimeDifferenceFromLastRecharge()
        {
            var currency = DataModelManager.Instance.DataModel.ItemForName("energon");
            if (currency != null)
            {
                var wallet = this.Wallet.Find(x => x.CurrencyName == currency.Name);
                float timeSinceRecharge = TimeUtility.ServerTs - wallet.LastRechargeTimestamp;
                return timeSinceRecharge;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Both of these read named wallet entries through GetCurrencyCount, so a missing entry
        /// reads as 0 with a warning.
        /// </summary>
        public int CurrentStars()
        {
            return GetCurrencyCount("stars");
        }
        public int CurrentGold()
        {
            return GetCurrencyCount("credits");
        }

        /// <summary>
        /// Takes the absolute difference, so the order of the two timestamps does not matter. For
        /// example, created at 1,000,000 and last login at 1,050,000 differ by 50,000, which is
        /// under 100,000, so the user counts as new.
        /// </summary>
        public bool IsNewUser()
        {
            return Mathf.Abs((float)(UserStats.CreatedAt - UserStats.LastLogin)) < newUserDelta;
        }

        /// <summary>
        /// One flag per optional field. Property setters set these and Write checks them. The code
        /// shown never clears them.
        /// </summary>
        [global::System.Serializable]
        public struct Isset 
        {
            public bool userStats;
            public bool inventory;
            public bool equipmentByCharacterId;
            public bool missionProgress;
            public bool wallet;
            public bool gachaOffers;
            public bool giftInbox;
            public bool fbInviteStats;
        }

        /// <summary>
        /// Reads field headers until a Stop field. Each known ID is accepted only with its expected
        /// wire type. Wrong types and unknown IDs, including 6, which has no case, are skipped with
        /// TProtocolUtil.Skip, so unexpected data does not misalign the stream. Each field is
        /// assigned through its property, replacing any previous value and raising its __isset
        /// flag.
        /// </summary>
        public void Read (TProtocol iprot)
        {
            iprot.ReadStructBegin();
            while (true)
            {
                TField field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop) {
                    break;
                }
                switch (field.ID)
                {
                    case 1:
                        if (field.Type == TType.Struct) {
                            UserStats = new UserStats();
                            UserStats.Read(iprot);
                        } else { 
                            TProtocolUtil.Skip(iprot, field.Type);
                        }
                        break;
                    case 2:
                        if (field.Type == TType.Struct) {
                            Inventory = new Inventory();
                            Inventory.Read(iprot);
                        } else { 
                            TProtocolUtil.Skip(iprot, field.Type);
                        }
                        break;
                    case 3:
                        if (field.Type == TType.Map) {
                            {
                                // Each received map starts from a fresh dictionary, so entries
                                // from an earlier value are dropped rather than merged.
                                EquipmentByCharacterId = new Dictionary<string, EquippedGear>();
                                TMap _map232 = iprot.ReadMapBegin();
                                for( int _i233 = 0; _i233 < _map232.Count; ++_i233)
                                {
                                    string _key234;
                                    EquippedGear _val235;
                                    _key234 = iprot.ReadString();
                                    _val235 = new EquippedGear();
                                    _val235.Read(iprot);
                                    // Assigning through the indexer means a duplicate key in the
                                    // stream overwrites the earlier value instead of throwing, as
                                    // Add would. The other maps behave the same way.
                                    EquipmentByCharacterId[_key234] = _val235;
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
                                MissionProgress = new Dictionary<int, MissionState>();
                                TMap _map236 = iprot.ReadMapBegin();
                                for( int _i237 = 0; _i237 < _map236.Count; ++_i237)
                                {
                                    int _key238;
                                    MissionState _val239;
                                    _key238 = iprot.ReadI32();
                                    _val239 = new MissionState();
                                    _val239.Read(iprot);
                                    MissionProgress[_key238] = _val239;
                                }
                                iprot.ReadMapEnd();
                            }
                        } else { 
                            TProtocolUtil.Skip(iprot, field.Type);
                        }
                        break;
                    case 5:
                        if (field.Type == TType.List) {
                            {
                                // Wallet entries are appended in stream order. GetCurrencyCount
                                // and the recharge helpers use the first entry matching a name.
                                Wallet = new List<CurrencyBalance>();
                                TList _list240 = iprot.ReadListBegin();
                                for( int _i241 = 0; _i241 < _list240.Count; ++_i241)
                                {
                                    CurrencyBalance _elem242 = new CurrencyBalance();
                                    _elem242 = new CurrencyBalance();
                                    _elem242.Read(iprot);
                                    Wallet.Add(_elem242);
                                }
                                iprot.ReadListEnd();
                            }
                        } else { 
                            TProtocolUtil.Skip(iprot, field.Type);
                        }
                        break;
                    case 7:
                        if (field.Type == TType.Map) {
                            {
                                GachaOffers = new Dictionary<int, GachaOfferState>();
                                TMap _map243 = iprot.ReadMapBegin();
                                for( int _i244 = 0; _i244 < _map243.Count; ++_i244)
                                {
                                    int _key245;
                                    GachaOfferState _val246;
                                    _key245 = iprot.ReadI32();
                                    _val246 = new GachaOfferState();
                                    _val246.Read(iprot);
                                    GachaOffers[_key245] = _val246;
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
                                GiftInbox = new Dictionary<string, Gift>();
                                TMap _map247 = iprot.ReadMapBegin();
                                for( int _i248 = 0; _i248 < _map247.Count; ++_i248)
                                {
                                    string _key249;
                                    Gift _val250;
                                    _key249 = iprot.ReadString();
                                    _val250 = new Gift();
                                    _val250.Read(iprot);
                                    GiftInbox[_key249] = _val250;
                                }
                                iprot.ReadMapEnd();
                            }
                        } else { 
                            TProtocolUtil.Skip(iprot, field.Type);
                        }
                        break;
                    case 9:
                        if (field.Type == TType.Struct) {
                            FbInviteStats = new FacebookInviteStats();
                            FbInviteStats.Read(iprot);
                        } else { 
                            TProtocolUtil.Skip(iprot, field.Type);
                        }
                        break;
                    default: 
                        TProtocolUtil.Skip(iprot, field.Type);
                        break;
                }
                // Every field, including skipped ones, is closed with ReadFieldEnd so the protocol
                // stays in step before the next header.
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        /// <summary>
        /// Reuses one TField header and writes fields in ID order 1, 2, 3, 4, 5, 7, 8, 9, matching
        /// the IDs Read accepts, so a written profile reads back. A field is written only when it
        /// is non-null and its flag is set. The closing WriteFieldStop is what ends Read's loop.
        /// </summary>
        public void Write(TProtocol oprot) {
            TStruct struc = new TStruct("UserProfile");
            oprot.WriteStructBegin(struc);
            TField field = new TField();
            if (UserStats != null && __isset.userStats) {
                field.Name = "userStats";
                field.Type = TType.Struct;
                field.ID = 1;
                oprot.WriteFieldBegin(field);
                UserStats.Write(oprot);
                oprot.WriteFieldEnd();
            }
            if (Inventory != null && __isset.inventory) {
                field.Name = "inventory";
                field.Type = TType.Struct;
                field.ID = 2;
                oprot.WriteFieldBegin(field);
                Inventory.Write(oprot);
                oprot.WriteFieldEnd();
            }
            if (EquipmentByCharacterId != null && __isset.equipmentByCharacterId) {
                field.Name = "equipmentByCharacterId";
                field.Type = TType.Map;
                field.ID = 3;
                oprot.WriteFieldBegin(field);
                {
                    // The map header states the key type, value type and entry count before the
                    // entries. The dictionary must not change while it is being written, or the
                    // count will not match what follows.
                    oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, EquipmentByCharacterId.Count));
                    foreach (string _iter251 in EquipmentByCharacterId.Keys)
                    {
                        oprot.WriteString(_iter251);
                        EquipmentByCharacterId[_iter251].Write(oprot);
                    }
                    oprot.WriteMapEnd();
                }
                oprot.WriteFieldEnd();
            }
            if (MissionProgress != null && __isset.missionProgress) {
                field.Name = "missionProgress";
                field.Type = TType.Map;
                field.ID = 4;
                oprot.WriteFieldBegin(field);
                {
                    oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, MissionProgress.Count));
                    foreach (int _iter252 in MissionProgress.Keys)
                    {
                        oprot.WriteI32(_iter252);
                        MissionProgress[_iter252].Write(oprot);
                    }
                    oprot.WriteMapEnd();
                }
                oprot.WriteFieldEnd();
            }
            if (Wallet != null && __isset.wallet) {
                field.Name = "wallet";
                field.Type = TType.List;
                field.ID = 5;
                oprot.WriteFieldBegin(field);
                {
                    // The list header carries the element count, and each CurrencyBalance then
                    // serializes itself in list order.
                    oprot.WriteListBegin(new TList(TType.Struct, Wallet.Count));
                    foreach (CurrencyBalance _iter253 in Wallet)
                    {
                        _iter253.Write(oprot);
                    }
                    oprot.WriteListEnd();
                }
                oprot.WriteFieldEnd();
            }
            if (GachaOffers != null && __isset.gachaOffers) {
                field.Name = "gachaOffers";
                field.Type = TType.Map;
                field.ID = 7;
                oprot.WriteFieldBegin(field);
                {
                    oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, GachaOffers.Count));
                    foreach (int _iter254 in GachaOffers.Keys)
                    {
                        oprot.WriteI32(_iter254);
                        GachaOffers[_iter254].Write(oprot);
                    }
                    oprot.WriteMapEnd();
                }
                oprot.WriteFieldEnd();
            }
            if (GiftInbox != null && __isset.giftInbox) {
                field.Name = "giftInbox";
                field.Type = TType.Map;
                field.ID = 8;
                oprot.WriteFieldBegin(field);
                {
                    oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, GiftInbox.Count));
                    foreach (string _iter255 in GiftInbox.Keys)
                    {
                        oprot.WriteString(_iter255);
                        GiftInbox[_iter255].Write(oprot);
                    }
                    oprot.WriteMapEnd();
                }
                oprot.WriteFieldEnd();
            }
            if (FbInviteStats != null && __isset.fbInviteStats) {
                field.Name = "fbInviteStats";
                field.Type = TType.Struct;
                field.ID = 9;
                oprot.WriteFieldBegin(field);
                FbInviteStats.Write(oprot);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }

        /// <summary>
        /// Nested structs print through their own ToString, while the collections are appended as
        /// objects. For Dictionary and List, that shows the type name rather than the contents.
        /// </summary>
        public override string ToString() {
            StringBuilder __sb = new StringBuilder("UserProfile(");
            __sb.Append("UserStats: ");
            __sb.Append(UserStats== null ? "<null>" : UserStats.ToString());
            __sb.Append(",Inventory: ");
            __sb.Append(Inventory== null ? "<null>" : Inventory.ToString());
            __sb.Append(",EquipmentByCharacterId: ");
            __sb.Append(EquipmentByCharacterId);
            __sb.Append(",MissionProgress: ");
            __sb.Append(MissionProgress);
            __sb.Append(",Wallet: ");
            __sb.Append(Wallet);
            __sb.Append(",GachaOffers: ");
            __sb.Append(GachaOffers);
            __sb.Append(",GiftInbox: ");
            __sb.Append(GiftInbox);
            __sb.Append(",FbInviteStats: ");
            __sb.Append(FbInviteStats== null ? "<null>" : FbInviteStats.ToString());
            __sb.Append(")");
            return __sb.ToString();
        }

        #region Private instance fields

        private UserStats _userStats;
        private Inventory _inventory;
        private Dictionary<string, EquippedGear> _equipmentByCharacterId;
        private Dictionary<int, MissionState> _missionProgress;
        private List<CurrencyBalance> _wallet;
        private Dictionary<int, GachaOfferState> _gachaOffers;
        private Dictionary<string, Gift> _giftInbox;
        private FacebookInviteStats _fbInviteStats;

        #endregion

        /// <summary>
        /// Public so callers can read or change flags directly. Clearing a flag keeps the value in
        /// memory but leaves that field out of Write.
        /// </summary>
        public Isset __isset;

        #region Public properties

        /// <summary>
        /// The setter raises the flag even when assigned null. Write still skips null values, so a
        /// null assignment writes nothing. All the properties below follow this pattern.
        /// </summary>
        public UserStats UserStats {
            get
            {
                return _userStats;
            }
            set
            {
                __isset.userStats = true;
                this._userStats = value;
            }
        }

        public Inventory Inventory {
            get
            {
                return _inventory;
            }
            set
            {
                __isset.inventory = true;
                this._inventory = value;
            }
        }

        public Dictionary<string, EquippedGear> EquipmentByCharacterId {
            get
            {
                return _equipmentByCharacterId;
            }
            set
            {
                __isset.equipmentByCharacterId = true;
                this._equipmentByCharacterId = value;
            }
        }

        public Dictionary<int, MissionState> MissionProgress {
            get
            {
                return _missionProgress;
            }
            set
            {
                __isset.missionProgress = true;
                this._missionProgress = value;
            }
        }

        public List<CurrencyBalance> Wallet {
            get
            {
                return _wallet;
            }
            set
            {
                __isset.wallet = true;
                this._wallet = value;
            }
        }

        public Dictionary<int, GachaOfferState> GachaOffers {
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

        public Dictionary<string, Gift> GiftInbox {
            get
            {
                return _giftInbox;
            }
            set
            {
                __isset.giftInbox = true;
                this._giftInbox = value;
            }
        }

        public FacebookInviteStats FbInviteStats {
            get
            {
                return _fbInviteStats;
            }
            set
            {
                __isset.fbInviteStats = true;
                this._fbInviteStats = value;
            }
        }

        #endregion

    }

}
