using UnityEngine;


public interface IPathTriggerable
{
	/**
	 * Returns the distance from the player at which this object should be triggered.
	 */
	float TriggerDistance();
	
	/**
	 * Triggers the trigger event.
	 */
	void PathTrigger();
}
