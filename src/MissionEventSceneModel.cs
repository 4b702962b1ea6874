/*
 * Popup model holding a web url and setting its scene; its analytics string is "url:" followed by
 * that url.
 */
using UnityEngine;

using JsonFx.Json;

public class MissionEventSceneModel : PopupController.Model
{
    public string url;

    public MissionEventSceneModel(string webUrl)
    {
        url = webUrl;
        scene = SceneRegistry.Scene.MissionEvent;
    }

    public override string GetAnalyticsInfo()
    {
        return "url:" + url;
    }
}
