/*
 * Rotate transition that runs only when destinationScene equals
 * SceneTransitionManagerHelper.otherScene; otherwise prepare and update return early.
 */
using UnityEngine;

public class SceneTransitionRotateSpecific : SceneTransitionRotate
{
	public SceneRegistry.Scene destinationScene;
	private bool skip;

	// Constructor
	public SceneTransitionRotateSpecific() : base()
	{
	}

	public override void PrepareTransition()
	{
		// Reset on each prepare so an earlier skip does not carry over.
		skip = false;
		if (destinationScene != SceneTransitionManagerHelper.otherScene)
		{
			skip = true;
		}

		if (skip) return;

		base.PrepareTransition();
	}

	public override void UpdateTransition(float t)
	{
		if (skip) return;

		base.UpdateTransition(t);
	}
}
