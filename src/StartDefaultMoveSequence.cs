/*
 * Starts the default move sequence of the Enemy found from the parent upward whenever this object
 * is enabled.
 */
using UnityEngine;

public class StartDefaultMoveSequence : MonoBehaviour {
    Enemy enemy;

    void OnEnable()
    {
        enemy = Utilities.GetComponentInParents<Enemy>(transform.parent);

        enemy.RunDefaultMoveSequence();
    }
}
