/*
 * On enable, sets the cinematic mode of the EnemyAnimationController found from the parent upward
 * to enableCinematicMode.
 */
using UnityEngine;

public class SetCinematicMode : MonoBehaviour {
    public bool enableCinematicMode;
    EnemyAnimationController enemyAnimationController;
    void OnEnable()
    {
        // The lookup is repeated on every enable, and its result is used without a null check.
        enemyAnimationController = Utilities.GetComponentInParents<EnemyAnimationController>(transform.parent);
        enemyAnimationController.CinematicMode = enableCinematicMode;
    }
}
