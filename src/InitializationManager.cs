using UnityEngine;

public class InitializationManager : Singleton<InitializationManager>
{
	public void Awake()
	{
		// Creates the StartupManager singleton in Awake, ahead of any Start method in the loaded
		// scene.
		Singleton<StartupManager>.Instantiate();
		// The splash is the first scene shown. Like the cinematic and the main menu after it, it is
		// left off the history, so a pop from the menus falls back to the main menu.
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.OpeningSplash, null, false);
	}
}
