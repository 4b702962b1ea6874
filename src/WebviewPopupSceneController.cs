/*
 * Popup that loads the model's URL into a web view, shows the model's title, and closes on OK.
 */
using UnityEngine;

public class WebviewPopupSceneController : PopupController
{
    public WebView_NGUI webView;
    public UILabel TitleLabel;
    protected WebviewPopupSceneModel model;

    public virtual void Start()
    {
        // The direct cast throws if the scene model is of another type.
        model = (WebviewPopupSceneModel)sceneModel;

        webView.SetUrl(model.url);
        TitleLabel.text = model.title;
    }

    public void OnOkButtonPressed()
    {
        Close();
    }
}
