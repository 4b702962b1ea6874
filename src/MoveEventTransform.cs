using UnityEngine;

/// <summary>
/// Fires when the enemy's distance ahead of the player reaches triggerValue, from whichever side
/// it started.
/// </summary>
public class MoveEventTransform : MoveEvent
{
	public float triggerValue;

	float startSign;

	protected override void OnEnable()
	{
		base.OnEnable();
		startSign = 0f;
	}

	protected override bool Triggered()
	{
		PlayerController player = PlayerController.instance;
		if (player == null) {
			return false;
		}
		float beyond = enemy.transform.position.z - player.transform.position.z - triggerValue;
		if (startSign == 0f) {
			startSign = Mathf.Sign(beyond);
		}
		// Reaching the distance counts (within a move step's 0.05 tolerance), not only passing it.
		return beyond * startSign <= 0.05f;
	}
}
