using UnityEngine;

using ThriftDataModel;

/// <summary>
/// EnemyDataAltTimeoutTransition
/// </summary>
public class EnemyDataAltTimeoutTransition : FSM.TimedTransition, IEnemyDataHandler
{
	/// <summary>
	/// Blocks the timer until enemy data has arrived, so the node cannot time out on default
	/// values.
	/// </summary>
	bool ready;
	
	#region MonoBehaviour Support

	void Awake()
	{
		ready = false;
	}

	#endregion
	
	
	#region FSM.Transition overrides

	/// <summary>
	/// Determines whether this transition is ready to fire.
	/// </summary>
	/// <returns><c>true</c> if this instance is ready; otherwise, <c>false</c>.</returns>
	public override bool IsReady()
	{
		if ( !ready )
			return false;

		return base.IsReady();
	}
	#endregion

	#region IEnemyDataHandler methods

	/// <summary>
	/// Copies the flyer duration into the first TimedTransition found under the next state, so that
	/// state's timeout comes from enemy data.
	/// </summary>
	public void LoadEnemyData(ThriftDataModel.Enemy def)
	{
		ready = true;
		
		// The search includes the next state's own object and returns the first match only.
		FSM.TimedTransition target = nextState.GetComponentInChildren<FSM.TimedTransition>();
		if ( target != null )
		{
			target.waitTime = (float)def.FlyerDuration;
		}
	}

	#endregion
}
