using UnityEngine;

/// <summary>
/// MoverDoneTransition
/// </summary>
/// <remarks>
/// Patterned after the PlayerAnimationStartedTransition
/// </remarks>
namespace FSM
{
    /// <summary>
    /// Like MoveSequenceDoneTransition, but the search starts at the parent and there is no null
    /// guard.
    /// </summary>
    public class MoverDoneTransition : Transition
    {
        private Mover			mover;

        #region MonoBehaviour Support
        public void Awake()
        {
            base.Awake();
            mover = Utilities.GetComponentInParents<Mover>(transform.parent);
        }
        #endregion
        
        
        #region FSM.Transition overrides
        /// <summary>
        /// Determines whether this transition is ready to fire.
        /// </summary>
        /// <returns><c>true</c> if this instance is ready; otherwise, <c>false</c>.</returns>
        public override bool IsReady()
        {
			return mover.IsDone();
        }

        #endregion
    }
}
