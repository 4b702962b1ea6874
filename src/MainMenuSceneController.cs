/*
 * Runs the main menu: once startup and the user profile are ready it shows promo, inbox,
 * mission-event and gacha-offer buttons, then either routes a new player into the tutorial mission
 * or shows the returning-player popups. Awake, Start and the scene transition overrides set this
 * up, and the rest runs in coroutines started there. PlayerPrefs keys remember which event and
 * offer popups and which event summary were already shown, so each appears at most once per id.
 * Button handlers push the other scenes through SceneTransitionManagerHelper.
 */
using System.Collections;
using ThriftDataModel;
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Linq;
using ThriftProtocol;

using Debug = UnityEngine.Debug;

public class MainMenuSceneController : GameSceneController<MainMenuSceneModel>
{
	/// <summary>
	/// Drag input from this controller reaches the turntable only while it is wired in Start;
	/// OnBeginTransitionOut clears it again.
	/// </summary>
	public SwipeGestureController gestureController;
	/// <summary>
	/// When false, drags are still received but DragInput ignores them.
	/// </summary>
	public bool useTurntableInteraction;

    // Inbox button
    public UILabel InboxCountLabel;
    public GameObject InboxButton;

    public GameObject[] PromoButtonObjs;
    public GameObject[] OfferButtonObjs;
    public GameObject MissionEventButton;
    public GameObject GachaOfferButton;
    public GameObject AddCurrencyButton;

    /// <summary>
    /// These four labels are found by child name in FindMissionEventButtonLabels and
    /// FindGachaOfferButtonLabels, and they stay null until those have run.
    /// </summary>
    private UILabel gachaOfferButtonLabel;
    private UILabel gachaOfferButtonCountdownLabel;
    private UILabel missionEventButtonLabel;
    private UILabel eventButtonCountdownLabel;

    /// <summary>
    /// Set by ShowMissionEvents and ShowGachaOffers each time the menu finishes transitioning in;
    /// OnGachaOfferClick reads activeGachaOffer's ids.
    /// </summary>
    private EventMaster activeMissionEvent;
    private GachaOffer activeGachaOffer;

    private TopHUDController hud;
    private CharacterTurntableController turntableController;

    /// <summary>
    /// Static, so the value outlives this controller instance and later menu visits; it is set to
    /// true when the tutorial popup is shown.
    /// </summary>
    private static bool showTutorial = false;

	public override void Awake()
    {
		base.Awake();
		
		// Promo buttons need the data model, so they are set up from the startup callback and not
		// directly here.
		StartupManager.Instance.Callback(() => SessionReadyCallback());
    }

    protected void SessionReadyCallback()
    {
        // Check that promos loaded from the data model properly. If they did, show the promo buttons.
        if (DataModelManager.Instance.DataModel.Promos == null ||
            DataModelManager.Instance.DataModel.PromoButtons == null)
        {
            Debug.LogWarning("Main Menu Scene: Promos data loading failed.");
        }
        else
        {
            ShowPromoButtons();
        }
    }
    
    void Start()
    {
		// Get the 3D Characters
		PersistentSceneObjects pso = GetComponent<PersistentSceneObjects>();
		// The turntable and HUD live on persistent scene objects rather than in this scene, so
		// they are fetched through PersistentSceneObjects.
		turntableController = pso.GetPersistentObjectComponent<CharacterTurntableController>();
		
		gestureController.dragDelegate = DragInput;
		hud = pso.GetPersistentObjectComponent<TopHUDController>();
		this.ToggleMainMenuLogo(true);

        // Show the Inbox button (if applicable)
        StartCoroutine(ShowInboxButton());
    }

    /// <summary>
    /// A player with zero stars on the tutorial mission gets only the tutorial popup; everyone else
    /// gets the event and offer buttons, the event summary, the news popup and the offer and event
    /// popups. Runs after every completed transition in.
    /// </summary>
    private IEnumerator ShowTutorialWarning()
    {
        // Waits for the profile because star counts and mission progress come from it.
        yield return StartCoroutine (UserProfileManager.Instance.WaitForUserProfile());
        if (UserProfileManager.Instance.UserProfile.StarsEarnedForMission(Constants.tutMissionId) == 0)
        {
            CrossPromotionHelper.SetFirstRun(); // we don't want to show beginning of new cycle prerolls
            showTutorial = true;


            string title;
            string text;
            if (DataModelManager.Instance.DataModel.TutorialText.ContainsKey(0))
            {
                // Entry 0 of TutorialText holds the tutorial popup's title and text; without it a
                // built-in message with an empty title is used.
                TutorialTextEntry tutText = DataModelManager.Instance.DataModel.TutorialText[0];
                title = tutText.Title;
                text = tutText.Text;
            }
            else
            {
                title = string.Empty;
                text = "Our scanners have located Lockdown's soldiers in Texas! Prepare for battle!";
            }

            var popup = StandardPopupDataModel.Ok(
                title,
                text,
                () => 
                {
                    // The OK action shows the minigame loading screen first, then starts the
                    // tutorial mission and pushes the Minigame scene with a fresh model.
                    var pso = GetComponent<PersistentSceneObjects>();
                    var minigameLoadingScreenController = pso.GetPersistentObjectComponent<MinigameLoadingScreenController>();
                    minigameLoadingScreenController.ShowLoadingScreen();

                    if (model != null)
                    {
                        MissionManager.Instance.InitMission(Constants.tutMissionId);
                    }
                    MinigameSceneModel mm = new MinigameSceneModel();
                    SceneTransitionManager.PushToScene(SceneRegistry.Scene.Minigame, mm, true);
                },
                StandardPopupDataModel.StandarPopupType.Normal);
            PopupManager.Show(popup);
        }
        else
        {
            // The label lookups must come before ShowMissionEvents and ShowGachaOffers, which
            // write into those labels.
            FindMissionEventButtonLabels();
            FindGachaOfferButtonLabels();
            
            var evnt = ShowMissionEvents();
            var offer = ShowGachaOffers();

            ShowEventSummary();

            if(!CrossPromotionHelper.IsFirstRun)
            {
                NewsPopupHelper.ShowNewsPopup(() =>
                {
                    Debug.Log("Calling CrossPromotionHelper.ShowPostCinematicInterstitial");
                    CrossPromotionHelper.ShowPostCinematicInterstitial();
                });
            }

            // The offer popup is requested before the event popup, so that is their call order
            // when both apply.
            if (offer != null)
            {
                ShowGachaOfferPopup(offer);
            }
            
            if (evnt != null)
            {
                ShowMissionEventPopup(evnt);
            }
        }
    }

    /// <summary>
    /// Looks for one event the player had progress in (by map) that ended after the player's last
    /// server login but before now, and asks the server for the player's rank in it. For example,
    /// with last login before the end date and now after it, the event qualifies. At most one
    /// request is sent per call because the loop breaks right after sending, even before the
    /// response says whether a summary will show.
    /// </summary>
    private void ShowEventSummary()
    {
        if (DataModelManager.Instance.DataModel.EventMaster != null && UserProfileManager.Instance.UserProfile.MissionProgress != null)
        {
            List<EventMaster> events = new List<EventMaster>(DataModelManager.Instance.DataModel.EventMaster.Values);
            DateTime lastServerLogin = TimeUtility.ConvertServerTimeToDateTime(UserProfileManager.Instance.UserProfile.UserStats.LastLogin);

            List<int> mapIds = GetMapIdsWithProgress();

            // Remembers the last summarised event id so the same summary is not shown twice; 0 is
            // used when nothing is stored.
            int lastShowedEventId = PlayerPrefs.GetInt(Constants.PlayerPrefKeys.LastEventSummaryEventId, 0);

            foreach (EventMaster evt in events)
            {
                if (evt.EventId != lastShowedEventId && mapIds.Contains(evt.MapId))
                {
                    DateTime endDateTime = GetDateTimeFromString(evt.EndDate);
                    if (DateTime.UtcNow.CompareTo(endDateTime) > 0 && lastServerLogin.CompareTo(endDateTime) < 0)
                    {
                        GetRankRequest request = new GetRankRequest();
                        request.EventId = evt.EventId;

                        SessionManager.Instance.GetCurrentUserEventDetails(request, (err, response) =>
                        {
                            if (err == null)
                            {
                                if (response.MyRankStats != null && response.MyRankStats.Rank > 0)
                                {
                                    // The id is stored only when the player has a positive rank,
                                    // so an event where rank is 0 is not marked and can be
                                    // requested again on a later call.
                                    PlayerPrefs.SetInt(Constants.PlayerPrefKeys.LastEventSummaryEventId, evt.EventId);
                                    EventSummaryPopupModel model = new EventSummaryPopupModel()
                                    {
                                        EventMaster = evt, PlayerLeaderboardEntry = response.MyRankStats
                                    };
                                    PopupManager.Show(model);
                                }
                                
                            }
                            else
                            {
                                Debug.LogError("Wrong event data sent for event ID: " + evt.EventId);
                            }
                        });
                        break; // We only allow one event per login.
                    }
                }
            }

        }
    }

    /// <summary>
    /// Collects the distinct map ids of all missions in the player's MissionProgress, used to match
    /// events by MapId.
    /// </summary>
    private List<int> GetMapIdsWithProgress()
    {
        List<int> mapIds = new List<int>();

        foreach (MissionState ms in UserProfileManager.Instance.UserProfile.MissionProgress.Values)
        {
            // Throws if a progress entry's mission id is not in the Missions table.
            int mapId = DataModelManager.Instance.DataModel.Missions[ms.MissionId].MapId;

            if (!mapIds.Contains(mapId))
            {
                mapIds.Add(mapId);
            }
        }

        return mapIds;
    }

    /// <summary>
    /// An end date that cannot be parsed falls back to the current local time.
    /// </summary>
    private DateTime GetDateTimeFromString(string time)
    {
        DateTime endDate;
        bool isValidDate = DateTime.TryParse(TimeUtility.ConvertToValidFormat(time), out endDate);
        return isValidDate ? endDate : DateTime.Now;
    }

    private IEnumerator ShowInboxButton()
    {
        yield return StartCoroutine(UserProfileManager.Instance.WaitForUserProfile());

        int inboxCount = UserProfileManager.Instance.UserProfile.GiftInbox.Count;
        // The button is hidden when the gift inbox is empty, though the count label is still set.
        InboxCountLabel.text = string.Format("{0}", inboxCount);
        InboxButton.SetActive(inboxCount > 0);
    }

	public override void OnBeginTransitionOut()
    {		
        base.OnBeginTransitionOut();
		if( turntableController != null )
			turntableController.ResetAllModelRotations();
		
		// Cleared so drags stop reaching the turntable while another scene is active.
		gestureController.dragDelegate = null;
	}
	
	private void DragInput(Vector2 input)
	{
		if(useTurntableInteraction)
			turntableController.InteractWithTurntableModel(input);
	}

    public void OnPlay() {
		MissionChoicePopupModel model = new MissionChoicePopupModel(OnMissions);
		PopupManager.Show(model);
    }
	
	private void OnMissions() {
		var model = new MissionSelectSceneModel();
		SceneTransitionManagerHelper.PushToScene(SceneRegistry.Scene.MissionSelect, model, true);
	}
	
	public void OnStore() {
		var model = new StoreGachaSceneModel();
		SceneTransitionManagerHelper.PushToScene(SceneRegistry.Scene.StoreGacha, model, true);
	}
	
	public void OnCharacter() {
		var model = new CharacterPrepSceneModel();
		SceneTransitionManagerHelper.PushToScene(SceneRegistry.Scene.CharacterPrep, model, true);
		CrossPromotionHelper.ShowCharacterInterstitial();
	}

    public void OnGacha()
    {
        var model = new StoreGachaSceneModel();
        SceneTransitionManagerHelper.PushToScene(SceneRegistry.Scene.StoreGacha, model, true);
    }

    public void OnOfferWall()
    {
        Debug.Log("Offer Wall!");
        StartCoroutine(FyberManager.Instance.ShowOfferWall());
    }
	
	public override void OnBeginTransitionIn ()
    {
        base.OnBeginTransitionIn();
		
		ToggleMainMenuLogo(true);
	}
	
	public override void OnEndTransitionIn ()
    {
		base.OnEndTransitionIn();
        // Refresh runs before the tutorial check so the turntable is updated as soon as the menu
        // has finished appearing.
        GetComponent<SceneTurntableController>().Refresh();

		StartCoroutine(ShowTutorialWarning());
				
	}

    public void OnEndTransitionOut()
    {
		base.OnEndTransitionOut();
        ToggleMainMenuLogo(false);
    }

    public void OnInbox()
    {
        SceneTransitionManagerHelper.PushToScene(SceneRegistry.Scene.Inbox, null, true); 
    }

    /// <summary>
    /// Enabled promo entries are packed into the first slots of PromoButtonObjs in list order,
    /// while Setup gets the entry's index in the data list. For example, with entries 0 and 2
    /// enabled, slot 0 gets index 0 and slot 1 gets index 2. If more entries are enabled than there
    /// are slots, a warning is logged and the rest are skipped.
    /// </summary>
    void ShowPromoButtons()
    {
        List<PromoButton> promoButtons = DataModelManager.Instance.DataModel.PromoButtons;
        
        // Only set up the number of buttons there are buttons set up for.
        int promoButtonCount = 0;

        // For each promo in the list, if it is set to be enabled, enable it.
        for (int i = 0; i < promoButtons.Count; i++)
        {
            if(promoButtons[i].Enable > 0)
            {
                if(promoButtonCount >= PromoButtonObjs.Length)
                {
                    Debug.LogWarning(" You can't enable more than "+PromoButtonObjs.Length+" promo buttons!");
                    break;
                }

                PromoButtonObjs[promoButtonCount].SetActive(true);
                PromoButtonObjs[promoButtonCount].GetComponent<PromoButtonController>().Setup(promoButtons[i].DisplayName, 
                    i, promoButtons[i].DisplayName, promoButtons[i].LinkUrl);
                
                promoButtonCount++;
            }
        }

        // Show the offer wall button.
        bool showOfferWall = DataModelManager.Instance.DataModel.Config.OfferWallAndroid;

        if(showOfferWall)
        {
            // The offer wall button is taken from OfferButtonObjs at the index equal to the number
            // of promo buttons shown, so the shown layout decides which offer button appears.
            OfferButtonObjs[promoButtonCount].SetActive(true);
        }
    }

    void ToggleMainMenuLogo(bool status)
    {
    }

    /// <summary>
    /// Only direct children are checked, by exact name; if two children share a name, the later one
    /// wins.
    /// </summary>
    void FindMissionEventButtonLabels()
    {
        if (MissionEventButton != null)
        {
            for (int i = 0; i < MissionEventButton.transform.childCount; i++)
            {
                GameObject component = MissionEventButton.transform.GetChild(i).gameObject;
                if (component.name.Equals("CountdownLabel"))
                {
                    eventButtonCountdownLabel = component.GetComponent<UILabel>();
                }

                if (component.name.Equals("Label"))
                {
                    missionEventButtonLabel = component.GetComponent<UILabel>();
                }
            }
        }
    }

    void FindGachaOfferButtonLabels()
    {
        if (GachaOfferButton != null)
        {
            for (int i = 0; i < GachaOfferButton.transform.childCount; i++)
            {
                GameObject component = GachaOfferButton.transform.GetChild(i).gameObject;
                if (component.name.Equals("CountdownLabel"))
                {
                    gachaOfferButtonCountdownLabel = component.GetComponent<UILabel>();
                }

                if (component.name.Equals("Label"))
                {
                    gachaOfferButtonLabel = component.GetComponent<UILabel>();
                }
            }
        }
    }

    EventMaster ShowMissionEvents()
    {
        activeMissionEvent = null;

        // activeMissionEvent is reset first so a stale event from an earlier visit is not returned
        // when the current event is not accessible.
        if (PlayerInventory.IsCurrentEventAccessible)
        {
            activeMissionEvent = DataModelManager.Instance.DataModel.CurrentlyRunningEvent;

            if (activeMissionEvent != null)
            {
                ShowMissionEventButton(activeMissionEvent);
            }
        }

        return activeMissionEvent;
    }

    void ShowMissionEventButton(EventMaster evnt)
    {
        // A null TextOnHome keeps the button hidden even when the event is running.
        if (MissionEventButton != null && evnt.TextOnHome != null)
        {
            this.MissionEventButton.SetActive(true);
            missionEventButtonLabel.text = evnt.TextOnHome;
            eventButtonCountdownLabel.text = string.Empty;

            StartCoroutine(ShowMissionEventCountdown(evnt));
        }
    }

    /// <summary>
    /// Popups are tracked by the highest id seen: a stored 5 suppresses events 5 and lower, and
    /// event 6 would be shown and then stored. The id is stored only when a popup is shown, which
    /// requires a non-null Url.
    /// </summary>
    void ShowMissionEventPopup(EventMaster evnt)
    {
        bool showPopup = true;

        // Check to see if this event popup has already been shown.
        if (PlayerPrefs.HasKey(Constants.PlayerPrefKeys.ViewedMissionEvent))
        {
            if (PlayerPrefs.GetInt(Constants.PlayerPrefKeys.ViewedMissionEvent) >= evnt.EventId)
            {
                showPopup = false;
            }
            
        }

        // Only show the popup if there is a set URL
        if (showPopup && evnt.Url != null)
        {
            PlayerPrefs.SetInt(Constants.PlayerPrefKeys.ViewedMissionEvent, evnt.EventId);
            PlayerPrefs.Save();

            MissionEventPopupHelper.ShowMissionEventPopup(evnt.EventId);
        }
    }

    /// <summary>
    /// The date is parsed only to check it is valid; the label text is built from the raw EndDate
    /// string. The text is set once and the coroutine ends after one frame.
    /// </summary>
    IEnumerator ShowMissionEventCountdown(EventMaster evnt)
    {
        DateTime endDate;
        bool isValidDate = DateTime.TryParse(TimeUtility.ConvertToValidFormat(evnt.EndDate), out endDate);
        
        if (isValidDate)
        {
            eventButtonCountdownLabel.text = TimeUtility.SmartFormattedTimeRemaining(evnt.EndDate) + " left!";
        }

        yield return null;
    }

    #region Mission event

    public void OnMissionEventClick()
    {
        SceneTransitionManagerHelper.PushToScene(SceneRegistry.Scene.EventUX, null, true);
    }
    #endregion

    #region Gacha Offer
    /// <summary>
    /// The offer is returned even when CheckOfferAvailable fails, so the popup check in
    /// ShowGachaOfferPopup still sees it; only the button depends on availability.
    /// </summary>
    GachaOffer ShowGachaOffers()
    {
        activeGachaOffer = GachaHelper.GetDisplayToHomeOffer();

        if (activeGachaOffer != null && GachaHelper.CheckOfferAvailable(activeGachaOffer, null))
        {
            ShowGachaOfferButton(activeGachaOffer);
        }

        return activeGachaOffer;
    }

    void ShowGachaOfferButton(GachaOffer offer)
    {
        if (this.GachaOfferButton != null && offer.TextOnHome != null)
        {
            this.GachaOfferButton.SetActive(true);
            gachaOfferButtonLabel.text = offer.TextOnHome;
            gachaOfferButtonCountdownLabel.text = string.Empty;

            StartCoroutine(ShowGachaOfferCountdown(offer));
        }
    }

    void ShowGachaOfferPopup(GachaOffer offer)
    {
        bool showPopup = true;

        // Check to see if this event popup has already been shown.
        if (PlayerPrefs.HasKey(Constants.PlayerPrefKeys.ViewedGachaOffer))
        {
            // Same highest-id rule as the mission event popup, but stored under ViewedGachaOffer
            // and further gated by the offer's Popup flag and DetailUrl.
            if (PlayerPrefs.GetInt(Constants.PlayerPrefKeys.ViewedGachaOffer) >= offer.GachaOfferId)
            {
                showPopup = false;
            }
        }

        // Only show the popup if there is a set URL
        if (offer.Popup && offer.DetailUrl != null && showPopup)
        {
            PlayerPrefs.SetInt(Constants.PlayerPrefKeys.ViewedGachaOffer, offer.GachaOfferId);
            PlayerPrefs.Save();

            WebviewPopupSceneModel model = new WebviewPopupSceneModel(offer.DetailUrl, "Help");
            model.title = "Gacha Offer";
            PopupManager.Show(model);
        }
    }

    IEnumerator ShowGachaOfferCountdown(GachaOffer offer)
    {
        DateTime endDate;
        bool isValidDate = DateTime.TryParse(TimeUtility.ConvertToValidFormat(offer.EndAt), out endDate);

        if (isValidDate)
        {
            gachaOfferButtonCountdownLabel.text = TimeUtility.SmartFormattedTimeRemaining(offer.EndAt) + " left!";
        }

        yield return null;
    }

    public void OnGachaOfferClick()
    {
        // Both lookups throw if the offer's ids are missing from the data model dictionaries.
        Gacha gacha = DataModelManager.Instance.DataModel.Gachas[activeGachaOffer.GachaId];
        GachaOffer gachaOffer = DataModelManager.Instance.DataModel.GachaOffers[activeGachaOffer.GachaOfferId];

        // Go to the offer screen for the active gacha offer
        StoreGachaOfferSceneModel storeGachaOfferModel = new StoreGachaOfferSceneModel();
        storeGachaOfferModel.gacha = gacha;
        storeGachaOfferModel.gachaTypeImage = null;

        SceneTransitionManagerHelper.PushToScene(SceneRegistry.Scene.StoreGachaOffer, storeGachaOfferModel, true);
    }
    #endregion

    /// <summary>
    /// Parses a comma-separated list of id,value pairs from PlayerPrefs. For example "3,1,7,0"
    /// gives {3:1, 7:0}; in "3,1,7" the trailing 7 has no value and is dropped, and a pair with an
    /// unparsable part is skipped.
    /// </summary>
    Dictionary<int, int> GetViewStatuses(string key)
    {
        Dictionary<int, int> statuses = new Dictionary<int, int>();

        if (PlayerPrefs.HasKey(key))
        {
            string statusString = PlayerPrefs.GetString(key);

            if (statusString != null)
            {
                string[] components = statusString.Split(new char[] { ',' });
                for (int i = 0; i < components.Length; i += 2)
                {
                    int missionEventId;
                    bool didParse = int.TryParse(components[i], out missionEventId);
                    if (didParse && i + 1 < components.Length)
                    {
                        int value;
                        didParse = int.TryParse(components[i + 1], out value);
                        if (didParse)
                        {
                            // An id repeated in the string keeps its last value.
                            statuses[missionEventId] = value;
                        }
                    }
                }
            }
        }

        return statuses;
    }

    void SaveViewStatuses(Dictionary<int, int> statuses, string key)
    {
        PlayerPrefs.SetString(key, ViewStatusDictionaryToString(statuses));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Writes pairs in the format GetViewStatuses reads, for example {3:1, 7:0} becomes "3,1,7,0",
    /// and an empty dictionary becomes an empty string.
    /// </summary>
    string ViewStatusDictionaryToString(Dictionary<int, int> statuses)
    {
        var missionEventIds = statuses.Keys;
        string viewStatusString = string.Empty;

        int index = 0;
        foreach (int missionEventId in missionEventIds)
        {
            if (index > 0)
            {
                viewStatusString += ",";
            }
            viewStatusString += missionEventId;
            viewStatusString += ",";
            viewStatusString += statuses[missionEventId];
            index++;
        }

        return viewStatusString;
    }

    string RemoveQuotesFromDateString(string dateStr)
    {
        // Drops the first and last character when the trimmed string is longer than six
        // characters, so a quoted "abcdefg" loses its quotes. The length check uses the trimmed
        // text, but the cut is made on the untrimmed string.
        if (dateStr != null && dateStr.Trim().Length > 6)
        {
            dateStr = dateStr.Substring(1, dateStr.Length - 2);
        }

        return dateStr;
    }
}
