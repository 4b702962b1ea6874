/*
 * In Awake, reads one tuning value by key, parses it as a float and writes it to a named property
 * of the target. If the target is tunable, it is then told the value is ready.
 */
using UnityEngine;

public class EnemyTuningFloatProperty : EnemyTuningBase
{
    public string tuningKey;
    public Component target;
    public string targetProperty;

    public void Awake()
    {
        if (target == null)
        {
            Debug.LogError("EnemyTuningFloatProperty: target is undefined in editor");
            return;
        }
        EnemyTuningData enemyTuningData = Utilities.GetComponentInParents<EnemyTuningData>(transform);
        if (enemyTuningData != null)
        {
            string	value = enemyTuningData.GetTuningValueForKey(tuningKey);
            if (value == null)
            {
                return;
            }
            // This is parsed with the invariant culture, so "1.5" reads as 1.5 whatever the device
            // locale.
            float	floatValue = (float)System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
            PropertyQuery.SetPropValue(target, targetProperty, floatValue);
            ITunable	tunable = target as ITunable;
            if (tunable != null)
            {
                tunable.TuningValueReady();
            }
        }
    }
}
