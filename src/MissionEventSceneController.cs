/*
 * Popup that loads the model's URL into a web view and routes its actions through a manager that
 * hides the current popup before navigating.
 */
using UnityEngine;

public class MissionEventSceneController : PopupController {
	
	public GameActionWebView webView;
	
	protected MissionEventSceneModel model;

	#region Monobehaviour methods
	public virtual void Start() {
		model = (MissionEventSceneModel)sceneModel;
		webView.SetProtocol("tf4");
		webView.SetUrl(model.url);
		Debug.LogError (" >>> model.url: " + model.url);
		webView.actionManager = new CustomActionManager();
	}
	#endregion

	#region Button handlers
	public void OnOkButtonPressed() {
		Close();
	}
	
	#endregion

	private class CustomActionManager : GameActionManager
	{
		/// <summary>
		/// Hides the current popup first, then hands off to the base navigation.
		/// </summary>
		protected override void NavigateTo()
		{
			Debug.LogError (" >>> NavigateTo() override ");
			PopupManager.Hide(PopupManager.CurrentPopupDM);
			base.NavigateTo();
		}
	}
}
