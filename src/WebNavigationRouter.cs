using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Web navigation router.  Routes the ActionScript call to navigate off to another point in the game.
/// </summary>
public class WebNavigationRouter 
{
	
	private string destination;
	private string destinationType;
	private Dictionary<string, string> allParameters;

   
    private readonly string DestinationTypeScene = "scene";

    public WebNavigationRouter(string destination, string destinationType, Dictionary<string, string> allParameters)
    {	
		this.destination = destination;
		this.destinationType = destinationType;
		this.allParameters = allParameters;
	}

	public void Route()
	{
		Debug.LogError(" >>> WebNavigationRouter routing to: " + destination + ", of type: " + destinationType);		
		
		/* if route type is a scene, handle it */
        if (destinationType != null && destinationType.Equals(DestinationTypeScene))
        {
            RouteToScene(destination);
		}		
	}
	
	
	/// <summary>
	/// Routes to the specified scene name.
	/// </summary>
	/// <param name='sceneName'>
	/// Scene name.
	/// </param>
	private void RouteToScene(string sceneName) 
	{
		// Scene names must match exactly, with case; anything unknown does nothing. A missing
		// destination value is null here and throws.
		if (sceneName.Equals("MissionSelect")){
			MissionSelectSceneModel model = new MissionSelectSceneModel();
            SceneTransitionManagerHelper.PushToScene(SceneRegistry.Scene.MissionSelect, model, true);
		}
		else if (sceneName.Equals("MainMenu")){
			MainMenuSceneModel model = new MainMenuSceneModel();
            SceneTransitionManagerHelper.PushToScene(SceneRegistry.Scene.MainMenu, model, true);
		}
        else if (sceneName.Equals("Mission"))
        {
            /* Need mission id for this */
            if (allParameters.ContainsKey("missionid"))
            {
                // Any exception thrown during the mission push is swallowed, so a failed route
                // leaves the player where they were.
                try
                {
                    Debug.LogError(" >>> routing to mission: " + allParameters["missionid"]);
                    int missionId = 0;
					
					/* Hopefully we receive that data as an int */
                    int.TryParse(allParameters["missionid"], out missionId);

                    /* Create the model */
                    CharacterPrepSceneModel model = new CharacterPrepSceneModel();
						
					/* load the mission */
					model.missionId = missionId;
						
					/* Go there */
					SceneTransitionManagerHelper.PushToScene(SceneRegistry.Scene.CharacterPrep, model, true);
                }
                catch
                {
                }
            }
            else {
                Debug.LogError(" >>> routing to mission, but no mission id!!");
            }

        }
	}
}
