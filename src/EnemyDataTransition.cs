/*
 * Base for FSM transitions whose firing condition is set from an enemy definition.
 */
using UnityEngine;

using ThriftDataModel;

public abstract class EnemyDataTransition : FSM.Transition, IEnemyDataHandler
{
	public abstract void LoadEnemyData(ThriftDataModel.Enemy def);
}
