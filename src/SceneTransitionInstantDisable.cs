/*
 * Transition that deactivates its own GameObject on its first update.
 */
using UnityEngine;

public class SceneTransitionInstantDisable : SceneTransition
{
	public override void UpdateTransition(float t)
	{
		this.gameObject.SetActive(false);
	}
}
