/*
 * Wraps SceneTransitionManager navigation and stores the scenes involved in two static fields that
 * transitions can read, as SceneTransitionRotateSpecific does with otherScene. Pushing sets both
 * fields to the target; popping takes them from the navigation stack. It also builds and shows the
 * low-credits popup, and closes all popups before opening the gacha store.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ThriftDataModel;
using ThriftProtocol;
using JsonFx.Json;

public static class SceneTransitionManagerHelper
{
	public static SceneRegistry.Scene otherScene;
    public static SceneRegistry.Scene destScene;

	public static void PushToScene(SceneRegistry.Scene scene, SceneModel sceneDM = null, bool keepOnHistory = true)
    {
		// Set before delegating so the fields already hold the new target when the manager runs.
		otherScene = (destScene = scene);
		SceneTransitionManager.PushToScene(scene, sceneDM, keepOnHistory);
	}

	public static bool PopScene()
	{
        List<SceneRegistry.Scene> navStack = SceneTransitionManager.GetNavigationStack();

        // Example: stack [A, B, C] gives otherScene A and destScene B; [A] gives A and MainMenu;
        // an empty stack leaves both at MainMenu.
        destScene = (otherScene = SceneRegistry.Scene.MainMenu);

        if(navStack.Count > 0)
        {
            otherScene = navStack[0];
        }
        if(navStack.Count > 1)
        {
            destScene = navStack[1];
        }

        return SceneTransitionManager.PopScene();
	}

	public static void LowCreditsPopup(string title, string message, string leftLabel, Action leftAction,
										string rightLabel, Action rightAction) 
	{
		LowCreditsSceneModel sceneModel = new LowCreditsSceneModel {
			scene = SceneRegistry.Scene.LowCreditScene,
			title = title,
			message = message,
			leftLabel = leftLabel,
			rightLabel = rightLabel,
			leftAction = leftAction,
			rightAction = rightAction
		};

		PopupManager.Show(sceneModel);
	}

    public static void GotoStore() 
    {
        // Hides the current popup until the count reaches zero; the loop relies on each Hide
        // lowering PopupCount.
        while (PopupManager.PopupCount > 0)
        {
            PopupController.Model popupDataModel = PopupManager.CurrentPopupDM;
            PopupManager.Hide(popupDataModel);
        }

		StoreGachaSceneModel gachaStoreDM = new StoreGachaSceneModel();
		// false keeps this push off the navigation history.
		PushToScene(SceneRegistry.Scene.StoreGacha, gachaStoreDM, false);
    }
}
