using UnityEngine;

using ThriftDataModel;

/// <summary>
/// Fires only while the enemy's move type names the chosen attack pattern.
/// </summary>
public class EnemyDataAttackPatternTransition : EnemyDataTransition
{
	EnemyAttackPattern value;
	public EnemyAttackPattern matchValue;
	
	override public void LoadEnemyData(ThriftDataModel.Enemy def)
	{
		// Enum.Parse is case sensitive and throws on a null or unknown name, so MoveType must
		// exactly match an EnemyAttackPattern member.
		value = (EnemyAttackPattern)System.Enum.Parse(typeof(EnemyAttackPattern), def.MoveType);
	}

	#region FSM.Transition overrides
	/// <summary>
	/// Determines whether this transition is ready to fire.
	/// </summary>
	/// <returns><c>true</c> if this instance is ready; otherwise, <c>false</c>.</returns>
	public override bool IsReady()
	{
		if (value == matchValue)
		{
			return true;
		}
		return false;
	}

	#endregion
}
