using UnityEngine;

/// <summary>
/// Sets a bool on the player animator each time the node is enabled.
/// </summary>
public class PlayerAnimationSetBool : MonoBehaviour
{
	private PlayerAnimationController	animationController = null;

	public string	triggerName;				// the name of the trigger to fire when this FSM node goes active
	public bool		value;						// value to set/reset trigger
	
	void OnEnable()
	{
		if (triggerName != string.Empty && PlayerController.instance != null)
		{
			animationController = PlayerController.instance.GetComponent<PlayerAnimationController>();
			if (animationController != null)
			{
				animationController.AnimationSetBoolByName(triggerName, value);
			}
		}
	}
}
