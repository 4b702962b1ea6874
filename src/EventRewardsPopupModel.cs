using System;

/// <summary>
/// Popup data listing event rewards and event points.
/// </summary>
public class EventRewardsPopupModel : PopupController.Model
{
    public int eventId;
    public bool isShowingOnlyNewlyObtainedRewards;
    public int totalEventPoints;
    public int eventPointsEarned;

    // Used in situations where the popup should be automatically dismissed in favor of transitioning to another
    // location (to avoid us popping back to the pre-popup scene). For example, in the case of OnMissionComplete
    // display the Event Rewards Popup and seamlessly transition to OnMissionComplete Scene when the close button
    // is pressed.
    public Action onCloseOverride;
    
    /// <summary>
    /// eventPointsEarned defaults to 0, for when no points were just gained.
    /// </summary>
    public EventRewardsPopupModel(int eventId, int totalEventPoints, bool isShowingOnlyNewlyObtainedRewards = false, int eventPointsEarned = 0)
    {
        this.eventId = eventId;
		this.totalEventPoints = totalEventPoints;
        this.eventPointsEarned = eventPointsEarned;
        this.isShowingOnlyNewlyObtainedRewards = isShowingOnlyNewlyObtainedRewards;
        scene = SceneRegistry.Scene.EventRewardsPopupScene;
    }
    
    public override string GetAnalyticsInfo()
    {
        return "Event Id: " + eventId;
    }
}
