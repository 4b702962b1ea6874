/// <summary>
/// Data handed to a scene's controller when the scene is pushed or popped to. The transition
/// manager stamps _scene with the scene the model was pushed for.
/// </summary>
public class SceneModel
{
	public SceneRegistry.Scene _scene;
}
