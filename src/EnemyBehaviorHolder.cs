/*
 * Returns the GameObject of the first listed EnemyBehavior whose object name matches exactly, or
 * null when none matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyBehaviorHolder : MonoBehaviour {

    [SerializeField] private List<EnemyBehavior> behaviors;

    public GameObject GetBehaviorByName(string behaviorName)
    {
        GameObject behaviorGameObject = null;
        EnemyBehavior behavior = behaviors.Find(x => x.name == behaviorName);
        if (behavior != null)
        {
            behaviorGameObject = behavior.gameObject;
        }

        return behaviorGameObject;
    }
}
