using UnityEngine;

using ThriftDataModel;

/// <summary>
/// EnemyDataInitialModeTransition
/// </summary>
/// <remarks>
/// Checks the enemy's initial mode against the mode to match
/// </remarks>
public class EnemyDataInitialModeTransition : EnemyDataTransition
{
	EnemyStartingForm value;
	public EnemyStartingForm matchValue;

	override public void LoadEnemyData(ThriftDataModel.Enemy def)
	{
		// Throws on a null or unknown name. InitialMode must exactly match an EnemyStartingForm
		// member.
		value = (EnemyStartingForm)System.Enum.Parse(typeof(EnemyStartingForm), def.InitialMode);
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
