using UnityEngine;

public class EnemyBehavior : MonoBehaviour
{
    public FSM.StateMachine startingStateMachine;
    public FSM.State        startingState;

    /// <summary>
    /// Starts at the configured state when one is set, otherwise lets the machine pick its own
    /// start. With no machine it does nothing.
    /// </summary>
    public void StartEnemyBehavior()
    {
        // now that the enemy is assigned to a spawner point, start its behavior
        if (startingStateMachine != null
        &&  startingState != null)
        {
            startingStateMachine.StartAtState(startingState);
        }
        else if (startingStateMachine != null)
        {
            startingStateMachine.StartRunning();
        }
    }
}
