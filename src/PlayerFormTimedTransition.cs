/*
 * Fires after its timed wait, but only while the player is in triggerForm.
 */
using UnityEngine;

public class PlayerFormTimedTransition : TimedEnabledTransition
{
    private PlayerStateMachine 	stateMachine;

    public CharacterForm		triggerForm;

    #region FSM.Transition overrides

    public override bool IsReady()
    {
        if (stateMachine == null)
        {
            // The player's state machine is looked up on the first check and then cached.
            stateMachine = PlayerController.instance.GetComponent<PlayerStateMachine>();
        }
        // Any state other than CarForm counts as Robot.
        CharacterForm			form = (stateMachine.InState(PlayerActionState.CarForm)) ? CharacterForm.Alt : CharacterForm.Robot;
        if (form != triggerForm)
        {
            // ResetTimer runs on each check made in the wrong form, and the base timed check runs
            // only when the form matches.
            ResetTimer();
            return false;
        }

        return base.IsReady();
    }

    #endregion
}
