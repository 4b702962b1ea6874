using UnityEngine;

/// <summary>
/// PersistentMessageInterrupt
/// </summary>
/// <remarks>
/// If attached to an FSM node, this can be used to listen for a persistent message that an enemy should
/// change modes.  This is an example of a situation where you don't want to run this code in OnUpdate because
/// we'd rather have this be an interrupt instead of a polling mechanism.
/// </remarks>
public class PersistentMessageInterrupt : MonoBehaviour
{
    PersistentMessageHandler    handler;
    FSM.StateMachine			stateMachine;

    public string               messageName;
    public FSM.State   			nextState;


    #region MonoBehaviour Support
    public void Awake()
    {
        handler = Utilities.GetComponentInParents<PersistentMessageHandler>(transform);
        stateMachine = Utilities.GetComponentInParents<FSM.StateMachine>(transform);
    }

    public void Update()
    {
        if (handler != null &&
            stateMachine != null &&
            messageName != string.Empty &&
            nextState != null &&
            handler.CheckMessage(messageName, true))
        {
            stateMachine.JumpToState(nextState);
        }
    }
    #endregion
}
