using UnityEngine;

/// <summary>
/// Fires a named animator trigger on the owning enemy whenever this FSM node is enabled.
/// </summary>
public class EnemyAnimationTrigger : MonoBehaviour
{
	private Enemy enemy = null;

	public string	triggerName;				// the name of the trigger to fire when this FSM node goes active

	void OnEnable()
	{
		if (triggerName != string.Empty)
		{
			// Search starts at the parent, so an Enemy on this same object is not found.
			enemy = Utilities.GetComponentInParents<Enemy>(transform.parent);
			if (enemy != null)
			{
				EnemyAnimationController enemyAnimController = enemy.GetComponentInChildren<EnemyAnimationController>();
				if (enemyAnimController != null)
				{
					enemyAnimController.AnimationTriggerByName(triggerName);
				}
			}
		}
	}
}
