/*
 * Popup model holding a url and title, defaulting to "Help"; analytics reports both, e.g. "url:X
 * title:Help".
 */
using UnityEngine;

public class WebviewPopupSceneModel : PopupController.Model
{
    public string url;
    public string title;

    public WebviewPopupSceneModel(string webUrl, string title = "Help")
    {
        url = webUrl;
        this.title = title;
        scene = SceneRegistry.Scene.WebViewPopupScene;
    }

    public override string GetAnalyticsInfo()
    {
        return "url:" + url + " title:" + title;
    }
}
