/*
 * On entry, clears the boss manager of a MinigameSceneController found under the root object, if
 * there is one. It then has the enemy spawner spawn its next group at once.
 */
using UnityEngine;

namespace FSM
{
    public class StingerStage1EndState : State
    {
        public StingerStage1EndState()
        {

        }

        private void OnEnable()
        {
            MinigameSceneController minigameSceneController = transform.root.gameObject.GetComponentInChildren<MinigameSceneController>();

            if (minigameSceneController != null)
            {
                minigameSceneController.ClearBossManager();
            }

            // EnemySpawner.instance is used without a check, so it must exist.
            EnemySpawner.instance.SpawnNextEnemyGroupNow();
        }
    }
}
