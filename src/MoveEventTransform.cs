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
		float sign = Mathf.Sign(enemy.transform.position.z - player.transform.position.z - triggerValue);
		if (startSign == 0f) {
			startSign = sign;
		}
		return sign != startSign;
	}
}
