using UnityEngine;

/// <summary>
/// Base of the popup controllers. A popup is a scene loaded over the current one by PopupManager;
/// Awake takes the popup's model from the manager.
/// </summary>
public class PopupController : SceneControllerBase
{
	/// <summary>
	/// What a popup shows; scene names the popup scene to load.
	/// </summary>
	public class Model : SceneModel
	{
		public SceneRegistry.Scene scene;

		public virtual string GetAnalyticsInfo()
		{
			return null;
		}
	}

	/// <summary>
	/// Lets PopupController.PopupManager.Show name the popup manager.
	/// </summary>
	public class PopupManager : global::PopupManager
	{
	}

	public override void Awake()
	{
		sceneModel = global::PopupManager.Register(this);
	}

	/// <summary>
	/// The back key closes the topmost popup.
	/// </summary>
	public virtual void Update()
	{
		if (!UICamera.IsBlockingInput() && Input.GetKeyDown(KeyCode.Escape) && (object)sceneModel == (object)global::PopupManager.CurrentPopupDM) {
			Close();
		}
	}

	public virtual void Close()
	{
		global::PopupManager.Hide(sceneModel as Model);
	}
}
