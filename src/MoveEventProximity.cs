using UnityEngine;

/// <summary>
/// Fires once the player has come within front units behind the enemy.
/// </summary>
public class MoveEventProximity : MoveEvent
{
	public float front;

	protected override bool Triggered()
	{
		PlayerController player = PlayerController.instance;
		return player != null && enemy.transform.position.z - player.transform.position.z <= front;
	}
}
