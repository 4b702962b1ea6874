/*
 * Keeps a title and link given to Setup and, when the button is pressed with a non-null link,
 * shows them in a webview popup through PopupManager.
 */
using UI.Webview;

public class EventInfoButtonController : ButtonController
{
    string linkUrl;
    string popupTitle = " ";

    public EventInfoButtonController()
        : base()
    {
    }

    public void Setup(string popupTitle, string linkUrl)
    {
        this.linkUrl = linkUrl;
        this.popupTitle = popupTitle;
    }

    void OnButtonPressed()
    {
        if (linkUrl != null)
        {
            WebviewPopupSceneModel model = new WebviewPopupSceneModel(linkUrl, popupTitle);
            PopupManager.Show(model);
        }
    }
}
