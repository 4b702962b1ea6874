/*
 * Runs the mission-select screen. Once startup finishes, it restores the last visited map, or the
 * first map with progress. Loading a map plays that map's cinematic the first time it is seen,
 * loads the map prefab, slides it in and then shows at most one follow-up popup: a map unlock, an
 * event reminder or a bundle offer. Tapping a mission fades in a detail panel and redirects the
 * back button, and starting a mission sends its id to character prep. Navigation steps through
 * either the special or the normal progressed map list, and isMapLoading together with the screen
 * blocker lets only one map load run at a time.
 */
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

using Holoville.HOTween;
using ThriftDataModel;

public class MissionSelectSceneController : GameSceneController<MissionSelectSceneModel>
{
    public UIPanel missionDetailPanel;
    public GameObject locationParent;
    public MissionLocationSelector missionLocationSelector;
    public PrefabProxy mapLoader;
    public GameObject missionButtonCreatorPrefab;
    public Transform leftTransitionPos;
    public Transform rightTransitionPos;
    public UISprite transitionGlow;
    public float transitionSpeed;
    public GameObject screenBlocker;
    public Transform cinematicParent;

    /// <summary>
    /// LoadMap compares requests against this and ignores a request for the map that is already
    /// loaded.
    /// </summary>
    private int loadedMapId;
    /// <summary>
    /// -1 means no mission is selected. DeselectMission returns early on it, and OnStartMission
    /// needs a value of 0 or more.
    /// </summary>
    private int selectedMissionId = -1;

    public bool lastMissionSuccessful;
    public int lastMissionId;

    public UILabel mapProgressDisplay;

    private GameObject locationObject;
    private UIScrollView scrollView;
    private Mission        lastCampaignMissionData;
    private BackButton     backButton;

    /// <summary>
    /// Set only while CheckForCinematicAndPlay is playing a cinematic. OnEndTransitionIn reads it
    /// to hold back the base transition end.
    /// </summary>
    private bool           isCinematicPlaying;
    /// <summary>
    /// Guards LoadMap, so a request made while a load is running is dropped, not queued.
    /// </summary>
    private bool           isMapLoading;

    /// <summary>
    /// Cached lists filled lazily through the properties below. A null or empty cache is fetched
    /// again from PlayerInventory on every access.
    /// </summary>
    private List<int>       specialMapIds;
    private List<int>       progressedNormalMapIds;

    /// <summary>
    /// Returns the saved id only if it is still in the progressed normal list or the special list,
    /// otherwise -1. The caller then falls back to FirstMapIdWithProgress.
    /// </summary>
    int LastVisitedMapId
    {
        get
        {
            if(PlayerPrefs.HasKey(Constants.PlayerPrefKeys.LastMapVisited))
            {
                int id = PlayerPrefs.GetInt(Constants.PlayerPrefKeys.LastMapVisited);
                if(ProgressedNormalMapIds != null && ProgressedNormalMapIds.Contains(id))
                {
                    return id;
                }
                else if(SpecialMapIds != null && SpecialMapIds.Contains(id))
                {
                    return id;
                }
            }
            return -1;
        }
    }

    /// <summary>
    /// SetLocationInfo compares against this and LastMapIdWithProgress to flag the ends of the
    /// normal map list. Both return -1 when the list is null or empty.
    /// </summary>
    int FirstMapIdWithProgress
    {
        get
        {
            if(ProgressedNormalMapIds !=  null && ProgressedNormalMapIds.Count > 0)
            {
                return ProgressedNormalMapIds[0];
            }
            return -1;
        }
    }

    int LastMapIdWithProgress
    {
        get
        {
            if(ProgressedNormalMapIds != null && ProgressedNormalMapIds.Count > 0)
            {
                return ProgressedNormalMapIds[ProgressedNormalMapIds.Count - 1];
            }
            return -1;
        }
    }

    /// <summary>
    /// An empty result is not cached, so PlayerInventory is asked again on the next access.
    /// </summary>
    List<int> SpecialMapIds
    {
        get
        {
            if(specialMapIds == null || specialMapIds.Count == 0)
            {
                specialMapIds = PlayerInventory.ProgressedSpecialMapIds();
            }
            return specialMapIds;
        }
    }

    List<int> ProgressedNormalMapIds
    {
        get
        {
            if(progressedNormalMapIds == null || progressedNormalMapIds.Count == 0)
            {
                progressedNormalMapIds = PlayerInventory.ProgressedNormalMapIds();
            }
            return progressedNormalMapIds;
        }
    }

    /// <summary>
    /// True only when the config's last mission has a progress entry with exactly 1 star. A missing
    /// entry gives false.
    /// </summary>
    bool IsLastMissionCompleted
    {
        get
        {
            if(Singleton<UserProfileManager>.Instance.UserProfile.MissionProgress.ContainsKey(Singleton<DataModelManager>.Instance.DataModel.Config.LastMissionId))
            {
                return Singleton<UserProfileManager>.Instance.UserProfile.MissionProgress[Singleton<DataModelManager>.Instance.DataModel.Config.LastMissionId].Stars == 1;
            }
            return false;
        }
    }

    /// <summary>
    /// The detail panel starts hidden at alpha 0. Startup is deferred through the StartupManager
    /// callback. The last-mission fields are copied from the model only when a model exists.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        missionDetailPanel.alpha = 0f;
        PersistentSceneObjects persistentObjects = GetComponent<PersistentSceneObjects>();
        TopHUDController topHUD = persistentObjects.GetPersistentObjectComponent<TopHUDController>() as TopHUDController;
        backButton = topHUD.GetComponentInChildren<BackButton>();
        transitionGlow.gameObject.SetActive(false);
        
        buyController = GetComponent<GachaOfferBuyController>();

        Singleton<StartupManager>.Instance.Callback(Startup);
        
        if (this.model != null)
        {
            this.lastMissionSuccessful = this.model.lastMissionSuccessful;
            this.lastMissionId = this.model.lastMissionId;
        }
    }

    public override void OnBeginTransitionIn()
    {
        base.OnBeginTransitionIn();
    }

    public override void OnEndTransitionIn()
    {
        // While a cinematic plays, the base transition end is queued on OnCinematicComplete, which
        // CheckForCinematicAndPlay fires and then clears once the cinematic is done.
        if(!isCinematicPlaying)
        {
            OnEndTransitionInHandler();
        }
        else
        {
            OnCinematicComplete += OnEndTransitionInHandler;
        }
    }

    void OnEndTransitionInHandler()
    {
        base.OnEndTransitionIn();
    }

    //////////////////////////
    // BUNDLE OFFERS
    //////////////////////////
    private static int numPotentialBundleImpressions = -1;

    /// <summary>
    /// The counter is static, so it keeps cycling through 0..N-1 across visits to this screen. Only
    /// 0 lets a bundle show. It starts at -1, so the first call moves it to 0 and shows. With N=3
    /// the calls give 0, 1, 2, 0, so bundles show on the first and fourth calls.
    /// </summary>
    private bool ShouldNotShowBundleBecauseOfImpressionCount()
    {
        int numChancesBetweenBundleImpressions =
            Singleton<DataModelManager>.Instance.DataModel.Config.NumChancesBetweenBundleOfferImpressions;

        // A config value of 0 would make the modulo below divide by zero, so 3 is used in its
        // place.
        if (numChancesBetweenBundleImpressions == 0)
        {
            Debug.LogWarning (
                "numChancesBetweenBundleOfferImpressions was 0, going with default of " +
                "3");
            numChancesBetweenBundleImpressions = 3;
        }
        
        numPotentialBundleImpressions = (numPotentialBundleImpressions + 1) % numChancesBetweenBundleImpressions;
        
        Debug.Log ("---- BundleOffers: numPotentialBundleImpressions: " + numPotentialBundleImpressions +
                   " numChancesBetweenBundleOfferImpressions: " + numChancesBetweenBundleImpressions);
        
        return numPotentialBundleImpressions != 0;
    }

    /// <summary>
    /// If a mission was just completed, the flag is cleared here so the completion counts once. A
    /// bundle unlocked at that exact mission skips the throttle and resets the counter. In every
    /// other case the impression throttle decides first, and then GetBundleUnlockedByLevel picks
    /// the bundle. The impression is recorded before the popup opens.
    /// </summary>
    private void OptionallyShowNewlyUnlockedBundle()
    {
        Debug.Log ("---- BundleOffers: checking whether we should show a newly unlocked bundle...");
        
        StoreItem justUnlockedBundle = null;
        
        int missionThatWasJustCompletedId =
            Singleton<UserProfileManager>.Instance.UserProfile.LastCompletedMissionId;
        
        if (MissionManager.JustCompletedMission)
        {
            MissionManager.JustCompletedMission = false;
            justUnlockedBundle = ThriftDataModel.StoreItem.GetBundleUnlockedAtSpecificLevel(missionThatWasJustCompletedId);
            
            if (justUnlockedBundle == null)
            {
                Debug.Log ("---- BundleOffers: just completed mission " +
                           missionThatWasJustCompletedId +
                           ", but did not just unlock a bundle");
                
                if (this.ShouldNotShowBundleBecauseOfImpressionCount())
                {
                    Debug.Log ("---- BundleOffers: not showing bundle; " +
                               "waiting for more impressions of the mission select screen");
                    return;
                }
            }
            else
            {
                // After this reset with N=3, the next throttled calls give 1 and 2 (hidden) and
                // then 0 (shown).
                numPotentialBundleImpressions = 0;
                Debug.Log ("---- BundleOffers: just unlocked a bundle. it will be shown. " +
                           "impression counter reset to 0.");
            }
        }
        else
        {
            if (this.ShouldNotShowBundleBecauseOfImpressionCount())
            {
                Debug.Log ("---- BundleOffers: not showing bundle; " +
                           "waiting for more impressions of the mission select screen");
                return;
            }
        }
        
        ThriftDataModel.StoreItem bundleToShow = null;
        if (justUnlockedBundle != null)
        {
            bundleToShow = justUnlockedBundle;
            Debug.Log ("---- BundleOffers: going to show justUnlockedBundle");
        }
        else
        {
            bundleToShow = StoreItem.GetBundleUnlockedByLevel(missionThatWasJustCompletedId);
            if (bundleToShow == null)
            {
                Debug.Log ("---- BundleOffers: bundle is null (none available, not an error) so " +
                           "don't show bundle popup");
                return;
            }
        }
        
        Debug.Log ("---- BundleOffers: showing bundle offer: " + bundleToShow.ToString());
        
        StoreHelper.RecordFirstBundleImpression(bundleToShow.Id);
        
        PopupManager.Show(new BundlePopupDataModel() { bundle = bundleToShow });
    }

    void Startup()
    {
        // SetLocationInfo reads this for normal maps when the map load coroutine reaches its end.
        lastCampaignMissionData = Singleton<DataModelManager>.Instance.DataModel.Missions[Singleton<DataModelManager>.Instance.DataModel.Config.LastMissionId];

        // Runs the map load and the post-mission popup choice. Its popups wait until the gacha and
        // rate-us popups opened below have closed.
        StartCoroutine(LoadLastVisitedLocationShowReward());

        // Show Gacha Offer popup here
        if(PlayerPrefs.HasKey(Constants.PlayerPrefKeys.MissionEnd))
        {
            ShowGachaOffer();
            // The key is removed so the gacha offer check runs once per mission end.
            PlayerPrefs.DeleteKey(Constants.PlayerPrefKeys.MissionEnd);
        }

        RateUsPopupHelper.ShowRateUsPopup();
    }

    // Select Missions Methods
    public void ToggleSelection(int missionId)
    {
        // Tapping the selected mission again deselects it, and tapping another switches to it.
        if (missionId == selectedMissionId)
        {
            DeselectMission();
        }
        else
        {
            SelectMission(missionId);
        }
    }

    void SelectMission(int missionId)
    {
        selectedMissionId = missionId;
        // The panel fades in over 0.3 s. The back button's alternateTarget is pointed at this
        // object, and DeselectMission clears it again.
        MissionDetailPanel mdp = missionDetailPanel.GetComponent<MissionDetailPanel>();
        mdp.panelObj.SetActive(true);
        mdp.FillMissionData(missionId);
        HOTween.To(missionDetailPanel, 0.3f, "alpha", 1f);
        backButton.alternateTarget = gameObject;
    }

    void DeselectMission()
    {
        if (selectedMissionId < 0)
        { 
            return;
        }

        // Clears every UIToggle under this object so no mission hotspot stays highlighted.
        UIToggle[] toggles = GetComponentsInChildren<UIToggle>();
        foreach (UIToggle toggle in toggles)
        {
            toggle.value = false;
        }
        selectedMissionId = -1;
        HOTween.To(missionDetailPanel, 0.3f, "alpha", 0f);
        backButton.alternateTarget = null;
    }

    void OnDragFinished()
    {
        // Stores the scroll x under a key ending in "_" plus the map id. ScrollMap reads the same
        // key when the map loads again.
        PlayerPrefs.SetFloat(Constants.PlayerPrefKeys.MissionSelectLastMapSeen + "_" + loadedMapId.ToString(), scrollView.transform.position.x);
    }

    void OnCloseMission()
    {
        DeselectMission();
    }

    void OnBackButton()
    {
        DeselectMission();
        
		// Do not propagate back button click
    }

    // Buttons
    void OnStartMission()
    {
        // Does nothing when no mission is selected.
        if (selectedMissionId >= 0)
        {
            CharacterPrepSceneModel nestedModel = new CharacterPrepSceneModel();
            nestedModel.missionId = selectedMissionId;
            SceneTransitionManager.PushToScene(SceneRegistry.Scene.CharacterPrep, nestedModel, true);
        }
    }

    void OnNextLocation()
    {
        // Steps within whichever list holds the current map. If the current map is last, or not
        // found (index -1), the player moves to the other set of maps through
        // OnSpecialAreaButtonClick.
        List<int> mapIds = (Singleton<DataModelManager>.Instance.DataModel.IsMapSpecial(loadedMapId)) ? SpecialMapIds : ProgressedNormalMapIds;

        int indexOfCurrentMap = mapIds.FindIndex(id => id == loadedMapId);
        
        if(indexOfCurrentMap >= 0 && (indexOfCurrentMap + 1) < mapIds.Count)
        {
            StartCoroutine(LoadMap(mapIds[indexOfCurrentMap + 1], 1));
        }
        else
        {
            OnSpecialAreaButtonClick();
        }
    }

    void OnPrevLocation()
    {
        List<int> mapIds = (Singleton<DataModelManager>.Instance.DataModel.IsMapSpecial(loadedMapId)) ? SpecialMapIds : ProgressedNormalMapIds;

        int indexOfCurrentMap = mapIds.FindIndex(id => id == loadedMapId);

        // Example: list [4, 7, 9] with map 7 loaded gives index 1, so map 4 loads sliding from the
        // left. With map 4 loaded, index 0 switches to the special area instead.
        if(indexOfCurrentMap > 0)
        {
            StartCoroutine(LoadMap(mapIds[indexOfCurrentMap - 1], -1));
        }
        else
        {
            OnSpecialAreaButtonClick();
        }
    }

    /// <summary>
    /// Incremented each time the screen is reached from mission results. ShowEventReminderPopup
    /// fires only when it is a multiple of MissionEventPopupCount.
    /// </summary>
    static int showEventNavPopup;

    /// <summary>
    /// With no running event, this toggles between map sets. From a special map it goes to the
    /// first progressed normal map, and from a normal map to the last special map. Nothing happens
    /// when the target list is empty.
    /// </summary>
    public void OnSpecialAreaButtonClick()
    {
        if (Singleton<DataModelManager>.Instance.DataModel.CurrentlyRunningEvent != null)
        {
            //if the event is running we just go next to the event map
            LoadEventMap();
        }
        else
        {
            if(Singleton<DataModelManager>.Instance.DataModel.IsMapSpecial(loadedMapId))
            {
                if(ProgressedNormalMapIds != null && ProgressedNormalMapIds.Count > 0)
                {
                    StartCoroutine(LoadSpecialArea(ProgressedNormalMapIds[0]));
                }
            }
            else
            {
                if(SpecialMapIds != null && SpecialMapIds.Count > 0)
                {
                    StartCoroutine(LoadSpecialArea(SpecialMapIds[SpecialMapIds.Count - 1]));
                }
            }
        }
    }
    
    /// <summary>
    /// Shows a simple OK popup.
    /// </summary>
    private void OnComingSoon()
    {
        StandardPopupDataModel popup =
            StandardPopupDataModel.Ok("Coming Soon!",
                "Stay tuned for more maps", StandardPopupDataModel.StandarPopupType.Normal);
        PopupManager.Show(popup);
    }

    ////////////////////////////
    // Loading Location Functions
    ////////////////////////////

    // for special maps transitionDir = -1, for regular maps transitionDir = 1
    IEnumerator ScrollMap(int mapId, GameObject prevLocation, int transitionDir)
    {
        // Each newly loaded map gets its own scroll view, so the drag-end handler is attached
        // again here.
        scrollView = locationObject.GetComponentInChildren<UIScrollView>();
        // set drag finished delegate
        scrollView.onDragFinished = OnDragFinished;

        // The target position is the scroll view's current position, with x replaced by the saved
        // value for this map when one exists.
        Vector3 transOffset = scrollView.transform.position;
        
        // Load last scroll position
        if (PlayerPrefs.HasKey(Constants.PlayerPrefKeys.MissionSelectLastMapSeen + "_" + mapId.ToString()))
        {
            transOffset.x = PlayerPrefs.GetFloat(Constants.PlayerPrefKeys.MissionSelectLastMapSeen + "_" + mapId.ToString());
        }
        
        if (prevLocation != null)
        {
            UIPanel[] prevLocationPanels = prevLocation.GetComponentsInChildren<UIPanel>();
            foreach (UIPanel panel in prevLocationPanels)
            {
                // Lowers the previous map's panels by 20 so the incoming map draws over it while
                // sliding.
                panel.depth = panel.depth - 20;
            }
            
            transitionGlow.gameObject.SetActive(true);
            transitionGlow.transform.position = (transitionDir < 0) ? leftTransitionPos.position : rightTransitionPos.position;
            
            Vector3[] corners = locationObject.GetComponent<MissionLocation>().background.GetComponent<UIWidget>().worldCorners;
            
            Vector3 start = transOffset;
            
            // For direction -1 the map starts left of the left marker by the background's width.
            // NGUI worldCorners run bottom-left, top-left, top-right, bottom-right, so
            // corners[3].x minus corners[1].x is that width. For direction 1 it starts at the
            // right marker.
            start.x = (transitionDir < 0) ? leftTransitionPos.position.x - (corners[3].x - corners[1].x) : rightTransitionPos.position.x;
            
            Vector3 end = transOffset;
            
            // The duration keeps the slide speed constant. For example, a distance of 10 units at
            // transitionSpeed 5 takes 2 seconds.
            float totalTime = Vector3.Distance(start, end) / transitionSpeed;
            float currTime = 0.0f;
            while (currTime <= totalTime)
            {
                currTime += Time.deltaTime;
                
                // On the last frame currTime/totalTime can pass 1. Vector3.Lerp clamps t to 1, so
                // the map ends exactly at the target.
                scrollView.transform.position = Vector3.Lerp(start, end, currTime / totalTime);
                
                // The glow moves opposite to transitionDir at the same speed as the slide.
                transitionGlow.transform.position -= new Vector3(transitionDir * transitionSpeed * Time.deltaTime, 0f);
                
                yield return null;
            }
            
            transitionGlow.gameObject.SetActive(false);
        }
        else
        {
            // On the first load there is no previous map, so the map jumps straight to its saved
            // position.
            scrollView.transform.position = transOffset;
        }
    }

    // currently formula based on current mission unlocking the NEXT map
    void SetLocationInfo(int mapId, bool showRightButtonHelp)
    {
        if(Singleton<DataModelManager>.Instance.DataModel.IsMapSpecial(mapId))
        {
            // Special maps take their first and last flags from their position in SpecialMapIds,
            // and never show the campaign-finished state or the right-button help.
            int indexOfCurrentMap = SpecialMapIds.FindIndex(id => id == mapId);
            
            bool isFirstMap = indexOfCurrentMap == 0;
            bool isLastMap = indexOfCurrentMap == SpecialMapIds.Count - 1;
            missionLocationSelector.SetLocationInfo(mapId, isFirstMap, isLastMap, false, false, true);
        }
        else
        {
            // The campaign-finished state is shown only on the map that holds the config's last
            // campaign mission, and only once PlayerInventory reports the campaign complete.
            bool campaignFinished = PlayerInventory.IsCampaignMissionsComplete && lastCampaignMissionData.MapId == mapId;

            missionLocationSelector.SetLocationInfo(mapId, mapId == FirstMapIdWithProgress, mapId == LastMapIdWithProgress, campaignFinished, showRightButtonHelp, false);
        }


        EventMaster evt = Singleton<DataModelManager>.Instance.DataModel.CurrentlyRunningEvent;
    }

    /// <summary>
    /// True if any EventMaster entry is held on this map. Every entry is scanned, with no early
    /// exit.
    /// </summary>
    private bool IsEventMap(int mapId)
    {
        bool isEventMap = false;

        // A map is an event map when an event in EventMaster is held on it.
        foreach (EventMaster evt in Singleton<DataModelManager>.Instance.DataModel.EventMaster.Values)
        {
            if (evt.MapId == mapId)
            {
                isEventMap = true;
            }
        }

        return isEventMap;
    }

    /// <summary>
    /// Returns the map of a mission on a different map whose UnlockedBy is this mission, and only
    /// while this mission has 1 star. If several missions match, the last one iterated wins.
    /// Returns -1 when nothing matches or the mission is not in the data model.
    /// </summary>
    private int DoesMissionUnlockNewMap(int missionId)
    {
        int mapIdUnlocked = -1;

        // return -1 if the mission doesnt exist in the data model
        if(!Singleton<DataModelManager>.Instance.DataModel.Missions.ContainsKey(missionId))
        {
            return mapIdUnlocked;
        }

        int currentMissionMapId = Singleton<DataModelManager>.Instance.DataModel.Missions[missionId].MapId;

        // find a mission on another map that this mission unlocks, if this mission is complete.
        foreach(var mission in Singleton<DataModelManager>.Instance.DataModel.Missions.Values)
        {
            if((mission.UnlockedBy == missionId) && (mission.MapId != currentMissionMapId) 
               && Singleton<UserProfileManager>.Instance.UserProfile.MissionProgress[missionId].Stars == 1)
            {
                mapIdUnlocked = mission.MapId;
            }
        }

        return mapIdUnlocked;
    }

    private bool IsLastMission(int missionId)
    {
        return Singleton<DataModelManager>.Instance.DataModel.Config.LastMissionId == missionId;
    }

    /// <summary>
    /// True only for the config's start special mission, when it has a progress entry with exactly
    /// 1 star.
    /// </summary>
    private bool IsStartSpecialMission(int missionId)
    {
        return ( Singleton<DataModelManager>.Instance.DataModel.Config.StartSpecialMissionId == missionId) && 
               ( Singleton<UserProfileManager>.Instance.UserProfile.MissionProgress.ContainsKey(missionId)) &&
               ( Singleton<UserProfileManager>.Instance.UserProfile.MissionProgress[missionId].Stars == 1);
    }

    IEnumerator CheckForCinematicAndPlay(int mapId)
    {
        // Plays the map's cinematic once per map and cinematic pair, tracked by a PlayerPrefs
        // flag. OnCinematicComplete is fired and cleared whether or not anything played.
        int cinematicId = Singleton<DataModelManager>.Instance.DataModel.Maps[mapId].CinematicId;

        if( cinematicId > 0 && Singleton<DataModelManager>.Instance.DataModel.Cinematics.ContainsKey(cinematicId))
        {
            string prefKey = Constants.PlayerPrefKeys.ViewedCinematic + mapId.ToString() + cinematicId.ToString();
            if(PlayerPrefs.GetInt(prefKey,0) == 0)
            {
                // A clone of the mapLoader proxy under cinematicParent hosts the cinematic and is
                // destroyed after playback.
                GameObject cinematicPrefab = Instantiate(mapLoader.gameObject) as GameObject;
                PrefabProxy proxy = cinematicPrefab.GetComponent<PrefabProxy>();
                proxy.transform.parent = cinematicParent;
                proxy.transform.localPosition = Vector3.one;
                proxy.transform.localScale = Vector3.one;


                // HACK: Mute Background audio for cinematics
                TopHUDController hud = GetComponentInChildren<TopHUDController>();
                if(hud != null)
                {
                    hud.StopAudio();
                }
                // END HACK

                isCinematicPlaying = true;
                // The flag is set before playback, so the cinematic counts as viewed even if
                // playback does not finish.
                PlayerPrefs.SetInt(prefKey, 1);
                yield return StartCoroutine(UI.Cinematic.CinematicController.LoadAndPlay(proxy,cinematicId));

                // HACK: Unmute Background audio for after cinematics
                if(hud != null)
                {
                    hud.PlayAudio();
                }
                // END HACK

                isCinematicPlaying = false;

                Destroy(proxy.gameObject);
            }
        }

        yield return null;
        
        if(OnCinematicComplete != null )
        {
            OnCinematicComplete();
        }
        // Handlers are cleared after firing so each queued handler runs only once.
        OnCinematicComplete = null;
    }

    event System.Action OnCinematicComplete;

    IEnumerator LoadSpecialArea(int mapId)
    {
        // Special maps slide in from the left (-1) and other maps from the right (1).
        yield return StartCoroutine(LoadMap(mapId, 
                                 (Singleton<DataModelManager>.Instance.DataModel.IsMapSpecial(mapId)) ? -1 : 1 ));
    }
    
    IEnumerator LoadMapAsset(int mapId)
    {
        ThriftDataModel.DataModel dm = Singleton<DataModelManager>.Instance.DataModel;
        // A temporary proxy under locationParent loads the map prefab from its bundle. The prefab
        // is then moved to locationParent and the proxy destroyed. Replacing locationObject here
        // is what ScrollMap and the hotspot creation in LoadMap depend on.
        GameObject progressLoaderPrefab = Instantiate(mapLoader.gameObject) as GameObject;
        PrefabProxy proxy = progressLoaderPrefab.GetComponent<PrefabProxy>();
        proxy.transform.parent = locationParent.transform;
        proxy.transform.ResetLocal();
        
        // Load the map
        yield return StartCoroutine(proxy.ChangeAssetCoroutine(
            dm.Maps[mapId].MapAsset, 
            dm.GetMapBundleId(dm.Maps[mapId]),
            null,
            false
            ));
        
        yield return null;
        locationObject = proxy.GetComponent<PrefabProxy>().Prefab;
        locationObject.transform.parent = locationParent.transform;
        locationObject.transform.ResetLocal();
        
        Destroy(proxy.gameObject);
        
        // doing it this way cause it handles not having any UIRects
        var rects = locationObject.GetComponentsInChildren<UIRect>();
        foreach(var rect in rects) rect.ParentHasChanged();
    }

    /// <summary>
    /// Loads the map.
    /// </summary>
    /// <returns>The map.</returns>
    /// <param name="mapId">Map identifier.</param>
    /// <param name="transitionDir">Transition direction.</param>
    /// <param name="showRightButtonHelp">Whether or not to show the only on map help.</param>
    IEnumerator LoadMap(int mapId, int transitionDir, bool showRightButtonHelp = false)
    {
        // Steps run in order: block input, record the map id, update the star label, play the
        // cinematic, load the asset, add hotspots, slide in, destroy the old map, set location
        // info, deselect, save the map id and unblock.
        if (loadedMapId != mapId && !isMapLoading)
        {
            // Captured before LoadMapAsset overwrites locationObject, so the old map can slide out
            // and then be destroyed.
            GameObject prevLocation = locationObject;

            isMapLoading = true;
            screenBlocker.SetActive(true);
            loadedMapId = mapId;
            // Shows "earned / total" stars, for example "12 / 30".
            mapProgressDisplay.text = PlayerInventory.StarsEarnedForMap(loadedMapId) + " / " + Singleton<DataModelManager>.Instance.DataModel.GetTotalStarsForMap(loadedMapId);
            
            //check for cinematic and play
            yield return StartCoroutine(CheckForCinematicAndPlay(loadedMapId));
            
            yield return StartCoroutine(LoadMapAsset(loadedMapId));
            
            // Hotspots are created before the slide so they move in with the map.
            locationObject.GetComponent<MissionLocation>().CreateHotSpots(missionButtonCreatorPrefab, loadedMapId);

            yield return StartCoroutine(ScrollMap(loadedMapId, prevLocation, transitionDir));

            // The old map is removed only after the slide, since it stays visible under the new
            // one during the transition.
            if (prevLocation != null)
            {
                // Destroy prefab
                prevLocation.transform.parent = null;
                prevLocation.SetActive(false);
                Destroy(prevLocation);
                prevLocation = null;
            }
            
            SetLocationInfo(loadedMapId, showRightButtonHelp);
            DeselectMission();
            // LastVisitedMapId reads this on the next visit, as long as the map is still in one of
            // the progressed lists.
            PlayerPrefs.SetInt(Constants.PlayerPrefKeys.LastMapVisited, loadedMapId);
            screenBlocker.SetActive(false);
            isMapLoading = false;
        }
    }
    
    /// <summary>
    /// Reads and consumes the MissionComplete key, loads the last visited map, waits until every
    /// popup has closed and then shows at most one follow-up popup.
    /// </summary>
    IEnumerator LoadLastVisitedLocationShowReward()
    {
        int newMapId = -1;
        int mapId = LastVisitedMapId;
        bool showMapRewardPopup = false;
        bool newMapUnlocked = false;
        bool unlockedSpecialArea = false;
        bool newMapIsEvent = false;

        if (mapId < 0)
        {
            // The fallback can also be -1 when no normal map has progress.
            mapId = FirstMapIdWithProgress;
        }

        if (PlayerPrefs.HasKey(Constants.PlayerPrefKeys.MissionComplete))
        {
            int completedMissionId = PlayerPrefs.GetInt(Constants.PlayerPrefKeys.MissionComplete);
            newMapId = DoesMissionUnlockNewMap(completedMissionId);

            // true if the completed mission unlocks a new map
            newMapUnlocked = newMapId > -1;

            if (newMapUnlocked)
            {
                newMapIsEvent = IsEventMap(newMapId);
            }

            showMapRewardPopup = newMapUnlocked || (IsLastMission(completedMissionId) && IsLastMissionCompleted);

            unlockedSpecialArea = IsStartSpecialMission(completedMissionId);
            PlayerPrefs.DeleteKey(Constants.PlayerPrefKeys.MissionComplete);
        }

        // load the map and stop execution until we are complete.
        yield return StartCoroutine(LoadMap(mapId, 1, newMapUnlocked));
        
        // Waits until the gacha and rate-us popups opened in Startup are gone, so the next popup
        // does not stack on them.
        while(PopupManager.PopupCount > 0)
        {
            yield return null;
        }

        // Checked in priority order: an event map unlock when the event is accessible, a
        // special-area unlock when no event is accessible, a plain map unlock, an event reminder
        // and finally a bundle offer.
        if (newMapIsEvent && PlayerInventory.IsCurrentEventAccessible )
        {
            MapUnlockPopupSceneModel popup = new MapUnlockPopupSceneModel(Singleton<DataModelManager>.Instance.DataModel.Maps[newMapId], GoToNewMap);
            PopupManager.Show(popup);
        }
        else if (unlockedSpecialArea && !PlayerInventory.IsCurrentEventAccessible )
        {
            MapUnlockPopupSceneModel popup = new MapUnlockPopupSceneModel(Singleton<DataModelManager>.Instance.DataModel.Maps[newMapId], GoToNewMap);
            PopupManager.Show(popup);
        }
        else if (newMapUnlocked && !newMapIsEvent && !unlockedSpecialArea)
        {
            MapUnlockPopupSceneModel popup = new MapUnlockPopupSceneModel(Singleton<DataModelManager>.Instance.DataModel.Maps[newMapId], GoToNewMap);
            PopupManager.Show(popup);
        }
        else if (ShowEventReminderPopup(mapId))
        {
            EventReminderPopupSceneModel popup = new EventReminderPopupSceneModel(LoadEventMap, null);
            PopupManager.Show(popup);
        }
        else
        {
            OptionallyShowNewlyUnlockedBundle();
        }
        
        // The counter advances after the reminder check and starts at 0, so the first return from
        // results can show the reminder. With MissionEventPopupCount 3 it can show at counts 0, 3,
        // 6 and so on.
        if(model != null && model.isComingFromMissionResults)
        {
            showEventNavPopup++;
        }
       
    }
    #region Map Progress Popup

    void ShowMapProgress()
    {
        // Opens the star count popup for the map currently loaded.
        StarCountPopupSceneModel model = new StarCountPopupSceneModel(loadedMapId);
        PopupManager.Show(model);
    }
    
    #endregion

    #region Loading Popup Methods

    /// <summary>
    /// Besides the counter rule, the reminder needs an accessible event held on a different map
    /// than the one loaded, and an arrival from mission results.
    /// </summary>
    bool ShowEventReminderPopup(int newMapId)
    {
        return PlayerInventory.IsCurrentEventAccessible &&
         Singleton<DataModelManager>.Instance.DataModel.CurrentlyRunningEvent.MapId != newMapId &&
         showEventNavPopup % Singleton<DataModelManager>.Instance.DataModel.Config.MissionEventPopupCount == 0 
         && model != null && model.isComingFromMissionResults;
    }

    void LoadEventMap()
    {
        if (PlayerInventory.IsCurrentEventAccessible)
        {
            SceneTransitionManager.PushToScene(SceneRegistry.Scene.EventUX, null, true);
        }
    }

    void GoToNewMap(int newMapId)
    {
        // Passed as the unlock popup callback. The new map slides in from the right with the
        // right-button help shown.
        StartCoroutine(LoadMap(newMapId, 1, true));
    }

    #endregion

    #region GachaOfferPopup

    GachaOfferBuyController buyController;

    /// <summary>
    /// Picks the first offer that pops up on mission select, has a remind time above 0 and can be
    /// bought. Its popup shows if no reminder was ever saved, or if the time since the saved
    /// reminder is at least RemindTime hours. If no offer qualifies, remindUser stays false, so the
    /// last offer iterated is not shown.
    /// </summary>
    void ShowGachaOffer()
    {
        bool remindUser = false;
        Dictionary<int, GachaOffer> offers = Singleton<DataModelManager>.Instance.DataModel.GachaOffers;
        GachaOffer offerToShow = null;

        foreach(GachaOffer offer in offers.Values)
        {
            offerToShow = offer;
            if(offer.PopupToMissionSelect && offer.RemindTime > 0 && GachaHelper.CheckCanBuyOffer(offer, null))
            {
                if(PlayerPrefs.HasKey(Constants.PlayerPrefKeys.LastGachaRemindTime))
                {
                    string lastGachaRemindTimeSting = PlayerPrefs.GetString(Constants.PlayerPrefKeys.LastGachaRemindTime);
                    System.TimeSpan timeDifference = TimeUtility.TimeDifferenceFromServer(lastGachaRemindTimeSting);
                    // RemindTime counts hours. For example, with RemindTime 24 and 30 hours since
                    // the last reminder, 30 ≥ 24, so the offer is shown.
                    System.TimeSpan remindTime = new System.TimeSpan(offer.RemindTime, 0,0);
                    remindUser = timeDifference.CompareTo(remindTime) >= 0;
                }
                else
                {
                    remindUser = true;
                }
                break;
            }
        }

        if(remindUser && offerToShow != null)
        {
            // One timestamp is shared by all offers, and it is saved before the popup opens.
            PlayerPrefs.SetString(Constants.PlayerPrefKeys.LastGachaRemindTime, TimeUtility.ServerDateTime.ToString());
            buyController.Initialize(offerToShow);
            buyController.OnShowPopup(false);
        }

    }

    #endregion
}
