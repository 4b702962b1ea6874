/*
 * Drives the end-of-mission results screen. When the scene model is set, it decides whether the
 * mission belongs to the running event, picks which result panels apply, sets the win or fail
 * title, colors and music, and starts ShowPanels. ShowPanels runs in sequence: the event score
 * panel, a survival high-score banner, a map reward popup, then the buttons for the outcome, and
 * finally each result panel stacked and animated, with the experience panel last. The button
 * handlers then leave for level-up stats, the event screen, mission select or the gacha store,
 * reusing the isEventMission flag set in SetModel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ThriftDataModel;
using ThriftProtocol;

public class MissionCompleteSceneController : GameSceneController<MissionCompleteSceneModel>
{ 
    #region Exposed methods

    public UILabel mainTextLabel;
    public UIWidget[] winLooseWidgets;
    public Color winColor;
    public Color looseColor;
    public ResultsPanel[] panels;
    public ExperiencePanel expPanel;
    public Transform panelRoot;
    public ButtonController continueButton;
    public ButtonController levelupButton;
    public ButtonController continueButton2;
    public ButtonController buyGearButton;
    public GachaOfferBuyController buyController;
    public UISceneAudioController audioController;
    public AudioClip missionSuccessMusic;
    public AudioClip missionFailedMusic;
    public AudioSource backgroundMusic;
    public float holdTime = 3.0f;
    public float holdTimeAfterPopup = 2.0f;
    public EventScorePanel eventScorePanel;
    public GameObject highScorePanel;

    #endregion

    #region Private methods

    private float currentHoldTime = 0;
    /// <summary>
    /// Set in SetModel; ShowPanels, SetEndLevelUpValues and OnContinue read it to choose the event
    /// flow over mission select.
    /// </summary>
    private bool isEventMission;

    /// <summary>
    /// Reports to the analytics SDK the new level when the character leveled up, the mission id as
    /// a numeric tag, and a success or fail event keyed by mission id.
    /// </summary>
    private void SendOLData()
    {
        if(model.characterLevelUp)
        {
            OtherLevelsSDK.SetTagValue("", "Level", model.levelUpData.endLevel.ToString(), "numeric");
        }
        OtherLevelsSDK.SetTagValue("", "Mission", model.mission.MissionId.ToString(), "numeric");
        if(model.missionSuccessful)
        {
            OtherLevelsSDK.RegisterEvent("MissionSuccess", model.mission.MissionId.ToString());
        }
        else
        {
            OtherLevelsSDK.RegisterEvent("MissionFail", model.mission.MissionId.ToString());
        }
    }
    
    private void Start ()
    {
        SendOLData();
        
        // Win and lose stingers play only for missions with a boss; other missions rely on the
        // background music chosen in SetModel.
        if (model.hasBoss && model.missionSuccessful){
            this.audioController.PlayOneShot(this.audioController.GetClip("Player_Win"));
        }
        else if (model.hasBoss && ! model.missionSuccessful)
        {
            this.audioController.PlayOneShot(this.audioController.GetClip("Player_Lose"));
        }
    }

    public override void OnEndTransitionIn()
    {
        base.OnEndTransitionIn();

        // GetComponent expects a SceneTurntableController on this same GameObject, refreshed once
        // the transition in has finished.
        this.GetComponent<SceneTurntableController>().Refresh();
    }


    protected override void SetModel(SceneModel sceneModel)
    {
        base.SetModel(sceneModel);

        var eventMaster = Singleton<DataModelManager>.Instance.DataModel.CurrentlyRunningEvent;
        // The mission counts as an event mission only while an event is running, the mission is
        // that event's easy, normal or hard mission, and its PointId has an entry in
        // ScoreToPoints.
        isEventMission = (
                                eventMaster != null &&
                                (
                                    eventMaster.EasyMissionId == model.mission.MissionId ||
                                    eventMaster.NormalMissionId == model.mission.MissionId ||
                                    eventMaster.HardMissionId == model.mission.MissionId
                                )
                                &&
                                Singleton<DataModelManager>.Instance.DataModel.ScoreToPoints.ContainsKey(model.mission.PointId)
                            );
        // Both overlay panels start hidden; ShowPanels turns them on only when their conditions
        // hold.
        eventScorePanel.gameObject.SetActive(false);

        highScorePanel.SetActive(false);
        
        List<ResultsPanel> panelsToShow = new List<ResultsPanel>();
        if (model != null)
        {
            // Each panel prefab decides from the stats and server response whether it applies; the
            // order of the panels array is kept and becomes the stacking order.
            foreach (var p in panels)
            {
                if (p.ShouldShow(model.playerStats, model.serverResponse))
                    panelsToShow.Add(p);
            }
            

            // The coroutine runs across frames, so the title, colors and music below are set
            // before any panel appears.
            StartCoroutine(ShowPanels(panelsToShow));

            mainTextLabel.text = model.missionSuccessful ? "MISSION COMPLETE!" : "MISSION FAILED...";
            foreach (var widget in winLooseWidgets)
            {
                widget.color = model.missionSuccessful ? winColor : looseColor;
            }

            if(this.backgroundMusic != null) {
				if(model.missionSuccessful) {
					this.backgroundMusic.clip = this.missionSuccessMusic; 
				} else {
					this.backgroundMusic.clip = this.missionFailedMusic;
				}
				// Uses the player's music volume setting rather than the volume set on the
				// AudioSource.
				float vol = Singleton<VolumeController>.Instance.GetVolume(VolumeController.VolumeType.Music);
				this.backgroundMusic.volume = vol;
				this.backgroundMusic.Play();
            }
        }

    }

    private System.Collections.IEnumerator ShowPanels(List<ResultsPanel> panelsToShow)
    {
        // Panels already placed, in order; PlacePanel reads the last one to stack the next below
        // it.
        LinkedList<ResultsPanel> allPanels = new LinkedList<ResultsPanel>();
        
        if(isEventMission) {
            // Waits until the event score panel is closed before anything else is shown.
            yield return StartCoroutine(ShowEventScorePanel());
        }

        if(model.playerStats.IsNewHighScore && model.mission.IsSurvival) {
            highScorePanel.SetActive(true);
            Utilities.FireAllNGUITweensInChildren(highScorePanel);
            // Holds the banner for the duration of the first TweenAlpha found among its children,
            // then hides it.
            yield return new WaitForSeconds(highScorePanel.GetComponentInChildren<TweenAlpha>().duration);
            highScorePanel.SetActive(false);
        }

        // Shown only when the server sent a map reward and the map has a reward defined; the
        // sequence waits until the popup closes.
        if(model.serverResponse.MapReward != null && Singleton<DataModelManager>.Instance.DataModel.IsMapRewardPresentForMap(model.mission.MapId) == true) { 
            yield return StartCoroutine(ShowMapRewardPopup());
        }

        // Exactly one path is offered: level-up takes priority; otherwise success shows
        // continueButton, and failure shows continueButton2 together with the buy-gear button.
        continueButton.gameObject.SetActive(false == model.serverResponse.LevelUp && true == model.missionSuccessful);
        continueButton2.gameObject.SetActive(false == model.serverResponse.LevelUp && false == model.missionSuccessful);
        buyGearButton.gameObject.SetActive(false == model.serverResponse.LevelUp && false == model.missionSuccessful);
        levelupButton.gameObject.SetActive(model.serverResponse.LevelUp);

        for (int i = 0; i < panelsToShow.Count; i++)
        {
            // Works on an instantiated copy, so the prefabs in the panels array are left
            // unchanged.
            ResultsPanel panelInstance = Instantiate(panelsToShow[i]) as ResultsPanel;
            panelInstance.Initialize(model.playerStats, model.serverResponse, model.mission, model.missionSuccessful);
            PlacePanel(panelInstance, allPanels);
            allPanels.AddLast(panelInstance);

        }

        expPanel.Initialize(model.playerStats, model.serverResponse, model.mission, model.missionSuccessful);

        foreach (var panel in allPanels)
        {
            // Animations play one panel after another, each waiting for the previous one to
            // finish, with the experience panel last.
            yield return StartCoroutine(panel.DoPostScrollAnimations());
        }

        yield return StartCoroutine(expPanel.DoPostScrollAnimations());
    }

    /// <summary>
    /// Fills the event panel with the level score, the earned and total event points and the
    /// running event, then yields every frame until something deactivates the panel's GameObject.
    /// </summary>
    private IEnumerator ShowEventScorePanel() {
        eventScorePanel.gameObject.SetActive(true);
        eventScorePanel.UpdateUI(
                                model.playerStats.levelScore,
                                model.serverResponse.EarnedEventPoints,
                                model.serverResponse.TotalEventPoints,
                                model.mission,
                                Singleton<DataModelManager>.Instance.DataModel.CurrentlyRunningEvent
                            );
        while(eventScorePanel.gameObject.activeSelf == true) {
            yield return null;
        }
    }

    private void PlacePanel(ResultsPanel currPanel, LinkedList<ResultsPanel> previousPanels)
    {
        Transform currTf = currPanel.transform;

        Utilities.ReparentTransformWRT(panelRoot, currTf);

        // Stacks panels downward from the root, treating localPosition as the widget's center.
        // With heights 200 then 100, the first goes to y = 0 - 100 = -100 and the second to y =
        // (-100 - 100) - 50 = -250, so each top meets the previous bottom.
        float prevY = previousPanels.Count == 0 ? 0 : previousPanels.Last.Value.transform.localPosition.y - previousPanels.Last.Value.GetComponent<UIWidget>().height*0.5f;
        float height = -currPanel.GetComponent<UIWidget>().height*0.5f;
        float newY = prevY + height;
        currTf.localPosition = new Vector3(0,newY,0);
    }
    
    /// <summary>
    /// Copies the character's current level, HP and melee and ranged damage into the level-up model
    /// and sets where that scene returns to: the event screen for event missions, otherwise mission
    /// select, told the last mission id and result.
    /// </summary>
    private void SetEndLevelUpValues(ThriftProtocol.Character character, CharacterLevelupStatsModel popupModel)
    {
        popupModel.endLevel = character.Level;
        popupModel.endHp = character.Hp;
        popupModel.endMeleeDmg = character.DpMelee;
        popupModel.endRangedDmg = character.DpRanged;
        if(isEventMission) {
            popupModel.popSceneOverride = SceneRegistry.Scene.EventUX;
            popupModel.popSceneModelOverride = null;
        } else {
            popupModel.popSceneOverride = SceneRegistry.Scene.MissionSelect;
            MissionSelectSceneModel missionSelectModel = new MissionSelectSceneModel();
            missionSelectModel.lastMissionSuccessful = model.missionSuccessful;
            missionSelectModel.lastMissionId = model.mission.MissionId;
            popupModel.popSceneModelOverride = missionSelectModel;
        }
    }

    public void OnLevelup()
    {
        // Shows the post-mission interstitial first, then writes the end values into levelUpData
        // before popping to the level-up stats scene.
        CrossPromotionHelper.ShowPostMissionInterstitial(model.missionSuccessful, model.mission.MissionId);
        SetEndLevelUpValues(Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter, model.levelUpData);
        SceneTransitionManager.PopToScene(SceneRegistry.Scene.CharacterLevelupStats, model.levelUpData);
    }

    public void OnContinue()
    {
        CrossPromotionHelper.ShowPostMissionInterstitial(model.missionSuccessful, model.mission.MissionId);
        if(isEventMission) {
            SceneTransitionManager.PopToScene(SceneRegistry.Scene.EventUX);
        } else {
            MissionSelectSceneModel missionSelectModel = new MissionSelectSceneModel();
            missionSelectModel.lastMissionSuccessful = model.missionSuccessful;
            missionSelectModel.lastMissionId = model.mission.MissionId;
            // Unlike the level-up route, this model also flags that mission select is entered from
            // the results.
            missionSelectModel.isComingFromMissionResults = true;
            SceneTransitionManager.PopToScene(SceneRegistry.Scene.MissionSelect, missionSelectModel);
        }
    }

    public void OnBuyGear()
    {
        Dictionary<int, ThriftDataModel.GachaOffer> offers = Singleton<DataModelManager>.Instance.DataModel.GachaOffers;
        ThriftDataModel.GachaOffer homeOffer = GachaHelper.GetDisplayToHomeOffer();

        // Prefers the mission's own fail offer when its id is non-zero, present in the offer table
        // and available; that offer opens in the in-scene buy popup.
        if (model.mission.FailMissionOfferId != 0 && offers.ContainsKey(model.mission.FailMissionOfferId) && GachaHelper.CheckOfferAvailable(offers[model.mission.FailMissionOfferId], null))
        {
            buyController.Initialize(offers[model.mission.FailMissionOfferId]);
            buyController.OnShowPopup(true);
        }
        else if (homeOffer != null)
        {
            // Otherwise falls back to the home offer's gacha in the store offer scene; with
            // neither offer available, it opens the general gacha store.
            ThriftDataModel.Gacha homeGacha = Singleton<DataModelManager>.Instance.DataModel.Gachas[homeOffer.GachaId];
            var gachaOffer    = offers[homeOffer.GachaOfferId];
            
            SceneTransitionManagerHelper.PushToScene(SceneRegistry.Scene.StoreGachaOffer,
                    new StoreGachaOfferSceneModel { gacha = homeGacha, gachaTypeImage = null },
                    true);
        }
        else
        {
            SceneTransitionManager.PushToScene(SceneRegistry.Scene.StoreGacha, null, false);
        }
    }

    /// <summary>
    /// Shows the star count popup for the mission's map and yields each frame until the popup's
    /// close action clears the local flag.
    /// </summary>
    public System.Collections.IEnumerator ShowMapRewardPopup() {

        var isPopupShowing = true;
        PopupManager.Show(new StarCountPopupSceneModel(model.mission.MapId){ closeAction = ()=>{isPopupShowing = false;} });
        while(isPopupShowing)
        {
            yield return null;
        }
    }

    #endregion
}
