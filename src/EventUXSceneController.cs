/*
 * Runs the scene for the currently running event. A loading object shows until data arrives; then
 * the scene shows the title, a countdown, the description, any character multiplier, the banner,
 * the player's score and rank, and a progress bar across the reward thresholds. Awake defers
 * ProgressRetrieved, which leaves the scene if no event is running. Otherwise it fills the static
 * fields and asks the server for the player's rank; the callback fills score, rank and progress,
 * then swaps the loading object for the main UI. The currentEvent and currentStats fields saved
 * there feed the mission, leaderboard and rewards buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ThriftProtocol;
using ThriftDataModel;

public class EventUXSceneController : GameSceneController<MissionSelectSceneModel>
{
    public GameObject LoadingObject;

    public GameObject MainEventUXObject;
    public UILabel EventTitleLabel;
    public UILabel EventTimerLabel;
    public UILabel RankLabel;
    public UILabel DescriptionLabel;
    public UILabel MultiplierLabel;
    public UILabel CurrentScoreLabel;

    public GameObject MultiplierObject;
    public ItemIcon MutliplierCharacterIcon;
    public ItemIcon BannerTexture;

    public UIProgressBar ProgressBar;
    public UISprite[] ProgressNodes;

    public Color PastProgressColor;
    public Color CurrentProgressColor;
    public Color FutureProgressColor;
    
    private EventMaster currentEvent;
    private LeaderboardEntry currentStats;

    public override void Awake() 
    {
        base.Awake();
        LoadingObject.SetActive(true);
        MainEventUXObject.SetActive(false); 
        Singleton<StartupManager>.Instance.Callback(() => ProgressRetrieved());
    }

    /// <summary>
    /// Refreshes the label every second and stops after SmartFormattedTimeRemaining returns null,
    /// once that last value has been written.
    /// </summary>
    private IEnumerator ShowEventTimer(string endTime)
    {
        string timeLeft = string.Empty;
        
        do {
            timeLeft = TimeUtility.SmartFormattedTimeRemaining(endTime);
            EventTimerLabel.text = timeLeft + " left";
            yield return new WaitForSeconds(1f);
        }while(timeLeft != null);
    }

    private void AddMultiplierToCharPrepModel(CharacterPrepSceneModel model)
    {
		// The multiplier and character group are copied only when the event has a positive bonus;
		// otherwise the model keeps its defaults.
		if(currentEvent.BonusCharacterMultiplier > 0)
        {
            model.multiplier = (float) currentEvent.BonusCharacterMultiplier;
            model.multiplierCharacterGroup = currentEvent.BonusCharacterGroup;
        }
    }

    /// <summary>
    /// The easy, normal and hard handlers differ only in which mission id they pass to the
    /// CharacterPrep scene.
    /// </summary>
    public void OnStartEasyMission () 
    {
        CharacterPrepSceneModel charPrepSceneModel = new CharacterPrepSceneModel();
        charPrepSceneModel.missionId = currentEvent.EasyMissionId;
        AddMultiplierToCharPrepModel(charPrepSceneModel);
        SceneTransitionManager.PushToScene(SceneRegistry.Scene.CharacterPrep, charPrepSceneModel);
    }

    public void OnStartNormalMission ()
    {
        CharacterPrepSceneModel charPrepSceneModel = new CharacterPrepSceneModel();
        charPrepSceneModel.missionId = currentEvent.NormalMissionId;
        AddMultiplierToCharPrepModel(charPrepSceneModel);
        SceneTransitionManager.PushToScene(SceneRegistry.Scene.CharacterPrep, charPrepSceneModel);
    }

    public void OnStartHardMission ()
    {
        CharacterPrepSceneModel charPrepSceneModel = new CharacterPrepSceneModel();
        charPrepSceneModel.missionId = currentEvent.HardMissionId;
        AddMultiplierToCharPrepModel(charPrepSceneModel);
        SceneTransitionManager.PushToScene(SceneRegistry.Scene.CharacterPrep, charPrepSceneModel);
    }

    public void OnLeaderboardButton()
    {
        LeaderBoardPopupModel model = new LeaderBoardPopupModel();
        model.EventMaster = currentEvent;
        model.PlayerLeaderboardEntry = currentStats;
        PopupManager.Show(model);
    }

    public void OnEventInfoButton() 
    {
        MissionEventPopupHelper.ShowMissionEventPopup(currentEvent.EventId);
    }

    public void OnProgressRewardsBUtton() 
    {
        // Opens the rewards popup in all-rewards mode with the player's points, which are only set
        // once the rank callback has succeeded.
        EventRewardsPopupModel model = new EventRewardsPopupModel(currentEvent.EventId, currentStats.Points, false, 0);
        PopupManager.Show(model);
    }

    private void ProgressRetrieved()
    {
        if(this == null) return;

		currentEvent = Singleton<DataModelManager>.Instance.DataModel.CurrentlyRunningEvent;
		if(currentEvent == null) {
			// Return to main menu. The event selected is no longer running
			SceneTransitionManager.PopScene();
			return;
		}

        EventTitleLabel.text = currentEvent.EventName;

        StartCoroutine(ShowEventTimer(TimeUtility.ConvertToValidFormat(Singleton<DataModelManager>.Instance.DataModel.CurrentlyRunningEvent.EndDate)));

		DescriptionLabel.text = currentEvent.Description;

		if(currentEvent.BonusCharacterMultiplier > 0) {
			MultiplierObject.SetActive(true);

			// Shows the total factor 1 + bonus, so a bonus of 2 reads "3X".
			MultiplierLabel.text = "" + (1 + currentEvent.BonusCharacterMultiplier) + "X";

			ThriftDataModel.CharacterGroupMaster characterGroupMaster = Singleton<DataModelManager>.Instance.DataModel.CharacterGroupMaster[currentEvent.BonusCharacterGroup];
			MutliplierCharacterIcon.setIcon(characterGroupMaster.Asset, Singleton<DataModelManager>.Instance.DataModel.GetCharacterGroupBundleId(characterGroupMaster));
		}
		else {
			MultiplierObject.SetActive(false);
		}

		BannerTexture.setIcon(currentEvent.EventAsset, Singleton<DataModelManager>.Instance.DataModel.GetEventAssetBundleId(currentEvent));

		ThriftProtocol.GetRankRequest getRankRequest = new ThriftProtocol.GetRankRequest ();
		getRankRequest.EventId = currentEvent.EventId;

		Singleton<SessionManager>.Instance.GetCurrentUserEventDetails(getRankRequest,
            (ThriftProtocol.Error err, ThriftProtocol.GetRankResponse response) => {

				// The server reply can arrive after the scene has been destroyed, so the callback
				// returns early in that case.
				if(this == null) return;
						
                if (err != null)
                {
                    // On error the scene is left without showing its main UI.
                    SceneTransitionManager.PopScene();
                    Debug.LogError(err.ErrorString);
                }
                else {

                    currentStats = response.MyRankStats;

                    ThriftDataModel.LeaderboardTier tier = Singleton<DataModelManager>.Instance.DataModel.TierForRank(response.MyRankStats.Rank, currentEvent.EventId);
                    int score = response.MyRankStats.Points;
                    CurrentScoreLabel.text = score.ToString("N0");
                
                    // The rank is shown only when it falls inside a leaderboard tier; otherwise
                    // the label just reads "LEADERBOARD".
                    if (tier != null)
                    {
                        RankLabel.text = "YOUR RANK: " + response.MyRankStats.Rank;
                    }     
                    else
                    {
                        RankLabel.text = "LEADERBOARD";
                    }              
                    
                    EventPointRewards[] events = Singleton<DataModelManager>.Instance.DataModel.EventPointRewards[currentEvent.EventId].ToArray();

                    // rewards is the same array as events, sorted ascending by MinPoints so
                    // thresholds are visited in order.
                    EventPointRewards[] rewards = events;
                    Array.Sort(rewards, (x, y) => x.MinPoints.CompareTo(y.MinPoints));

                    int[] amount = new int[ProgressNodes.Length];
    
                    float increment = 1f / ProgressNodes.Length;
                    int tierCounter = 0;
                    int lastMinPoint = 0;
                    int thresholdsPassed = 0;
                    float totalProgress = 0;

                    foreach (EventPointRewards reward in rewards)
                    {
                        // A reward is counted only if it is the first or its MinPoints rises above
                        // the last; rewards sharing a threshold collapse into one node.
                        if (tierCounter == 0 || lastMinPoint < reward.MinPoints)
                        {
                            // Thresholds beyond the number of nodes are logged and ignored.
                            if (tierCounter >= ProgressNodes.Length)
                            {
                                Debug.LogError("Too many reward levels in event!  Max is " + ProgressNodes.Length);
                                break;
                            }

                            Debug.Log("Level " + tierCounter + " : " + reward.MinPoints);

                            amount[tierCounter++] = reward.MinPoints;

                            // Each node is 1/N of the bar. A threshold the score has reached adds
                            // a full share. For a higher threshold, the score's fraction of the
                            // gap from the previous one is added, and only if positive.
                            if (score >= reward.MinPoints)
                            {
                                thresholdsPassed++;
                                totalProgress += increment;
                            }
                            else
                            {
                                // For example, with 4 nodes, thresholds 100, 300 and 600, and
                                // score 200: 0.25, plus 0.25 * (100/200) = 0.125, plus nothing for
                                // 600 since the fraction is negative. The bar is 0.375 with one
                                // threshold passed.
                                float calculatedProgress = increment * ((float) (score - lastMinPoint) / (float) (reward.MinPoints - lastMinPoint));
                                if (calculatedProgress > 0) totalProgress += calculatedProgress;
                            }

                            lastMinPoint = reward.MinPoints;
                            Debug.Log("progress: " + totalProgress);
                        }
                    }
                    ProgressBar.value = totalProgress;
                    // Nodes before the count of passed thresholds are past, the next is current,
                    // and the rest are future; in the example these are node 0, node 1, and nodes
                    // 2–3.
                    for (int i = 0; i < ProgressNodes.Length; i++)
                    {
                        if (i < thresholdsPassed)
                        {
                            ProgressNodes[i].color = PastProgressColor;
                        }
                        else if(i == thresholdsPassed)
                        {
                            ProgressNodes[i].color = CurrentProgressColor;
                        }
                        else
                        {
                            ProgressNodes[i].color = FutureProgressColor;
                        }
                    }
                    LoadingObject.SetActive(false); 
                    MainEventUXObject.SetActive(true);                      
                }
            });
    }
}
