/*
 * Maps the enemy's target distance to 50 + 80 × value and writes it to one move action's z
 * position. For example, 0.5 gives 90.
 */
using UnityEngine;

using ThriftDataModel;

public class EnemyDataTargetDistanceHandler : EnemyDataHandler
{
	FSM.StartMoveSequenceState state;
	public int nodeIndex;

	override public void LoadEnemyData(ThriftDataModel.Enemy def)
	{
		// The state is looked up on the first load and then kept.
		if (state == null)
		{
			state = GetComponent<FSM.StartMoveSequenceState>();
		}
		if (state != null && nodeIndex < state.moveSequence.moveActions.Count)
		{
			state.moveSequence.moveActions[nodeIndex].zPosition.value = 50.0f + 80.0f * (float)def.TargetDistance;
		}
	}
}
