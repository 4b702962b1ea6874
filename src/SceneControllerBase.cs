using UnityEngine;

/// <summary>
/// Base of every scene controller. Awake registers it with SceneTransitionManager, which hands over
/// the model of the transition that loads the scene. The manager calls the transition hooks by
/// message, so controllers may also declare them without override.
/// </summary>
public class SceneControllerBase : MonoBehaviour
{
	protected SceneModel sceneModel;

	public virtual void Awake()
	{
		SetModel(SceneTransitionManager.Register(this));
	}

	protected virtual void SetModel(SceneModel m)
	{
		sceneModel = m;
	}

	public virtual void OnPrepareTransitionOut(SceneTransitionManager.Type type)
	{
	}

	public virtual void OnBeginTransitionIn()
	{
	}

	public virtual void OnBeginTransitionOut()
	{
	}

	/// <summary>
	/// Raises SceneTransitionManager.SceneTransitionInFinishedCallback; a controller may defer it.
	/// </summary>
	public virtual void OnEndTransitionIn()
	{
		SceneTransitionManager.TransitionInFinished();
	}

	public virtual void OnEndTransitionOut()
	{
	}
}
