using System.Globalization;
using UnityEngine;

/// <summary>
/// Writes a tuning value as a float into a component on the enemy, looked up by type name.
/// </summary>
public class EnemyTuningByComponentName : EnemyTuningBase
{
    public string tuningKey;
    public string componentName;
    public string targetProperty;

    /// <summary>
    /// Runs in Awake; the tuning data is parsed at the first lookup if its Start has not run yet.
    /// </summary>
    public void Awake()
    {
        EnemyTuningData enemyTuningData = Utilities.GetComponentInParents<EnemyTuningData>(transform);
        if (enemyTuningData != null)
        {
            Enemy enemy = Utilities.GetComponentInParents<Enemy>(transform);
            if (enemy != null)
            {
                Component	component = enemy.GetComponent(componentName);
                if (component != null)
                {
                    string      value = enemyTuningData.GetTuningValueForKey(tuningKey);
                    if (value == null)
                    {
                        return;
                    }
                    // Uses the invariant culture. A value that is not numeric throws here.
                    float       floatValue = (float)System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    PropertyQuery.SetPropValue(component, targetProperty, floatValue);
                }
            }
        }
    }
}
