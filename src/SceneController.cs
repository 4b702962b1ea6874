/// <summary>
/// Scene controller whose model has the scene's own model type; model is null when the scene
/// was given no model or one of another type.
/// </summary>
public class SceneController<T> : SceneControllerBase where T : SceneModel
{
	protected T model;

	protected override void SetModel(SceneModel sceneModel)
	{
		base.SetModel(sceneModel);
		model = sceneModel as T;
	}
}
