/*
 * Popup model carrying an EventMaster and the player's LeaderboardEntry; the constructor fixes its
 * scene to the leaderboard popup.
 */
using UnityEngine;
using ThriftDataModel;

public class LeaderBoardPopupModel : PopupController.Model
{
    public EventMaster EventMaster { get; set; }
    public ThriftProtocol.LeaderboardEntry PlayerLeaderboardEntry { get; set; }

    public LeaderBoardPopupModel()
    {
        scene = SceneRegistry.Scene.LeaderBoardPopupScene;
    }
}
