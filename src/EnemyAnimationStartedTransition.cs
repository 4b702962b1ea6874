using UnityEngine;

/// <summary>
/// EnemyAnimationStartedTransition
/// </summary>
/// <remarks>
/// Patterned after the FSM.PlayerAnimationStartedTransition
/// </remarks>
public class EnemyAnimationStartedTransition : FSM.Transition
{
	/// <summary>
	/// Both are resolved again on every enable, so the node follows whichever enemy it sits under.
	/// </summary>
	private Enemy					enemy;
	private EnemyAnimationController animationController;

	public string					animationNodeName;

	
	#region MonoBehaviour Support

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable()
	{
		enemy = Utilities.GetComponentInParents<Enemy>(transform.parent);
		if (enemy != null)
		{
			animationController = enemy.GetComponentInChildren<EnemyAnimationController>();
		}
	}

	#endregion
	
	
	#region FSM.Transition overrides

	/// <summary>
	/// Determines whether this transition is ready to fire.
	/// </summary>
	/// <returns><c>true</c> if this instance is ready; otherwise, <c>false</c>.</returns>
	public override bool IsReady ()
	{
		// Stays false for good when no enemy or controller was found under the parent chain.
		if (animationController != null)
		{
			AnimatorStateInfo stateInfo = animationController.botAnimator.GetCurrentAnimatorStateInfo(0);
			AnimatorStateInfo nextStateInfo = animationController.botAnimator.GetNextAnimatorStateInfo(0);

			if (stateInfo.IsName(animationNodeName) || nextStateInfo.IsName(animationNodeName))
			{
				return true;
			}
		}
		
		return false;
	}

	#endregion
}
