/*
 * Plain data holder for the mission-complete scene: player stats, the finish response, level-up
 * data, the mission, XP gained and boss flag; missionSuccessful starts true.
 */
using UnityEngine;

using ThriftProtocol;
using ThriftProtocol.Rewards;

public class MissionCompleteSceneModel : SceneModel
{
    public PlayerStatTracker playerStats;
    public ThriftProtocol.Mission.MissionFinishResponse serverResponse;
    public CharacterLevelupStatsModel levelUpData;
    public ThriftDataModel.Mission mission;
    public bool characterLevelUp;
    public bool missionSuccessful = true;
    public int xpGained;
    public bool hasBoss;

    public MissionCompleteSceneModel () : base()
    {
    }
}
