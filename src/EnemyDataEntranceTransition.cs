using UnityEngine;

using ThriftDataModel;

/// <summary>
/// Fires only while the enemy's appear type matches the chosen entrance.
/// </summary>
public class EnemyDataEntranceTransition : EnemyDataTransition
{
	EnemyEntrance value;
	public EnemyEntrance matchValue;
	
	override public void LoadEnemyData(ThriftDataModel.Enemy def)
	{
		// Throws on a null or unknown name. AppearType must exactly match an EnemyEntrance member.
		value = (EnemyEntrance)System.Enum.Parse(typeof(EnemyEntrance), def.AppearType);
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
