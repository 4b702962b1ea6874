/*
 * Popup model that opens the event reminder scene with an event button action and an optional
 * cancel action.
 */
using System;

public class EventReminderPopupSceneModel : PopupController.Model 
{
    public Action cancelAction;
    public Action okAction;
	
	public EventReminderPopupSceneModel(Action eventButtonAction, Action cancelButtonAction = null) : base()
	{
		scene = SceneRegistry.Scene.EventReminderPopupScene;
        okAction = eventButtonAction;
        cancelAction = cancelButtonAction;
	}
}
