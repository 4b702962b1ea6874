using UnityEngine;

/// <summary>
/// Moves the player to the enemy position plus offset over duration seconds. A zero duration moves
/// the player instantly.
/// </summary>
public class PlayerMoveRelativeToEnemyState : FSM.State {
    private Transform 	playerTransform;
    private Enemy		enemy;
    public Vector3		offset = Vector3.zero;
    public float 		duration = 0;

    private Vector3 	startPosition;
    private Vector3		destPosition;
    private float 		startTime;
    private bool 		done;

    public void OnEnable () {
        done = false;
        enemy = Utilities.GetComponentInParents<Enemy>(transform);

        if (PlayerController.instance != null) {
            playerTransform = PlayerController.instance.transform;
            startPosition 	= playerTransform.position;
        }

        startTime 	= Time.time;
        if (enemy != null) {
            // The destination is fixed on entry and does not follow an enemy that moves later.
            // With no enemy, it keeps its previous value.
            destPosition = enemy.transform.position + offset;
        }

        // if the duration is zero, move the player instantly
        if (duration == 0.0f) {
            if (playerTransform != null) {
                playerTransform.position = destPosition;
            }
            done = true;
        }
    }

    public void Update () {
        if (done) {
            return;
        }

        // if the duration is zero, the player was already moved instantly
        if (duration == 0.0f) {
            return;
        }

        // calculate percent of duration for move
        float percent = Mathf.Clamp01((Time.time - startTime) / duration);

        // interpolate between start and dest using percent
        if (playerTransform != null) {
            playerTransform.position = ((startPosition * (1.0f - percent)) + (destPosition * percent));
        }

        // are we at destination?
        if (percent >= 1.0f) {
            // flag that we are done
            done = true;
            return;
        }
    }

    public override bool IsDone () {
        return (done);
    }
}
