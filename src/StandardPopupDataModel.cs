/*
 * The static helpers all build through Full and differ only in which labels and actions they fill.
 * The constructor sets scene to StandardPopupScene, so every helper's model targets that scene.
 * Left and right map to leftButton and rightButton of StandardPopupController.
 */
using System;

/// <summary>
/// A popup with a title, a message and up to two buttons; a button whose label is null is hidden.
/// </summary>
public class StandardPopupDataModel : PopupController.Model
{
	public enum StandarPopupType {
		Normal,
		Error,
	}

	public string title;
	public string message;
	public string leftLabel;
	public string rightLabel;
	public Action leftAction;
	public Action rightAction;
	public StandarPopupType type;

	public StandardPopupDataModel() : base()
	{
		scene = SceneRegistry.Scene.StandardPopupScene;
	}

	public static StandardPopupDataModel Full(string title, string message, string leftLabel, Action leftAction, string rightLabel, Action rightAction, StandarPopupType type)
	{
		return new StandardPopupDataModel {
			title = title,
			message = message,
			leftLabel = leftLabel,
			leftAction = leftAction,
			rightLabel = rightLabel,
			rightAction = rightAction,
			type = type
		};
	}

	public static StandardPopupDataModel CancelOk(string title, string message, Action okAction, Action cancelAction, StandarPopupType type)
	{
		// Cancel takes the left button and OK the right, so okAction is passed as the right action
		// even though it comes first in the parameters.
		return Full(title, message, "Cancel", cancelAction, "OK", okAction, type);
	}

	/// <summary>
	/// One button, on the left.
	/// </summary>
	public static StandardPopupDataModel One(string title, string message, string buttonLabel, Action buttonAction, StandarPopupType type)
	{
		// The null right label hides the right button, and its null action is never called.
		return Full(title, message, buttonLabel, buttonAction, null, null, type);
	}

	public static StandardPopupDataModel Ok(string title, string message, StandarPopupType type)
	{
		// With a null action the OK button only closes the popup.
		return One(title, message, "OK", null, type);
	}

	public static StandardPopupDataModel Ok(string title, string message, Action okAction, StandarPopupType type)
	{
		return One(title, message, "OK", okAction, type);
	}
}
