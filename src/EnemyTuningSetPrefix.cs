/*
 * On enable, sets the key prefix on the nearest tuning data. With prefix "A_", for example, key
 * "speed" looks up "A_speed".
 */
using UnityEngine;

public class EnemyTuningSetPrefix : MonoBehaviour
{
    public string prefix;

    public void OnEnable()
    {
        // Get enemy tuning data
        EnemyTuningData enemyTuningData = Utilities.GetComponentInParents<EnemyTuningData>(transform);
        if (enemyTuningData != null)
        {
            enemyTuningData.SetKeyPrefix(prefix);
        }
    }
}
