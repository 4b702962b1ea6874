/*
 * Scene model holding the last mission's id and result, defaulting to -1 and false.
 */
using UnityEngine;

using ThriftDataModel;

public class MissionSelectSceneModel : SceneModel
{
    public bool lastMissionSuccessful = false;
    public int lastMissionId = -1;
    public bool isComingFromMissionResults = false;
}
