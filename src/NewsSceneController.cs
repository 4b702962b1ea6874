/*
 * Loads its model's URL into an embedded web view. OK closes the popup, then runs the model's
 * optional OnClose callback.
 */
using UnityEngine;

public class NewsSceneController : PopupController 
{	
	
	public WebView_NGUI webView;
	protected NewsSceneModel model;
	
	public virtual void Start()
	{
        this.model = (NewsSceneModel)sceneModel;
        
        webView.SetUrl(this.model.url);
	}
	
	public void OnOkButtonPressed()
	{
		Close();
		if (this.model.OnClose != null)
			this.model.OnClose();
	}
}
