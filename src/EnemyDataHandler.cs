using UnityEngine;

using ThriftDataModel;

/// <summary>
/// To be placed in a FSM node or state as
/// a way for the node or state to modify
/// its own behavior using the enemy def
/// as an input.
/// </summary>
public abstract class EnemyDataHandler : MonoBehaviour, IEnemyDataHandler
{
	/// <summary>
	/// This function should modify your FSM node
	/// based on an enemy definition.
	/// </summary>
	/// <param name="def"></param>
	public abstract void LoadEnemyData(ThriftDataModel.Enemy def);
}
