/*
 * Each time this object is enabled, it tells the enemy spawner to remove all minions.
 */
using UnityEngine;

public class RemoveAllMinions : MonoBehaviour {
    public void OnEnable()
    {
        EnemySpawner.instance.RemoveAllMinions();
    }
}
