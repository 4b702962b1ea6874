/*
 * A timed transition that never reports ready while isEnabled is false. Otherwise its readiness
 * comes from the base timed logic.
 */
using UnityEngine;

public class TimedEnabledTransition : FSM.TimedTransition
{
    public bool isEnabled = true;

	public TimedEnabledTransition() {}

    public override bool IsReady()
    {
        if (!isEnabled) return false;
        
        return base.IsReady();
    }
}
