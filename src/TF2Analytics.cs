using System;
using System.Collections.Generic;
using UnityEngine;

public class TF2Analytics : Singleton<TF2Analytics>
{
    public enum GearType
    {
        Unknown,
        Melee,
        Ranged,
        Armor
    }

    public enum LoadType
    {
        LoadingScreen,
        ActionGame
    }
	
	public enum LoadSubtype
	{
		Characters,
		MeleeWeapons,
		RangedWeapons,
		Tech,
		DefaultGear,
		MissionMap,
		QueueBackground,
		Enemies,
		Environment,
        Character,
        MeleeWeapon,
        RangedWeapon
	}

    /// <summary>
    /// Resolves the analytics id once, at construction, so it reflects the gear's level and rarity
    /// at that moment. This lets a sale report the gear after it leaves the inventory.
    /// </summary>
    public class GearAnalyticsId {
        private string _analyticsId;
        private string _gearInstanceId;
        private GearType _gearType;

	    public GearAnalyticsId(string gearInstanceId, GearType gearType) {
            _gearInstanceId = gearInstanceId;
            _gearType = gearType;
            _analyticsId = TF2Analytics.Instance.GetGearAnalyticsId(gearInstanceId, gearType);
        }

        public string analyticsId
        {
            get
            {
                return _analyticsId;
            }
        }

        public string gearInstanceId
        {
            get
            {
                return _gearInstanceId;
            }
        }

        public GearType gearType
        {
            get
            {
                return _gearType;
            }
        }
    }
    
    private const string currentEventIdPrefsKey = "CurrentEventId";
    private const string currentEventTotalPointsPrefsKey = "CurrentEventTotalPoints";

    // Midnight UTC, January 1, 1970.
    private static readonly System.DateTime UnixEpoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);

    //Dictionary of item names to their ids used to track a balance of new currency types
    // items as received from the server
    private Dictionary<string, int> itemNameCache = new Dictionary<string, int>();

    //Used to track load times for various tasks between functions
    private Dictionary<string, float> loadTaskStartTimes = new Dictionary<string, float>();

    /// <summary>
    /// Registers the player-state hook for this object's lifetime, and OnDestroy removes it, so
    /// every report gains the snapshot.
    /// </summary>
    void Awake()
    {
        AnalyticsReporter.Instance.RegisterAddPlayerStateCallback(AddPlayerStateCallback);
    }

    void OnDestroy()
    {
        AnalyticsReporter.Instance.UnregisterAddPlayerStateCallback(AddPlayerStateCallback);
    }

    // --------------------
    // Helper Methods
    //

    public static DateTime FromMillisecondsSinceUnixEpoch(long milliseconds)
    {
        return TF2Analytics.UnixEpoch.AddMilliseconds(milliseconds);
    }

    /// <summary>
    /// The id is the server timestamp, then the user id, then extraData joined with no separator.
    /// Uniqueness relies on the timestamp and user id, since extraData is only the load type,
    /// subtype or mission id.
    /// </summary>
    private string CreateInstanceId(string extraData)
    {
        //Prepending the current timestamp helps to ensure a user's instanceId tracking messages
        //never collides with those from a different user.
        //Not perfect, but should be good enough.
        string userIdString = UserProfileManager.Instance.UserProfile.UserStats.UserId.ToString();
        string timestampString = TimeUtility.ServerTs.ToString();
        return timestampString + userIdString + extraData;
    }

    /// <summary>
    /// Each name found is cached after the first scan of all items. Names that are not found are
    /// never cached, so every later lookup of the same name scans the whole table again and returns
    /// -1.
    /// </summary>
    private int itemIdForItemName(string itemName)
    {
        if (!itemNameCache.ContainsKey(itemName))
        {
            foreach (KeyValuePair<int,ThriftDataModel.Item> kvp in DataModelManager.Instance.DataModel.Items)
            {
                if (string.Equals(kvp.Value.Name, itemName))
                {
                    itemNameCache.Add(itemName, kvp.Key);
                    break;
                }
            }
        }

        if (itemNameCache.ContainsKey(itemName))
        {
            return itemNameCache[itemName];
        }

        return -1;
    }


    /// <summary>
    /// Adds the player-state snapshot to every report. If any required profile or data model piece
    /// is missing, the state is returned unchanged and nothing is added.
    /// </summary>
    private LitJson.JsonData AddPlayerStateCallback(LitJson.JsonData playerState)
    {
        if (playerState == null || UserProfileManager.Instance.UserProfile == null || UserProfileManager.Instance.UserProfile.Inventory == null || DataModelManager.Instance.DataModel == null)
        {
            return playerState;
        }
        
        
        // Character keys are numbered in the map's enumeration order, zero-padded to two digits,
        // e.g. characterid_00, characterid_01.
        int i = 0;
        foreach (KeyValuePair<string, ThriftProtocol.Character> entry in UserProfileManager.Instance.UserProfile.Inventory.CharacterMap)
        {
            playerState["characterid_"+(i++).ToString("D2")] =  GetCharacterAnalyticsId(entry.Key);
        }

        foreach (ThriftProtocol.CurrencyBalance currencyBalance in UserProfileManager.Instance.UserProfile.Wallet)
        {
            // When a currency name matches no item, itemIdForItemName gives -1, and "D3" formats
            // it as "-001", so the key becomes item_-001. All unmatched currencies share that key,
            // and the last one wins.
            playerState["item_" + itemIdForItemName(currencyBalance.CurrencyName).ToString("D3")] = currencyBalance.Balance;
        }

        
        // Armor grouping
        Dictionary<int,int> armorRarityDict = new Dictionary<int,int>();

        foreach (KeyValuePair<string, ThriftProtocol.Armor> entry in UserProfileManager.Instance.UserProfile.Inventory.ArmorMap)
        {
            int armorRarity = DataModelManager.Instance.DataModel.ArmorDefinitionForId(entry.Value.DefinitionId).Rarity;
            if (!armorRarityDict.ContainsKey(armorRarity))
            {
                armorRarityDict.Add(armorRarity, 1);
            }
            else
            {
                armorRarityDict[armorRarity]+=1;
            }
        }

        foreach(KeyValuePair<int,int> kvp in armorRarityDict)
        {
            playerState["armorRarity_"+kvp.Key.ToString("D1")] = kvp.Value;
        }

        // Ranged grouping
        Dictionary<int,int> rangedRarityDict = new Dictionary<int,int>();

        foreach (KeyValuePair<string, ThriftProtocol.RangedWeapon> entry in UserProfileManager.Instance.UserProfile.Inventory.RangedWeaponMap)
        {
            int rangedRarity = DataModelManager.Instance.DataModel.RangedWeaponDefinitionForId(entry.Value.DefinitionId).Rarity;
            if (!rangedRarityDict.ContainsKey(rangedRarity))
            {
                rangedRarityDict.Add(rangedRarity, 1);
            }
            else
            {

                rangedRarityDict[rangedRarity]+=1;
            }
        }

        foreach(KeyValuePair<int,int> kvp in rangedRarityDict)
        {
            playerState["rangedRarity_"+kvp.Key.ToString("D1")] = kvp.Value;
        }

        // Melee grouping
        Dictionary<int,int> meleeRarityDict = new Dictionary<int,int>();

        foreach (KeyValuePair<string, ThriftProtocol.MeleeWeapon> entry in UserProfileManager.Instance.UserProfile.Inventory.MeleeWeaponMap)
        {
            int meleeRarity = DataModelManager.Instance.DataModel.MeleeWeaponDefinitionForId(entry.Value.DefinitionId).Rarity;
            if (!meleeRarityDict.ContainsKey(meleeRarity))
            {
                meleeRarityDict.Add(meleeRarity, 1);
            }
            else
            {

                meleeRarityDict[meleeRarity]+=1;
            }
        }

        foreach(KeyValuePair<int,int> kvp in meleeRarityDict)
        {
            playerState["meleeRarity_"+kvp.Key.ToString("D1")] = kvp.Value;
        }

        // Concatenating CreatedAt onto an empty string gives a string value, and an empty string
        // when user stats are missing.
        string createDate = string.Empty;
        if (UserProfileManager.Instance.UserProfile.UserStats != null)
        {
            createDate += UserProfileManager.Instance.UserProfile.UserStats.CreatedAt;
        }
        playerState["createDate"] =  createDate;

        int num_stages = 0;
        if (UserProfileManager.Instance.UserProfile.MissionProgress != null)
        {
            num_stages = UserProfileManager.Instance.UserProfile.MissionProgress.Count;
        }
        playerState["num_stages"] = num_stages;

        int highest_stage = 0;
        int starCount = 0;
        if (UserProfileManager.Instance.UserProfile.MissionProgress != null)
        {
            foreach (KeyValuePair<int, ThriftProtocol.MissionState> pair in UserProfileManager.Instance.UserProfile.MissionProgress)
            {
                starCount += pair.Value.Stars;
                
                // highest_stage counts progressed missions whose CharacterGroupId is below zero.
                // Character-group missions and ids missing from the data model are left out, but
                // their stars still count toward starCount.
                if ((DataModelManager.Instance.DataModel.Missions).ContainsKey(pair.Key))
                {
                    if (DataModelManager.Instance.DataModel.Missions[pair.Key].CharacterGroupId < 0)
                    {
                        highest_stage += 1;
                    }
                }
            }
        }
        playerState["highest_stage"] = highest_stage;
        playerState["starCount"] = starCount;
        
        playerState["starNum"] = UserProfileManager.Instance.UserProfile.CurrentStars();

        int isfbconnected = 0;
        // The value is 1 only for a non-empty Facebook id. Missing user stats or an empty id give
        // 0.
        if (UserProfileManager.Instance.UserProfile.UserStats != null) isfbconnected = (UserProfileManager.Instance.UserProfile.UserStats.FacebookId != null && UserProfileManager.Instance.UserProfile.UserStats.FacebookId.Length > 0)?1:0;
        playerState["isfbconnected"] =  isfbconnected;
        playerState["isAmazon"] = 0;

        // Event data goes last so its keys, which are lower-cased, overwrite any earlier key with
        // the same name.
        LoadPlayerEventData(playerState);

        return playerState;
    }

    /// <summary>
    /// The id has the form name_rarity_level, with rarity as two digits and level as three, e.g.
    /// "Blade_03_012". Default gear short-cuts to "default" plus the gear type, e.g.
    /// "defaultMelee".
    /// </summary>
    string GetGearAnalyticsId(string gearInstanceId, GearType gearType)
    {
        Log.Debug("Analytics - GetGearAnalyticsId(" + gearInstanceId + ", " + gearType.ToString() + ")");

        string gearAnalyticsId = "unknown";

        // Do not track defaults.
        if (gearInstanceId == ThriftProtocol.SharedConstants.DefaultGearId)
        {
            gearAnalyticsId = "default" + gearType.ToString();
            Log.Debug("Analytics - GetGearAnalyticsId() - gearAnalyticsId:" + gearAnalyticsId);
            return gearAnalyticsId;
        }

        // Use unknown as default id if cannot resolve out the gear instance from its details.
        string gearName = "Unknown";
        string rarity = "Rarity";
        string level = "Level";

        // For GearType.Unknown, none of the cases match, so the result is "Unknown_Rarity_Level".
        switch (gearType)
        {
            case GearType.Melee:
                ThriftProtocol.MeleeWeapon meleeWeapon = UserProfileManager.Instance.UserProfile.MeleeWeaponForId(gearInstanceId);
                int meleeDefId = meleeWeapon.DefinitionId;
                gearName = DataModelManager.Instance.DataModel.WeaponsMelee[meleeDefId].Name;
                rarity = DataModelManager.Instance.DataModel.WeaponsMelee[meleeDefId].Rarity.ToString("D2");
                level = meleeWeapon.Level.ToString("D3");
                break;
            case GearType.Ranged:
                ThriftProtocol.RangedWeapon rangedWeapon = UserProfileManager.Instance.UserProfile.RangedWeaponForId(gearInstanceId);
                int rangedDefId = rangedWeapon.DefinitionId;
                gearName = DataModelManager.Instance.DataModel.WeaponsRanged[rangedDefId].Name;
                rarity = DataModelManager.Instance.DataModel.WeaponsRanged[rangedDefId].Rarity.ToString("D2");
                level = rangedWeapon.Level.ToString("D3");
                break;
            case GearType.Armor:
                ThriftProtocol.Armor armor = UserProfileManager.Instance.UserProfile.ArmorForId(gearInstanceId);
                int armorDefId = armor.DefinitionId;
                gearName = DataModelManager.Instance.DataModel.Armor[armorDefId].Name;
                rarity = DataModelManager.Instance.DataModel.Armor[armorDefId].Rarity.ToString("D2");
                level = armor.Level.ToString("D3");
                break;              
        }
        
        gearAnalyticsId = gearName + "_" + rarity+ "_" + level;

        Log.Debug("Analytics - GetGearAnalyticsId() - gearAnalyticsId:" + gearAnalyticsId);

        return gearAnalyticsId;
    }


    /// <summary>
    /// The id has the form name_evo_level, with both numbers as two digits, e.g. "Hero_01_15".
    /// </summary>
    string GetCharacterAnalyticsId(string characterInstanceId)
    {
        Log.Debug("Analytics - GetCharacterAnalyticsId(" + characterInstanceId + ")");

        int characterDefId = UserProfileManager.Instance.UserProfile.DefinitionIdForCharacter(characterInstanceId);
        string characterAnalyticsId = DataModelManager.Instance.DataModel.Characters[characterDefId].CharacterName;

        string evoCount = UserProfileManager.Instance.UserProfile.CharacterForId(characterInstanceId).EvoCount.ToString("D2");
        string level = UserProfileManager.Instance.UserProfile.CharacterForId(characterInstanceId).Level.ToString("D2");
        
        characterAnalyticsId = characterAnalyticsId + "_" + evoCount + "_" + level;
        
        Log.Debug("Analytics - GetCharacterAnalyticsId() - characterAnalyticsId:" + characterAnalyticsId);

        return characterAnalyticsId;
    }

    /// <summary>
    /// 
    /// Sets the points for the most recent event loaded at the client.
    /// 
    /// The event currently loaded at the client may not exactly
    /// correspond to the server state. Non-event server requests such as player login
    /// load a new event into client memory. Before, during or after the loading
    /// of a new event, requests may or may not occur to our server. This
    /// mis-timing could cause the client event state to lag behind the server 
    /// event state.
    /// 
    /// To avoid these mis-timed messages we track the last event id seen at
    /// the client that corresponds to an event points quantity for that event id.
    /// </summary>
    void SetCurrentEventTotalPoints(int eventId, int totalEventPoints)
    {
        SetValueAtPlayerPrefs(currentEventIdPrefsKey, eventId.ToString());
        SetValueAtPlayerPrefs(currentEventTotalPointsPrefsKey, totalEventPoints.ToString());
    }
    
    void ClearCurrentEventTotalPoints()
    {
        SetValueAtPlayerPrefs(currentEventIdPrefsKey, null);
        SetValueAtPlayerPrefs(currentEventTotalPointsPrefsKey, null);
    }

    /// <summary>
    /// 
    /// DEPRECATED: Kept around as a compatibility layer with logic that allows
    /// for the new version of the server to see it's way through a 
    /// transition period from the old logic to the new.
    /// 
    /// Call this method to supply the playerState sent on all 
    /// subsequent event tracking requests. The client is allowed 
    /// load the event points it once had when the event data matches
    /// what was last recorded.
    /// 
    /// Call this method:
    /// - Any time totalEventPoints changes.
    /// - When the currently running event changes.
    /// </summary>
    void DEPRECATEDLoadPlayerEventData(LitJson.JsonData playerState)
    {
        ThriftDataModel.EventMaster evt = DataModelManager.Instance.DataModel.CurrentlyRunningEvent;
        if (evt == null)
        {
            return;
        }
        
        string lastEventId = GetValueFromPlayerPrefs(currentEventIdPrefsKey);
        string lastEventTotalPoints = GetValueFromPlayerPrefs(currentEventTotalPointsPrefsKey);
        if (lastEventId == null || lastEventTotalPoints == null)
        {
            return;
        }
         
        int parsedLastEventId;
        if (!int.TryParse(lastEventId, out parsedLastEventId))
        {
            return;
        }
        
        if (parsedLastEventId != evt.EventId)
        {
            return;
        }
        
        int parsedLastEventTotalPoints;
        if (int.TryParse(lastEventTotalPoints, out parsedLastEventTotalPoints))
        {
            playerState["eventpoints"] = parsedLastEventTotalPoints;
        }
    }

    /*
        Call this method to supply the playerState sent on all 
        subsequent event tracking server requests. 
    */
    void LoadPlayerEventData(LitJson.JsonData playerState)
    {
        ThriftDataModel.EventMaster evt = DataModelManager.Instance.DataModel.CurrentlyRunningEvent;
        // With no running event, evtId is -1, so stats only match if the server also sent -1.
        int evtId = evt == null ? -1 : evt.EventId;
        UserProfileManager upm = UserProfileManager.Instance;
        
        //If UserStats are present and have event stats stored on them
        //that correspond with the current event, attach those to the
        //playerState message.
        if (upm.UserProfile != null &&
            upm.UserProfile.UserStats != null &&
            upm.UserProfile.UserStats.EventStats != null)
        {
            int receivedStatsEventId;
            // Reading EventStats["eventId"] directly from the dictionary means the dictionary must
            // contain that key.
            if (int.TryParse(upm.UserProfile.UserStats.EventStats["eventId"], out receivedStatsEventId))
            {
                if (receivedStatsEventId == evtId)
                {
                    Dictionary<string,string> eventStats = upm.UserProfile.UserStats.EventStats;
                    foreach (KeyValuePair<string, string> kvp in eventStats)
                    {
                        playerState[kvp.Key.ToLower()] = kvp.Value;
                    }
                }
            }
            return;
        }
        
        // Below is the DEPRECATED fallback compatibility layer.
        DEPRECATEDLoadPlayerEventData(playerState);
    }

    /// <summary>
    /// A missing key returns null rather than PlayerPrefs' empty default, so callers can tell
    /// whether the key was never set.
    /// </summary>
    string GetValueFromPlayerPrefs(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key);
        }
        return null;
    }
    
    void SetValueAtPlayerPrefs(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }
    
    // --------------------
    // Loading Analytics
    //
    
    void StartLoadTask(string loadTaskInstanceId)
    {
        if (loadTaskStartTimes.ContainsKey(loadTaskInstanceId)) {
            loadTaskStartTimes.Remove(loadTaskInstanceId);
        }
        // realtimeSinceStartup keeps running while Time.timeScale is zero, so paused or loading
        // frames still count.
        loadTaskStartTimes.Add(loadTaskInstanceId, Time.realtimeSinceStartup);
    }

    /// <summary>
    /// This reads the elapsed time without removing the entry. An unknown id measures from now, so
    /// it reports 0.
    /// </summary>
    float ProgressOnLoadTask(string loadTaskInstanceId) {
        float startTime = Time.realtimeSinceStartup;               
        if (loadTaskStartTimes.ContainsKey(loadTaskInstanceId)) {
            startTime = loadTaskStartTimes[loadTaskInstanceId];
        }
        return Time.realtimeSinceStartup - startTime;
    }

    /// <summary>
    /// Removes the entry so later ends of the same id report 0. An unknown id also reports 0 rather
    /// than failing.
    /// </summary>
    float EndLoadTask(string loadTaskInstanceId)
    {
        float startTime = Time.realtimeSinceStartup;        

        if (loadTaskStartTimes.ContainsKey(loadTaskInstanceId))
        {
            startTime = loadTaskStartTimes[loadTaskInstanceId];
            loadTaskStartTimes.Remove(loadTaskInstanceId);
        }

        return Time.realtimeSinceStartup - startTime;
    }

    /// <summary>
    /// Returns the task id. The caller must pass it to LoadEnded and the subtask methods so START
    /// and END pair up.
    /// </summary>
    public string LoadStarted(LoadType loadType, bool isNewUser)
    {
        LitJson.JsonData data = new LitJson.JsonData();

        string type = loadType.ToString();
        string loadTaskInstanceId = CreateInstanceId(type);

        data["type"] = type;
        data["task_id"] = loadTaskInstanceId;
        data["is_new_user"] = isNewUser;

        StartLoadTask(loadTaskInstanceId);

        AnalyticsReporter.Instance.ReportGameEvent("LOAD_START", data);

        return loadTaskInstanceId;
    }

    public void LoadEnded(string loadTaskInstanceId, bool isNewUser)
    {
        LitJson.JsonData data = new LitJson.JsonData();

        float taskTime = EndLoadTask(loadTaskInstanceId);       

        data["task_id"] = loadTaskInstanceId;
        data["is_new_user"] = isNewUser;
        // End events send time as a two-decimal string, e.g. "1.25". The progress event sends a
        // raw float instead.
        data["time_taken"] = taskTime.ToString("F2");

        AnalyticsReporter.Instance.ReportGameEvent("LOAD_END", data);
    }

    public string LoadSubtaskStarted(string loadTaskInstanceId, LoadSubtype loadSubtype)
    {
        LitJson.JsonData data = new LitJson.JsonData();

        string subtype = loadSubtype.ToString();
        string loadSubtaskInstanceId = CreateInstanceId(subtype);

        data["subtype"] = subtype;
        data["task_id"] = loadTaskInstanceId;
        data["subtask_id"] = loadSubtaskInstanceId;

        StartLoadTask(loadSubtaskInstanceId);

        AnalyticsReporter.Instance.ReportGameEvent("LOAD_SUBTASK_START", data);

        return loadSubtaskInstanceId;
    }

    public void LoadSubtaskInProgress(string loadTaskInstanceId, string loadSubtaskInstanceId)
    {
        LitJson.JsonData data = new LitJson.JsonData();

        float subtaskTime = ProgressOnLoadTask(loadSubtaskInstanceId);

        data["task_id"] = loadTaskInstanceId;
        data["subtask_id"] = loadSubtaskInstanceId;
        // This is sent as a float, unlike the "F2" strings in the end events.
        data["time_taken"] = subtaskTime;

        AnalyticsReporter.Instance.ReportGameEvent("LOAD_SUBTASK_PROGRESS", data);
    }

    public void LoadSubtaskEnded(string loadTaskInstanceId, string loadSubtaskInstanceId)
    {
        LitJson.JsonData data = new LitJson.JsonData();

        float subtaskTime = EndLoadTask(loadSubtaskInstanceId);

        data["task_id"] = loadTaskInstanceId;
        data["subtask_id"] = loadSubtaskInstanceId;
        data["time_taken"] = subtaskTime.ToString("F2");

        AnalyticsReporter.Instance.ReportGameEvent("LOAD_SUBTASK_END", data);
    }

    // --------------------
    // Game Analytics
    //
    /// <summary>
    /// 
    /// Invoke when the player's stage starts.
    /// 
    /// <param name="missionId">Mission id of the stage.</param>
    /// <param name="objectiveNum">Objective of the stage.</param>
    /// <param name="firstAttempt">Whether this is the first attempt at the stage.</param>
    /// </summary>
    public string StageStart(int missionId, int objectiveNum, bool firstAttempt)
    {
        Log.Debug("Analytics - StageStart(" + missionId.ToString() + ")");

        LitJson.JsonData data = new LitJson.JsonData();

        ThriftDataModel.DataModel dataModel = DataModelManager.Instance.DataModel;
        ThriftDataModel.Mission missionDefinition = dataModel.MissionDefinitionForId(missionId);

        // Stats and gear come from the current character, so the selection must already be final
        // when this is called.
        ThriftProtocol.Character character = UserProfileManager.Instance.UserProfile.CurrentCharacter;
        string characterInstanceId = character.InstanceId;
        string meleeWeaponInstanceId = UserProfileManager.Instance.UserProfile.MeleeWeaponInstanceIdForCharacterInstanceId(characterInstanceId);
        string rangedWeaponInstanceId = UserProfileManager.Instance.UserProfile.RangedWeaponInstanceIdForCharacterInstanceId(characterInstanceId);
        string armorInstanceId = UserProfileManager.Instance.UserProfile.ArmorInstanceIdForCharacterInstanceId(characterInstanceId);

        int characterDefinitionId = character.DefinitionId;

        ThriftProtocol.MeleeWeapon meleeWeapon =
            PlayerInventory.GetMeleeWeaponForId(meleeWeaponInstanceId, characterDefinitionId);
        ThriftProtocol.RangedWeapon rangedWeapon =
            PlayerInventory.GetRangedWeaponForId(rangedWeaponInstanceId, characterDefinitionId);
        ThriftProtocol.Armor armor = 
            PlayerInventory.GetArmorForId(armorInstanceId, characterDefinitionId);

        PlayerInventory.GearSet gearset = new PlayerInventory.GearSet(meleeWeapon, rangedWeapon, armor);

        float maxHp = PlayerInventory.GetMaxHP(character, gearset);
        float meleeDamage = PlayerInventory.GetMeleeDamageAmount(character, meleeWeapon);
        float rangedDamage = PlayerInventory.GetRangedDamageAmount(character, rangedWeapon);

        string missionIdAsString = missionId.ToString();
        // The returned id links STAGESTART to STAGEEND through stageInstanceId. It is not the
        // mission id.
        string stageInstanceId = CreateInstanceId(missionIdAsString);

        data["stageId"] = missionId;
        data["stageInstanceId"] = stageInstanceId;
        data["characterId"] = GetCharacterAnalyticsId(characterInstanceId);
        data["meleeEquipped"] = GetGearAnalyticsId(meleeWeaponInstanceId, GearType.Melee);
        data["rangedEquipped"] = GetGearAnalyticsId(rangedWeaponInstanceId, GearType.Ranged);
        data["armorEquipped"] = GetGearAnalyticsId(armorInstanceId, GearType.Armor);
        data["objectiveNum"] = objectiveNum;
        data["firstAttempt"] = firstAttempt;
        data["characterSpecific"] = PlayerInventory.IsCharacterSpecificMission(missionDefinition);
        data["dpMelee"] = meleeDamage.ToString("F2");
        data["dpRanged"] = rangedDamage.ToString("F2");
        data["hp"] = maxHp.ToString("F2");
        data["energonCost"] = missionDefinition.EnergonReq;
        data["isBoss"] = dataModel.IsBossMission(missionDefinition);

        AnalyticsReporter.Instance.ReportGameEvent("STAGESTART", data);

        return stageInstanceId;
    }
    
    /// <summary>
    /// 
    /// Invoke when the player's active stage has ended
    /// </summary>
    /// <param name="missionId">Mission id for which the stage has ended.</param>
    /// <param name="objectiveNum">Obective for which the stage has ended.</param>
    /// <param name="stageInstanceId">stage ID (NOT MissionId~)</param>
    /// <param name="playerAborted">
    ///     Whether or not the player aborted before the finishing their playthrough.
    /// </param>
    /// <param name="error">
    ///     Whether or not the player got an error when completing their run.
    /// </param>
    /// <param name="playerStats">
    ///     Gets the player stats for this level.
    /// </param>
    /// 
    /// <param name="missionResponse">
    ///     Gets the mission response received from the server on a successful run. Will be
    ///     null if quiting or any error case was encountered.
    /// </param>
    public void StageEnd(
        int missionId, int objectiveNum, string stageInstanceId,
        int levelScore, bool playerAborted, bool error, 
        ThriftProtocol.Mission.PlayerMissionStats playerStats, 
        ThriftProtocol.Mission.MissionFinishResponse missionResponse)
    {
        // playerStats is dereferenced here without a null check, so StageEnd requires a non-null
        // playerStats.
        string shouldaAlreadyLoggedThisDebug = "Analytics - StageEnd(" + "missionId:" + missionId + "' objectiveNum:" + objectiveNum + "' "
            + "stageInstanceId:" + stageInstanceId
            + ", levelScore:" + levelScore
            + ", playerAborted:" + playerAborted
            + "' error:" + error + "' "
            + "playerStats:" + playerStats.ToString();
        
        if (missionResponse != null)
        {
            shouldaAlreadyLoggedThisDebug += ", missionResponse:"+ missionResponse.ToString() + ")";
        }

        Debug.Log(shouldaAlreadyLoggedThisDebug);

        LitJson.JsonData data = new LitJson.JsonData();
    
        // The checks go in order error, abort, server success, then death. An error outranks an
        // abort, and "survive" means the run was not aborted or failed but the server response was
        // missing or unsuccessful, and the player did not die.
        string result = "unknown";
        if (error)
        {
            result = "error";
        }
        else if (playerAborted)
        {
            result = "abort";
        }
        else
        {
            if (missionResponse != null && missionResponse.MissionSuccess)
            {
                result = "win";
            }
            else
            {
                if (!playerStats.PlayerDied)
                {
                    result = "survive";
                }
                else
                {
                    result = "lose";
                }
            }
        }

        data["stageid"] = missionId;
        data["stageInstanceId"] = stageInstanceId;
        data["objectiveNum"] = objectiveNum;
        data["result"] = result;


        // Wave count and last enemy come from the spawner's current state, so StageEnd must be
        // called before that state is reset.
        data["waveCount"] = EnemySpawner.instance.waveCount;
        data["lastEnemyId"] = EnemySpawner.instance.lastEnemyId;
        
        data["meleeAttacks"] = playerStats.MeleeAttacks;
        data["rangedAttacks"] = playerStats.RangedAttacks;
        
        data["meleeKills"] = playerStats.MeleeKills;
        // Ranged kills are not tracked on their own, so they are derived: 12 total kills with 5
        // melee kills reports 7 ranged.
        data["rangedKills"] = (playerStats.TotalKills - playerStats.MeleeKills);
        data["kills"] = playerStats.TotalKills;
        data["sparks"] = playerStats.SparksCollected;
        
        // Gold, XP, rewards and event data are only sent when the server returned a mission
        // response, so aborted and failed runs carry none of these fields.
        if (missionResponse != null)
        {
            data["gold"] = missionResponse.SoftCurrencyGained;
            data["xpGained"] = missionResponse.XpGained;
            
            if (missionResponse.MissionReward != null)
            {
                data["reward_1_id"] = missionResponse.MissionReward.ItemId;
                data["reward_1_count"] = missionResponse.MissionReward.Amount;
            }
            else
            {
                data["reward_1_id"] = "none";
                data["reward_1_count"] = 0;
            }
            
            if (missionResponse.ObjectiveReward != null)
            {
                data["reward_0_id"] = missionResponse.ObjectiveReward.ItemId;
                data["reward_0_count"] = missionResponse.ObjectiveReward.Amount;
            }
            else
            {
                data["reward_0_id"] = "none";
                data["reward_0_count"] = 0;
            }

            // Event
            ThriftDataModel.EventMaster runningEvent = DataModelManager.Instance.DataModel.CurrentlyRunningEvent;
            if (runningEvent != null)
            {
                // Gear-mod boosts and reward lines are added only when points were earned. The
                // stored event total below is updated whenever an event is running, even with zero
                // points earned.
                if (missionResponse.EarnedEventPoints > 0)
                {
                    ThriftDataModel.DataModel dataModel = DataModelManager.Instance.DataModel;
                    data["eventpoints"] = missionResponse.EarnedEventPoints;
                    
                    ThriftProtocol.UserProfile userProfile = UserProfileManager.Instance.UserProfile;
                    ThriftProtocol.EquippedGear currentEquippment = userProfile.CurrentCharacterEquipment;
                    
                    // Slot 0 is ranged, 1 is melee and 2 is armor. A slot stays null when
                    // EventGearModForEvent returns null, and null slots are skipped in the sum.
                    ThriftDataModel.GearMod[] gearModsFromEquipped = new ThriftDataModel.GearMod[3];

                    ThriftDataModel.WeaponRanged rangedDef = dataModel.WeaponsRanged[
                        PlayerInventory.GetRangedWeaponForId(
                            currentEquippment.EquippedRangedWeapon,
                            userProfile.CurrentCharacter.DefinitionId).DefinitionId];
                    
                    ThriftDataModel.WeaponMelee meleeDef = dataModel.WeaponsMelee[
                        PlayerInventory.GetMeleeWeaponForId(
                            currentEquippment.EquippedMeleeWeapon,
                            userProfile.CurrentCharacter.DefinitionId).DefinitionId];
                    
                    ThriftDataModel.Armor armorDef = dataModel.Armor[
                        PlayerInventory.GetArmorForId(
                            currentEquippment.EquippedArmor,
                            userProfile.CurrentCharacter.DefinitionId).DefinitionId];
                            
                    // eventpointmod is left out entirely when the mission id is not in the data
                    // model.
                    if (dataModel.Missions.ContainsKey(missionId))
                    {
                        ThriftDataModel.Mission mission = dataModel.Missions[missionId];
                            
                        gearModsFromEquipped[0] =
                            dataModel.EventGearModForEvent(
                                new int[] {
                                    rangedDef.GearMod1,
                                    rangedDef.GearMod2,
                                    rangedDef.GearMod3,
                                    rangedDef.GearMod4,
                                    rangedDef.GearMod5,
                                    rangedDef.GearMod6
                               }, runningEvent);
                               
                        gearModsFromEquipped[1] =
                            dataModel.EventGearModForEvent(
                                new int[] {
                                    meleeDef.GearMod1,
                                    meleeDef.GearMod2,
                                    meleeDef.GearMod3,
                                    meleeDef.GearMod4,
                                    meleeDef.GearMod5,
                                    meleeDef.GearMod6
                               }, runningEvent);
                               
                        gearModsFromEquipped[2] =
                            dataModel.EventGearModForEvent(
                                new int[] {
                                    armorDef.GearMod1,
                                    armorDef.GearMod2,
                                    armorDef.GearMod3,
                                    armorDef.GearMod4,
                                    armorDef.GearMod5,
                                    armorDef.GearMod6
                               }, runningEvent);
                               
                        // The boost is the plain sum of the three mod amounts. For example, mods
                        // of 0.1, null and 0.25 give "0.35".
                        float equippedEventPointBoost = 0;
                        foreach(ThriftDataModel.GearMod gearMod in gearModsFromEquipped)
                        {
                            if (gearMod != null)
                            {
                                equippedEventPointBoost += (float)gearMod.Amount;   
                            }
                        }

                        data["eventpointmod"] = equippedEventPointBoost.ToString("F2");
                    }

                    ThriftDataModel.EventPointRewards[] rewardsEarned =
                        dataModel.RewardsForEventPointsEarned(runningEvent.EventId, missionResponse.TotalEventPoints, missionResponse.EarnedEventPoints);
                        
                    int numRewardsEarned = 0;

                    // Reward keys are numbered from 0 in the order returned, e.g.
                    // eventpointrewards_0_id, eventpointrewards_1_id.
                    foreach (ThriftDataModel.EventPointRewards reward in rewardsEarned)
                    {
                        data["eventpointrewards_" + numRewardsEarned + "_id"] = reward.ProductId;
                        data["eventpointrewards_" + numRewardsEarned + "_count"] = reward.Quantity;
                        numRewardsEarned += 1;
                    }
                    
                }

                // This records which event the total belongs to, so the fallback loader attaches
                // the total only while that same event is running.
                SetCurrentEventTotalPoints(runningEvent.EventId, missionResponse.TotalEventPoints);
            }
            else
            {
                // With no running event the stored pair is cleared, so points from an ended event
                // are never attached later.
                ClearCurrentEventTotalPoints();
            }
        }
        
        data["score"] = levelScore;
        // The HP left is read from the live player controller when this is called, not from the
        // mission response.
        data["hpRemain"] = PlayerController.instance.GetCurrentHP().ToString("F2");
        
        AnalyticsReporter.Instance.ReportGameEvent("STAGEEND", data);

        //Check if the most recent stage victory also earned an objective star
        if (objectiveNum == 3 && missionResponse !=null && missionResponse.MissionSuccess)
        {
            StageClear(missionId);
        }

        // Lastly... check if the player leveled up.
        if (missionResponse != null && missionResponse.LevelUp)
        {
            ThriftProtocol.Character character = UserProfileManager.Instance.UserProfile.CurrentCharacter;
            
            // Level-up start search: xpTotal is the character's XP before this mission. Walking
            // down from Level-1, the first CharacterXP entry whose CumulativeXP is below xpTotal
            // is taken as the zero-based index of the prior level, so startingLevel + 1 is the
            // one-based starting level. Example: Level 5 now, Xp 1200, XpGained 300 gives xpTotal
            // 900; if entry 2 holds 800 and entry 3 holds 1000, the loop stops at 2 and reports a
            // start level of 3.
            int xpTotal = character.Xp - missionResponse.XpGained;
            int startingLevel = character.Level - 1;
            // If no entry is below xpTotal, the loop ends at -1 and the reported start level is 0.
            for (; startingLevel >= 0; startingLevel--)
            {
                if (DataModelManager.Instance.DataModel.CharacterXP[startingLevel].CumulativeXP < xpTotal)
                {
                    //At this point: the first item in the array of cumulative xp
                    //that has less xp than what was in the character is the current level
                    //(array is 0 index, character levels are 1 index)
                    //The next level is the starting level for the person...
                    break;
                }
            }
                
            // This runs after STAGEEND and after STAGECLEAR, so LEVELUP is always the last event
            // sent for a stage.
            CharacterLevelUp(startingLevel + 1, character.InstanceId);
        }
    }

    /// <summary>
    /// 
    /// This event involves determining whether or not the player got the objective bonus star from the player. It's
    /// a 1-time award that can only be granted in certain levels. For levels where it's not possible there won't be
    /// a stageclear message return when the stage is completed. This is considered valid.
    /// </summary>
    /// <param name="missionId">
    /// </param>
    public void StageClear(int missionId)
    {
        Log.Debug("Analytics - StageClear(missionId:" + missionId + ")");

        LitJson.JsonData data = new LitJson.JsonData();
        
        data["stageid"] = missionId;

        AnalyticsReporter.Instance.ReportGameEvent("STAGECLEAR", data);
    }

    public void WorldEnd()
    {
    }

    /// <summary>
    /// 
    /// Invoke when the player starts the revive interface, either after dying or failing a mission.
    /// Provides analytic data on the failed mission and associated revive interactions with the player.
    /// </summary>
    public void ReviveStart()
    {
        LitJson.JsonData data = new LitJson.JsonData();
        
        data["stageid"] = MissionManager.Instance.missionId;
        data["stageinstanceid"] = MissionManager.Instance.lastStageInstanceId;
        
        AnalyticsReporter.Instance.ReportGameEvent("REVIVESTART", data);
    }


    /// <summary>
    /// 
    /// Invoke when the player finishes the revive, starts a new mission, or quits the game.
    /// Provides analytic data on the failed mission and associated revive interactions with the player.
    /// 
    /// <param name="revived">Whether the player was revived.</param>
    /// 
    /// revived=true: currencyId and currencyCount must not equal null, either 0 or a positive value
    /// revived=false: currencyId and currencyCount must be null
    /// currencyId = name of currency
    /// currencyCount = Amount of currency
    /// </summary>
    public void ReviveEnd(bool revived, string currencyName = "", int currencyCount = 0)
    {
        LitJson.JsonData data = new LitJson.JsonData();
        
        data["stageid"] = MissionManager.Instance.missionId;
        data["stageinstanceid"] = MissionManager.Instance.lastStageInstanceId;
        
        data["revive"] = revived;
        // Currency fields are sent only on a revive. The name is mapped to an item id, and an
        // unknown name gives -1.
        if (revived)
        {
            // remapping from currency name to currency id
            int currencyId = itemIdForItemName(currencyName);
            
            data["currencyid"] = currencyId;
            data["currencycount"] = currencyCount;
        }

        AnalyticsReporter.Instance.ReportGameEvent("REVIVEEND", data);
    }

    /// <summary>
    /// 
    /// Called: When the player equips a custom version gear.
    /// 
    /// <param name="startGearInstanceId">
    /// </param>
    /// <param name="endGearInstanceId">
    /// </param>
    /// <param name="gearType">
    /// </param>
    /// <param name="characterInstanceId">
    /// </param>
    /// </summary>
    public void GearEquip(string startGearInstanceId, string endGearInstanceId, GearType gearType, string characterInstanceId)
    {
        LitJson.JsonData data = new LitJson.JsonData();
        
        data["startGearId"] = GetGearAnalyticsId(startGearInstanceId, gearType);
        data["endGearId"] = GetGearAnalyticsId(endGearInstanceId, gearType);

        // The spellings differ: an unknown type is sent as "Unknown" here but as "unknown" in
        // GearUpgrade.
        string gearTypeString = "Unknown";
        switch (gearType)
        {
            case GearType.Melee:
                gearTypeString = "melee";
                break;
            case GearType.Ranged:
                gearTypeString = "ranged";
                break;
            case GearType.Armor:
                gearTypeString = "armor";
                break;
        }
        
        data["gearType"] = gearTypeString;
        data["characterId"] = GetCharacterAnalyticsId(characterInstanceId);
        
        AnalyticsReporter.Instance.ReportGameEvent("EQUIP", data);
    }

    public void GearUpgrade(string gearInstanceId, GearType gearType, int gold)
    {
        LitJson.JsonData data = new LitJson.JsonData();
        
        data["gearId"] = GetGearAnalyticsId(gearInstanceId, gearType);
        
        string gearTypeString = "unknown";
        switch (gearType)
        {
            case GearType.Melee:
                gearTypeString = "melee";
                break;
            case GearType.Ranged:
                gearTypeString = "ranged";
                break;
            case GearType.Armor:
                gearTypeString = "armor";
                break;
        }
        
        data["gearType"] = gearTypeString;
        data["gold"] = gold;

        AnalyticsReporter.Instance.ReportGameEvent("UPGRADE", data);
    }

    /// <summary>
    /// 
    /// Invoke when the player sells any gear type.
    /// 
    /// <param name="gearAnalyticsId">Analytics id of the gear item being sold.</param>
    /// <param name="cost">Gold value assigned to the gear before sale.</param>
    /// </summary>
    public void GearSell(GearAnalyticsId gearAnalyticsId, int cost)
    {
        Log.Debug("Analytics - GearSell(gearAnalyticsId:" + gearAnalyticsId.ToString() + ", cost:" + cost + ")");

        LitJson.JsonData data = new LitJson.JsonData();
       
        // This sends the id captured when the GearAnalyticsId was built, not a fresh lookup.
        data["base_id"] = gearAnalyticsId.analyticsId;
        
        data["gold"] = cost;

        AnalyticsReporter.Instance.ReportGameEvent("SELL", data);
    }

    /// <summary>
    /// 
    /// Invoke when the player evolves.
    /// 
    /// <param name="characterInstanceId">Instance id of the character.</param>
    /// </summary>
    public void CharacterEvolve(string characterInstanceId)
    {
        LitJson.JsonData data = new LitJson.JsonData();

        data["characterId"] = GetCharacterAnalyticsId(characterInstanceId);

        AnalyticsReporter.Instance.ReportGameEvent("EVOLVE", data);
    }

    /// <summary>
    /// 
    /// Invoke when the player levels up their character.
    /// 
    /// <param name="originalLevel">original level</param>
    /// <param name="characterInstanceId">Character instance id.</param>
    /// </summary>
    public void CharacterLevelUp(int originalLevel, string characterInstanceId)
    {
        LitJson.JsonData data = new LitJson.JsonData();

        data["characterId"] = GetCharacterAnalyticsId(characterInstanceId);
        data["startLevel"] = originalLevel;
        AnalyticsReporter.Instance.ReportGameEvent("LEVELUP", data);
    }

    /// <summary>
    /// 
    /// Invoke when the player unlocks the new class.
    /// 
    /// <param name="characterInstanceId">Instance id of the character that is unlocked.</param>
    /// </summary>
    public void CharacterUnlock(string characterInstanceId)
    {
        LitJson.JsonData data = new LitJson.JsonData();

        data["characterId"] = GetCharacterAnalyticsId(characterInstanceId);

        AnalyticsReporter.Instance.ReportGameEvent("UNLOCK", data);
    }
    
    /// <summary>
    /// 
    /// Invoke when the player gets one or more gacha items from the gacha wheel.
    /// 
    /// <param name="gachaId">Gacha id</param>
    /// <param name="gachaOfferId">Gacha offer id</param>
    /// </summary>
    /// <param name="currencyId">Currency id used to buy this offer.</param>
    /// <param name="offerPrice">Amount charged to the player for this offer.</param>
    /// <param name="meleeWeaponIds">List of melee weapon IDs, list is null or empty if not provided.</param>
    /// <param name="rangedWeaponIds">List of ranged weapon IDs, list is null or empty if not provided.</param>
    /// <param name="armorIds">List of armor IDs, list is null or empty if not provided.</param>
    public void Gacha(
        int gachaId, int gachaOfferId, int currencyId, int offerPrice,
        List<string> meleeWeaponIds, List<string> rangedWeaponIds, List<string> armorIds)
    {
        Log.Debug("Analytics - Gacha(gachaId:" + gachaId +
            ", gachaOfferId:" + gachaOfferId +
            ", currencyId:" + currencyId +
            ", offerPrice:" + offerPrice +
            ", meleeWeaponIds:" + (meleeWeaponIds == null ? "none" : meleeWeaponIds.ToString()) +
            ", rangedWeaponIds:" + (rangedWeaponIds == null ? "none" : rangedWeaponIds.ToString()) +
            ", armorIds:" + (armorIds == null ? "none" : armorIds.ToString()) + ")");
        
        LitJson.JsonData data = new LitJson.JsonData();

        data["gachaId"] = gachaId;
        data["gachaOfferId"] = gachaOfferId;
        data["currencyId"] = currencyId;
        data["offerPrice"] = offerPrice;
        
        // One shared counter numbers results across all three lists in the order melee, ranged,
        // armor. For example, 2 melee and 1 armor give result_00, result_01 and result_02.
        int i = 0;
        if (meleeWeaponIds != null)
        {
            foreach (string gearInstanceId in meleeWeaponIds)
            {
                data["result_" + i.ToString("D2") + "_id"] = GetGearAnalyticsId(gearInstanceId, GearType.Melee);
                i += 1;
            }
        }
        
        if (rangedWeaponIds != null)
        {
            foreach (string gearInstanceId in rangedWeaponIds)
            {
                data["result_" + i.ToString("D2") + "_id"] = GetGearAnalyticsId(gearInstanceId, GearType.Ranged);
                i += 1;
            }
        }
        
        if (armorIds != null)
        {
            foreach (string gearInstanceId in armorIds)
            {
                data["result_" + i.ToString("D2") + "_id"] = GetGearAnalyticsId(gearInstanceId, GearType.Armor);
                i += 1;
            }
        }


        AnalyticsReporter.Instance.ReportGameEvent("GACHA", data);
    }

    public void BuyItem()
    {
    }

    private string ItemTypeToString(ThriftProtocol.ItemType itemType)
    {
        switch (itemType)
        {
            case ThriftProtocol.ItemType.Armor:
                return "armor";
            case ThriftProtocol.ItemType.Boost:
                return "boost";
            case ThriftProtocol.ItemType.Character:
                return "character";
            case ThriftProtocol.ItemType.Currency:
                return "currency";
            case ThriftProtocol.ItemType.MeleeWeapon:
                return "meleeweapon";
            case ThriftProtocol.ItemType.RangedWeapon:
                return "rangedweapon";
            default:
                return "unknown";
        }
    }
    /// <summary>
    /// 
    /// Invoke when the player gets items from any source they can be given to them
    /// i.e. uses a currency boost, purchases an item in the store.
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="itemType"></param>
    /// <param name="quantity"></param>
    public void ItemClaim(int itemId, ThriftProtocol.ItemType itemType, int quantity)
    {
        LitJson.JsonData data = new LitJson.JsonData();

        data["item_id"] = itemId;
        data["type"] = ItemTypeToString(itemType);
        data["qty"] = quantity;

        AnalyticsReporter.Instance.ReportGameEvent("ITEMCLAIM", data);
    }


    /// <summary>
    /// 
    /// Invoke when the player a promotional link is clicked.
    /// 
    /// <param name="buttonNum">Which button was clicked (value is arbitrary because it's not tracking any "content" submitted to the analytics service, just tracking a number)</param>
    /// </summary>
    /// <param name="buttonName">The button's name, which may but usually won't correspond to the url</param>
    /// <param name="buttonUrl">The url the button has (this is the url that appeared on the button, the click through could be different)</param>
    public void PromoButtonClick(int buttonNum, string buttonName, string buttonUrl)
    {
        Log.Debug("Analytics - PromoButtonClick(" +
            "buttonNum:" + buttonNum + ", buttonName:" + buttonName +
            ", buttonUrl:" + buttonUrl + ")");

        LitJson.JsonData data = new LitJson.JsonData();

        data["buttonNum"] = buttonNum;
        data["name"] = (buttonName != null ? buttonName : string.Empty);
        data["url"] = (buttonUrl != null ? buttonUrl : string.Empty);

        AnalyticsReporter.Instance.ReportGameEvent("PROMO", data);
    }

    /// <summary>
    /// 
    /// Invoke when the player a promotional link is clicked through.
    /// 
    /// <param name="buttonNum">Which button was clicked (value is arbitrary because it's not tracking any "content" submitted to the analytics service, just tracking a number)</param>
    /// </summary>
    /// <param name="buttonName">The button's name, which may but usually won't correspond to the url</param>
    /// <param name="buttonUrl">The url the button has (this is the url that appeared on the button, the click through could be different)</param>
    /// <param name="clickThroughUrl">If a button click takes the player elsewhere this is the url that they will be sent to.</param>
    public void PromoButtonClickThru(int buttonNum, string buttonName, string buttonUrl, string clickThroughUrl)
    {
        Log.Debug("Analytics - PromoButtonClickThru(" +
            "buttonNum:" + buttonNum + ", buttonName:" + buttonName +
            ", buttonUrl:" + buttonUrl + ", clickThroughUrl:" + clickThroughUrl + ")");

        LitJson.JsonData data = new LitJson.JsonData();

        data["buttonNum"] = buttonNum;
        data["name"] = (buttonName != null ? buttonName : string.Empty);
        data["startUrl"] = (buttonUrl != null ? buttonUrl : string.Empty);
        data["endUrl"] = (clickThroughUrl != null ? clickThroughUrl : string.Empty);

        AnalyticsReporter.Instance.ReportGameEvent("CLICKTHRU", data);
    }


    /// <summary>
    /// 
    /// Invoke when a popup is displayed.
    /// 
    /// <param name="popupName">Name of the popup; the event is not sent when null.</param>
    /// </summary>  
    /// <param name="popupId">Id of the popup.</param>
    /// <param name="popupInfo">Additional information about the popup.</param>   
    public void PopupDisplayed(string popupName, string popupId, string popupInfo)
    {
        Log.Debug("Analytics - PopupDisplayed(" +
            "popupName:" + popupName + ", popupId:" + popupId +
            ", popupInfo:" + popupInfo + ")");
            
        LitJson.JsonData data = new LitJson.JsonData();

        // The JsonData is created before this check, but nothing is reported when popupName is
        // null. Other null fields become empty strings.
        if (popupName == null)
        {
            return;
        }
        data["name"] = (popupName != null ? popupName : string.Empty);
        data["id"] = (popupId != null ? popupId : string.Empty);
        data["info"] = (popupInfo != null ? popupInfo : string.Empty);

        AnalyticsReporter.Instance.ReportGameEvent("POPUP", data);
    }


    /// <summary>
    /// Invoke after the server responds to the player's friend request.
    /// </summary>
    public void FriendRequestSent()
    {
    }

    /// <summary>
    /// Invoke after the server responds to the player's friend request.
    /// </summary>
    public void FriendRequestApproved()
    {
    }

    /// <summary>
    /// Invoke after the server responds to the player's friend request.
    /// </summary>
    public void FriendRequestRejected()
    {
    }

    /// <summary>
    /// Invoke after the server responds to the player's friend request.
    /// </summary>
    public void FriendDeleted()
    {
    }    

    /// <summary>
    /// 
    /// Sent From New User (NU) to an existing user with FB request
    /// 
    /// Invoke after the client has successfully sent a facebook request for current user.  This is for NEW USERS  NUU (New User to User)!!!
    /// </summary>
    public void FacebookRequestSent_NewUser(long senderId, string fbId)
    {
        LitJson.JsonData data = new LitJson.JsonData();

        data["sender_uid"] = senderId;
        data["fbid"] = fbId;
        
        AnalyticsReporter.Instance.ReportGameEvent("NUUFBREQSENT", data);
    }

    /// <summary>
    /// 
    /// Sent from NU to an existing user with accepting a FB request
    /// 
    /// Invoke after the client has successfully accepted a facebook request for current user.  This is for NEW USERS  NUU (New User to User)!!!
    /// </summary>
    public void FacebookRequestAccept_NewUser(long senderId, string senderFbId, string fbId)
    {
        LitJson.JsonData data = new LitJson.JsonData();

        data["sender_uid"] = senderId;
        data["sender_fbid"] = senderFbId;
        data["fbid"] = fbId;

        AnalyticsReporter.Instance.ReportGameEvent("NUUFBREQACCEPT", data);
    }

    /// <summary>
    /// Invoke after the client has successfully sent a facebook request for current user.  This is for Extising User  User to User
    /// </summary>
    public void FacebookRequestSent_ExistingUser()
    {
    }

    /// <summary>
    /// Invoke after the client has successfully accepted a facebook request for current user.  This is for Extising User  User to User
    /// </summary>
    public void FacebookRequestAccept_ExistingUser()
    {
    }


    /// <summary>
    /// Invoke when the player uses an item from their inventory.
    /// </summary>
    public void UseItem()
    {
    }

    /// <summary>
    /// 
    /// Invoke when an ad is requested.
    /// 
    /// <param name="adType">The ad type.</param>
    /// </summary>
    public void AdRequest(FyberManager.AdType adType) 
    {
        LitJson.JsonData data = new LitJson.JsonData();

        data["adtype"] = adType.ToString();

        AnalyticsReporter.Instance.ReportGameEvent("ADREQ", data);
    }

    /// <summary>
    /// 
    /// Invoke when an ad is displayed.
    /// 
    /// <param name="adType">The ad type.</param>
    /// </summary>
    public void AdDisplay(FyberManager.AdType adType)
    {
        LitJson.JsonData data = new LitJson.JsonData();
 
        data["adtype"] = adType.ToString();

        AnalyticsReporter.Instance.ReportGameEvent("ADDISP", data);
    }

    /// <summary>
    /// 
    /// Invoke when an ad is completed.
    /// 
    /// <param name="adType">The ad type.</param>
    /// </summary>
    public void AdComplete(FyberManager.AdType adType)
    {
        LitJson.JsonData data = new LitJson.JsonData();
 
        data["adtype"] = adType.ToString();
        
        AnalyticsReporter.Instance.ReportGameEvent("ADCOMP", data);
    }

    public void ChoosePlay(bool campaign)
    {
        LitJson.JsonData data = new LitJson.JsonData();
 
        data["map"] = (campaign ? "campaign" : "event");
        
        AnalyticsReporter.Instance.ReportGameEvent("CHOOSEPLAY", data);
    }

    public void StoreTab(string from, string to)
    {
        LitJson.JsonData data = new LitJson.JsonData();

        // The key is spelled "fro" as it stands, and downstream consumers read that key.
        data["fro"] = from;
        data["to"] = to;

        AnalyticsReporter.Instance.ReportGameEvent("STORETAB", data);
    }

    public void LeaderboardFriends(int friends)
    {
        LitJson.JsonData data = new LitJson.JsonData();

        data["friendscount"] = friends;

        AnalyticsReporter.Instance.ReportGameEvent("LEADERBOARD", data);
    }
}
