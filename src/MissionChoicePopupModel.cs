/*
 * Popup model holding a continue callback given at construction, with its scene set.
 */
using System;

public class MissionChoicePopupModel : PopupController.Model
{
	public Action continueAction;

	public MissionChoicePopupModel (Action continueAction)
	{
		this.continueAction = continueAction;

		this.scene = SceneRegistry.Scene.MissionChoicePopupScene;
	}
}
