using UnityEngine;

/// <summary>
/// FSM node component that sets an animator bool on the owning enemy each time the node is enabled.
/// Nothing happens when the name is empty or no enemy or controller is found.
/// </summary>
public class EnemyAnimationSetBool : MonoBehaviour
{
    private Enemy enemy = null;

    public string	triggerName;                // the name of the trigger to fire when this FSM node goes active
    public bool		value;						// value to set/reset trigger

    void OnEnable()
    {
        // A null name passes this check, so only the empty string is skipped here.
        if (triggerName != string.Empty)
        {
            enemy = Utilities.GetComponentInParents<Enemy>(transform.parent);
            if (enemy != null)
            {
                EnemyAnimationController enemyAnimController = enemy.GetComponentInChildren<EnemyAnimationController>();
                if (enemyAnimController != null)
                {
                    enemyAnimController.AnimationSetBoolByName(triggerName, value);
                }
            }
        }
    }
}
