using UnityEngine;

/// <summary>
/// Turns this object by angle degrees about axis over the transition.
/// </summary>
public class SceneTransitionRotate : SceneTransition
{
	public Vector3 axis = Vector3.up;
	public float angle = 90f;

	private Quaternion startRotation;

	public SceneTransitionRotate() : base()
	{
	}

	public override void PrepareTransition()
	{
		startRotation = transform.localRotation;
		base.PrepareTransition();
	}

	public override void UpdateTransition(float t)
	{
		transform.localRotation = startRotation * Quaternion.AngleAxis(angle * t, axis);
	}
}
