using UnityEngine;

/// <summary>
/// Copies one named property of the enemy definition onto a named property of a target component by
/// reflection.
/// </summary>
public class EnemyDataReceiver : MonoBehaviour
{
	public string enemyDefProperty;
	public Component target;
	public string targetProperty;
	
	/// <summary>
	/// Loads the enemy data.
	/// <remarks>
	/// This method makes a copy of the global data and adjusts the value to be in range for the level.
	/// It then assigns this to the target.
	/// </remarks>
	/// </summary>
	/// <param name="enemyDef">Definition.</param>
	public void LoadEnemyData(ThriftDataModel.Enemy enemyDef)
	{
		// Works on a shallow copy so the remap below does not change the shared definition.
		ThriftDataModel.Enemy enemyDefCopy = PropertyQuery.CreateShallowCopy(enemyDef) as ThriftDataModel.Enemy;
		// Maps a 0..1 distance onto 50..130. For example, 0.5 gives 50 + 40 = 90.
		enemyDefCopy.TargetDistance = 50.0 + (80.0 * enemyDefCopy.TargetDistance);
		
		
		PropertyQuery.SetPropValue(target, targetProperty, PropertyQuery.GetPropValue(enemyDefCopy, enemyDefProperty));
	}
}
