/*
 * Scene model carrying a finish request, a level score and a callback that takes an int and a
 * request.
 */
using System;

using UnityEngine;

using ThriftProtocol.Mission;

public class MissionResultsTransitionSceneModel : SceneModel
{
    public Action<int, MissionFinishRequest> SendFinishMissionRequest;
    public MissionFinishRequest mfr;
    public int levelScore;

    public MissionResultsTransitionSceneModel () : base()
    {
    }
}
