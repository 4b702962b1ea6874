using UnityEngine;

public class InitializationManager : Singleton<InitializationManager>
{
	public void Awake()
	{
		// Creates the StartupManager singleton in Awake, ahead of any Start method in the loaded
		// scene.
		Singleton<StartupManager>.Instantiate();
		// The splash is the first scene shown and the bottom of the navigation history.
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.OpeningSplash);
	}
}
