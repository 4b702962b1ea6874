/*
 * Runs a slide-in panel showing the player's standing in an event, or a no-event view. ShowPanel
 * and HidePanel play one TweenPosition in opposite directions and swap the handle buttons.
 * UpdateDetails requests the player's rank for an event, caches it in _savedStats and fills in
 * name, points, rank and tier icon, at most once every ten seconds. The leaderboard and rewards
 * buttons reuse the cached stats when present and otherwise fetch them first, with _isLoadingPopup
 * ignoring presses while a request is pending. A _savedEventId of -1 means no event is selected.
 */
using System;
using ThriftProtocol;
using ThriftProtocol.Mission;
using UnityEngine;

public class MissionEventPanelController : MonoBehaviour
{
    public GameObject screenBlocker;
    public GameObject handleInButton;
    public GameObject handleOutButton;

    public UITexture userIcon;
    public UILabel userName;
    public UILabel userRank;
    public UILabel userTotalPoints;
    public ItemIcon tierIcon;
    public Texture defaultTier;
    
    public UITexture noEventUserIcon;
    public UILabel noEventUserName;
    public UILabel noEventText;
    public GameObject eventRunningElements;
    public GameObject noEventRunningElements;

    /// <summary>
    /// Tier asset currently shown, compared so the tier icon is reloaded only when the tier
    /// changes.
    /// </summary>
    private string _savedTierAssetName;
    /// <summary>
    /// A negative value means no event; ShowPanel and the button handlers branch on it.
    /// </summary>
    private int _savedEventId = -1;
    /// <summary>
    /// Time of the last rank request, used by the ten-second throttle in UpdateDetails.
    /// </summary>
    private float _lastUpdateTime;

    /// <summary>
    /// Cached rank entry for _savedEventId, cleared when UpdateDetails receives a different event
    /// id.
    /// </summary>
    private ThriftProtocol.LeaderboardEntry _savedStats;
    /// <summary>
    /// Cached thumbnail, so a fetched texture is reused by later calls.
    /// </summary>
    private Texture _savedUserIcon;

    /// <summary>
    /// True from sending a leaderboard or rewards request until its callback runs on a live panel.
    /// </summary>
    private bool _isLoadingPopup;

    void Start()
    {
        HidePanel();
        // Setting this 100 seconds in the past lets the first UpdateDetails pass the throttle at
        // once.
        _lastUpdateTime = RealTime.time - 100;
    }

    private void SetUserThumbnail()
    {
        // Until a callback has stored a texture, every call starts another fetch.
        if (_savedUserIcon == null)
            StartCoroutine(Singleton<UserProfileManager>.Instance.UserProfile.GetUserThumbnail(tex =>
                {
                    _savedUserIcon = tex;
                    userIcon.mainTexture = _savedUserIcon;   
                    noEventUserIcon.mainTexture = _savedUserIcon;   
                }));
        else
        {
            userIcon.mainTexture = _savedUserIcon;   
            noEventUserIcon.mainTexture = _savedUserIcon;   
        }
    }
    
    public void HidePanel()
    {
        // The forward direction of the tween is used for hiding and the reverse for showing.
        GetComponent<TweenPosition>().PlayForward();
        screenBlocker.SetActive(false);
        handleInButton.SetActive(true);
        handleOutButton.SetActive(false);
    }
    
    public void ShowPanel()
    {
        GetComponent<TweenPosition>().PlayReverse();
        handleInButton.SetActive(false);
        handleOutButton.SetActive(true);
        
        // Opening the panel refreshes it; with a saved event the refresh is still subject to the
        // ten-second throttle.
        if (_savedEventId >= 0)
            UpdateDetails(_savedEventId);
        else
            UpdateDetailsNoEvent();
    }

    public void UpdateDetailsNoEvent()
    {
        _savedEventId = -1;
        // Backdating here lets the next UpdateDetails request at once, even soon after an earlier
        // one.
        _lastUpdateTime = RealTime.time - 100;
        SetUserThumbnail();

        eventRunningElements.SetActive(false);
        noEventRunningElements.SetActive(true);
        
        noEventUserName.text = Singleton<UserProfileManager>.Instance.UserProfile.UserStats.DisplayName;
        // The message depends only on whether any event is currently running at all.
        noEventText.text = Singleton<DataModelManager>.Instance.DataModel.CurrentlyRunningEvent == null ? "No events are running" : "Events are on another map";
    }

    public void UpdateDetails(int eventId)
    {
        // The id and cache are updated before the throttle check, so a throttled call still
        // switches the saved event and clears stats from the old one.
        if (_savedEventId != eventId)
            _savedStats = null;
        _savedEventId = eventId;
        //Dont spam the server!!!
        if (RealTime.time - _lastUpdateTime < 10)
            return;
        // Example: after a request at t=50, a call at t=55 returns early and one at t=61 proceeds.
        _lastUpdateTime = RealTime.time;
        
        // The view switch is skipped too when throttled; UpdateDetailsNoEvent backdates the timer,
        // so coming back from the no-event view always gets through.
        eventRunningElements.SetActive(true);
        noEventRunningElements.SetActive(false);
        
        var rankRequest = new GetRankRequest();
        rankRequest.EventId = eventId;
        Singleton<SessionManager>.Instance.GetCurrentUserEventDetails(rankRequest,
                                                            (err, response) =>
                                                            {
                                                                // Unity's overloaded == reports a destroyed
                                                                // component as null, so a response arriving after
                                                                // the panel is gone is dropped.
                                                                if (this == null)
                                                                    return;

                                                                if(err != null)
                                                                {
                                                                    // On error the panel slides shut; the event id stays
                                                                    // saved and the throttle blocks a new request for
                                                                    // ten seconds.
                                                                    HidePanel();
                                                                    Debug.LogError("Wrong event data sent for event ID: " + eventId);
                                                                    return;
                                                                }
                                                                
                                                                _savedStats = response.MyRankStats;
                                                                // A null tier means no tier covers this rank and is
                                                                // handled below with the default texture.
                                                                var tier = Singleton<DataModelManager>.Instance.DataModel.TierForRank(response.MyRankStats.Rank, eventId);

                                                                userName.text = response.MyRankStats.Nickname;
                                                                userTotalPoints.text = response.MyRankStats.Points.ToString("N0");

                                                                if (tier != null)
                                                                {
                                                                    if (_savedTierAssetName != tier.TierAsset)
                                                                    {
                                                                        tierIcon.GetComponent<UITexture>().mainTexture = null;
                                                                        // tierIcon is replaced by the instance
                                                                        // SafeChangeIcon returns, so later updates act on
                                                                        // that instance.
                                                                        tierIcon = tierIcon.SafeChangeIcon(tier.TierAsset, Singleton<DataModelManager>.Instance.DataModel.GetTierAssetBundleId(tier));
                                                                    }
                                                                    _savedTierAssetName = tier.TierAsset;
                                                                    userRank.text = "RANK: " + response.MyRankStats.Rank;
                                                                }
                                                                else
                                                                {
                                                                    //Use default texture
                                                                    tierIcon.GetComponent<UITexture>().mainTexture = defaultTier;
                                                                    // Clearing the saved name forces a reload when a
                                                                    // tier appears again.
                                                                    _savedTierAssetName = null;
                                                                    userRank.text = "NOT YET RANKED";
                                                                }

                                                                SetUserThumbnail();
                                                            }
                    );
        
    }

    /// <summary>
    /// Three paths: with no saved event the earliest event's stats are fetched; with a saved event
    /// but no stats they are fetched and cached; otherwise the popup opens at once from the cache.
    /// </summary>
    private void OnLeaderboardButtonPressed()
    {
        if (_isLoadingPopup)
            return;
        
        if (_savedEventId < 0)
        {
            // Returns silently if the event list is null or empty or no earliest event is found.
            var eventList =  Singleton<DataModelManager>.Instance.DataModel.EventMaster;
            if (eventList == null)
                return;
            if (eventList.Count <= 0)
                return;

            var earliestEvent = Singleton<DataModelManager>.Instance.DataModel.GetEarliestEvent();
            if (earliestEvent == null)
                return;

            _isLoadingPopup = true;
            
            var rankRequest = new GetRankRequest();
            rankRequest.EventId = earliestEvent.EventId;
            // This result is not cached, since no event id is saved for it to belong to.
            Singleton<SessionManager>.Instance.GetCurrentUserEventDetails(rankRequest,
                                                            (err, response) =>
                                                            {
                                                                if (this != null)
                                                                {
                                                                    // The flag is cleared on success or error, as long
                                                                    // as the panel still exists.
                                                                    _isLoadingPopup = false;
                                                                    if (err == null)
                                                                    {
                                                                        var popUpModel = new LeaderBoardPopupModel()
                                                                                             {
                                                                                                 EventMaster = earliestEvent,
                                                                                                 PlayerLeaderboardEntry = response.MyRankStats
                                                                                             };
                                                                        PopupManager.Show(popUpModel);
                                                                    }
                                                                }
                                                            }
                    );
            
            return;
        }
        
        if (_savedStats == null)
        {
            _isLoadingPopup = true;
            
            //Need to fetch stats
            var rankRequest = new GetRankRequest();
            rankRequest.EventId = _savedEventId;
            Singleton<SessionManager>.Instance.GetCurrentUserEventDetails(rankRequest,
                                                            (err, response) =>
                                                            {
                                                                if (this != null)
                                                                {
                                                                    _isLoadingPopup = false;
                                                                    if (err == null)
                                                                    {
                                                                        // Caching here lets later leaderboard or rewards
                                                                        // presses skip the request.
                                                                        _savedStats = response.MyRankStats;
                                                                        var popUpModel = new LeaderBoardPopupModel()
                                                                                             {
                                                                                                 EventMaster = Singleton<DataModelManager>.Instance.DataModel.EventMaster[_savedEventId],
                                                                                                 PlayerLeaderboardEntry = _savedStats
                                                                                             };
                                                                        PopupManager.Show(popUpModel);
                                                                    }
                                                                }
                                                            }
                    );
        }
        else
        {
            var popUpModel = new LeaderBoardPopupModel()
                                 {
                                     EventMaster = Singleton<DataModelManager>.Instance.DataModel.EventMaster[_savedEventId],
                                     PlayerLeaderboardEntry = _savedStats
                                 };
            PopupManager.Show(popUpModel);
        }
    }

    private void OnInfoButtonPressed()
    {
        if (_savedEventId < 0)
            return;
        // The info popup needs only the event id, not the player's stats.
        MissionEventPopupHelper.ShowMissionEventPopup(_savedEventId);
    }

    private void OnRewardsButtonPressed()
    {
        if (_isLoadingPopup)
            return;
            
        if (_savedEventId < 0)
        {
            Debug.LogError("saved event Id is not yet set");
            return;
        }
        
        // A missing key or an empty list both show a plain OK popup, and no stats are fetched.
        if (!Singleton<DataModelManager>.Instance.DataModel.EventPointRewards.ContainsKey(_savedEventId)
            || Singleton<DataModelManager>.Instance.DataModel.EventPointRewards[_savedEventId].Count <= 0)
        {
            var popup = StandardPopupDataModel.Ok("No Point Rewards", "This Event does not contain any rewards", StandardPopupDataModel.StandarPopupType.Normal);
            PopupManager.Show(popup);
            return;
        }
        
        if (_savedStats == null)
        {
            _isLoadingPopup = true;
            
            //Need to fetch stats
            var rankRequest = new GetRankRequest();
            rankRequest.EventId = _savedEventId;
            Singleton<SessionManager>.Instance.GetCurrentUserEventDetails(rankRequest,
                                                            (err, response) =>
                                                            {
                                                                if (this != null)
                                                                {
                                                                    _isLoadingPopup = false;
                                                                    if (err == null)
                                                                    {
                                                                        _savedStats = response.MyRankStats;
                                                                        // The player's points from the fetched entry are
                                                                        // passed to the rewards popup.
                                                                        var popUpModel = new EventRewardsPopupModel(_savedEventId, _savedStats.Points, false);
                                                                        PopupManager.Show(popUpModel);
                                                                    }
                                                                }
                                                            }
                    );
        }
        else
        {
            var popUpModel = new EventRewardsPopupModel(_savedEventId, _savedStats.Points, false);
            PopupManager.Show(popUpModel);
        }
    }
}
