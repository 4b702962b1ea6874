using UnityEngine;

/// <summary>
/// Goes back a scene when pressed, or on the back key while enabled and no popup is open. With an
/// alternateTarget, that object gets OnBackButton instead.
/// </summary>
public class BackButton : MonoBehaviour
{
	public GameObject alternateTarget;

	private void OnClick()
	{
		if (enabled) {
			Back();
		}
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && !UICamera.IsBlockingInput() && PopupManager.PopupCount == 0) {
			Back();
		}
	}

	private void Back()
	{
		if (alternateTarget != null) {
			alternateTarget.SendMessage("OnBackButton");
		} else {
			SceneTransitionManagerHelper.PopScene();
		}
	}
}
