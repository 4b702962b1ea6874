/*
 * Awake reads the scene model as a StandardPopupDataModel and Start copies its text into the
 * labels. A button handler calls Close before the action, so an action that opens another popup
 * runs once this one is closing. With no such model, the labels keep their authored text and both
 * buttons only close.
 */
using UnityEngine;

/// <summary>
/// Controller of the standard popup: shows the model's title, message and buttons; a button
/// closes the popup, then runs its action.
/// </summary>
public class StandardPopupController : PopupController
{
	public UILabel title;
	public UILabel message;
	public UILabel leftLabel;
	public UILabel rightLabel;
	public GameObject leftButton;
	public GameObject rightButton;

	protected StandardPopupDataModel model;

	public override void Awake()
	{
		base.Awake();
		// The as cast gives null for any other model type, and every later step checks for that
		// null.
		model = sceneModel as StandardPopupDataModel;
	}

	public virtual void Start()
	{
		if (model == null) {
			return;
		}
		SetText(title, model.title);
		SetText(message, model.message);
		SetButton(leftButton, leftLabel, model.leftLabel);
		SetButton(rightButton, rightLabel, model.rightLabel);
	}

	public virtual void OnLeftButton()
	{
		Close();
		if (model != null && model.leftAction != null) {
			model.leftAction();
		}
	}

	public virtual void OnRightButton()
	{
		Close();
		if (model != null && model.rightAction != null) {
			model.rightAction();
		}
	}

	private static void SetText(UILabel label, string text)
	{
		if (label != null) {
			label.text = text;
		}
	}

	private static void SetButton(GameObject button, UILabel label, string text)
	{
		if (button != null) {
			// Only a null label hides the button; an empty string still shows it, with blank text.
			button.SetActive(text != null);
		}
		SetText(label, text);
	}
}
