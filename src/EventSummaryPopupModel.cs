/*
 * Popup model for the event summary scene, carrying the player's leaderboard entry and event
 * master.
 */
using ThriftDataModel;
using ThriftProtocol;

public class EventSummaryPopupModel : PopupController.Model
{
    public EventSummaryPopupModel()
    {
        scene = SceneRegistry.Scene.EventSummaryPopupScene;
    }

    public LeaderboardEntry PlayerLeaderboardEntry { get; set; }

    public EventMaster EventMaster { get; set; }
}
