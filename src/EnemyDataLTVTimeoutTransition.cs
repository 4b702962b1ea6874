using UnityEngine;

using ThriftDataModel;

/// <summary>
/// Same as the alt timeout, but feeds the enemy's Ltv value into the next state's timer.
/// </summary>
public class EnemyDataLTVTimeoutTransition : FSM.TimedTransition, IEnemyDataHandler
{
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
	/// Setting ready here lets this transition's own timer run. The next state's first
	/// TimedTransition takes Ltv as its wait time.
	/// </summary>
	public void LoadEnemyData(ThriftDataModel.Enemy def)
	{
		ready = true;
		
		FSM.TimedTransition target = nextState.GetComponentInChildren<FSM.TimedTransition>();
		if ( target != null )
		{
			target.waitTime = (float)def.Ltv;
		}
	}

	#endregion
}
