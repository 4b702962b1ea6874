using UnityEngine;

/// <summary>
/// PersistentMessageTransition
/// </summary>
namespace FSM
{
    /// <summary>
    /// Fires on a persistent message. Without one, it fires toward nextStateNoMessage when that is
    /// set.
    /// </summary>
    public class PersistentMessageTransition : Transition
    {
        private PersistentMessageHandler	handler;

        public string						message;
        public State            			nextStateNoMessage;
        
        public bool							clearMessageOnCheck;

        private State						messageNextState;
        private bool						nextStateSwapped;

        #region MonoBehaviour Support
        public void OnEnable()
        {
            if (handler == null)
            {
                handler = Utilities.GetComponentInParents<PersistentMessageHandler>(transform);
            }
        }
        #endregion
        
        
        #region FSM.Transition overrides
        /// <summary>
        /// Determines whether this transition is ready to fire.
        /// </summary>
        /// <returns><c>true</c> if this instance is ready; otherwise, <c>false</c>.</returns>
        public override bool IsReady()
        {
            bool result = handler.CheckMessage(message, clearMessageOnCheck);
            if (result)
            {
                if (nextStateSwapped)
                {
                    nextState = messageNextState;
                    nextStateSwapped = false;
                }
                return true;
            }
            else if (nextStateNoMessage != null)
            {
                // This replaces nextState until a message arrives, at which point the
                // original nextState is restored.
                if (!nextStateSwapped)
                {
                    messageNextState = nextState;
                    nextStateSwapped = true;
                }
                nextState = nextStateNoMessage;
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion
    }
}
