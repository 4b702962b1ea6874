using UnityEngine;

/// <summary>
/// A trigger on an enemy's move-events object. While enabled it watches its condition; when that
/// is met it switches the enemy's Mover to moveSequenceName and switches itself off. The base
/// class has no condition of its own.
/// </summary>
public class MoveEvent : MonoBehaviour
{
	public string eventName;
	public string moveSequenceName;

	protected Enemy enemy;

	protected virtual void OnEnable()
	{
		enemy = Utilities.GetComponentInParents<Enemy>(transform);
	}

	void Update()
	{
		if (enemy != null && Triggered()) {
			enabled = false;
			enemy.GetComponent<Mover>().TryToRunSequence(moveSequenceName);
		}
	}

	protected virtual bool Triggered()
	{
		return false;
	}
}
