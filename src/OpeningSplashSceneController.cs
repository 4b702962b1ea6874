/*
 * Forces landscape-left orientation, switches to auto-rotation after half a second, and pushes the
 * opening cinematic after timeToNextScene seconds.
 */
using System.Collections;
using UnityEngine;

public class OpeningSplashSceneController : GameSceneController<OpeningSplashSceneModel>
{
    public float timeToNextScene;

    IEnumerator Start()
    {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		// Invoke finds the method by its name string, so renaming setToAutoRotate breaks this
		// without any compile error.
		Invoke("setToAutoRotate", 0.5f);
		
        yield return new WaitForSeconds(timeToNextScene);

        OpeningCinematicSceneModel model = new OpeningCinematicSceneModel();
        SceneTransitionManagerHelper.PushToScene(SceneRegistry.Scene.OpeningCinematic, model, false);
    }
	
	void setToAutoRotate ()
    {
    	Screen.orientation = ScreenOrientation.AutoRotation;
    }
}
