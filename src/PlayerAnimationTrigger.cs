using UnityEngine;

/// <summary>
/// Fires a player animator trigger each time the node is enabled.
/// </summary>
public class PlayerAnimationTrigger : MonoBehaviour
{
	private PlayerAnimationController	animationController = null;

	public string	triggerName;				// the name of the trigger to fire when this FSM node goes active
	
	void OnEnable()
	{
		if (triggerName != string.Empty)
		{
			animationController = PlayerController.instance.GetComponent<PlayerAnimationController>();
			if (animationController != null)
			{
				animationController.AnimationTriggerByName(triggerName);
			}
		}
	}
}
