/*
 * Sets the linked transition's wait time to attack length plus warning time, e.g. 2 + 0.5 gives
 * 2.5.
 */
using UnityEngine;

using ThriftDataModel;

public class EnemyDataDartAheadHandler : EnemyDataHandler
{
	public TimedEnabledTransition	transition;
	
	override public void LoadEnemyData(ThriftDataModel.Enemy def)
	{
		transition.waitTime = (float)def.LengthOfAttack + (float)def.WarningDuration;
	}
}
