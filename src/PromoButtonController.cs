/*
 * A promo button that shows its name on its label. When pressed, it reports the click to analytics
 * and opens its link in a webview popup titled popupTitle. Setup must run before a press for these
 * values to be filled.
 */
using UnityEngine;

public class PromoButtonController : ButtonController {

	public void Setup(string buttonName, int buttonNum, string popupTitle, string linkUrl)
	{
		this.buttonName = buttonName;
		gameObject.GetComponentInChildren<UILabel>().text = buttonName;
		this.buttonNum = buttonNum;
		this.linkUrl = linkUrl;
		this.popupTitle = popupTitle;
	}
	
	void OnButtonPressed()
	{
        Singleton<TF2Analytics>.Instance.PromoButtonClick(buttonNum, buttonName, linkUrl);
        // With a null link the click is still logged, but nothing opens.
        if (linkUrl != null)
        {
            WebviewPopupSceneModel webviewPopupScene = 
                new WebviewPopupSceneModel(linkUrl, popupTitle);
            PopupManager.Show(webviewPopupScene);
        }
	}
	
	string buttonName = null;
	int buttonNum;
	string linkUrl = null;
	string popupTitle = " ";
}
