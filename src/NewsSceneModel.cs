/*
 * Popup model holding a web url and an optional close callback, setting its scene; its analytics
 * string reports the url.
 */
using System;

using UnityEngine;

using JsonFx.Json;

public class NewsSceneModel : PopupController.Model
{
    public string url;
    public Action OnClose;

    public NewsSceneModel(string webUrl, Action OnClose = null)
    {
        url = webUrl;
        scene = SceneRegistry.Scene.News;
        this.OnClose = OnClose;
    }

    public override string GetAnalyticsInfo()
    {
        return "url:" + url;
    }
}
