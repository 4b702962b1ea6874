using UnityEngine;

/// <summary>
/// MoveSequenceDoneTransition
/// </summary>
/// <remarks>
/// Patterned after the PlayerAnimationStartedTransition
/// </remarks>
namespace FSM
{
    /// <summary>
    /// Fires once the nearest Mover, searching from this object, reports done.
    /// </summary>
    public class MoveSequenceDoneTransition : Transition
    {
        private Mover			mover;

        #region MonoBehaviour Support
        public void Awake()
        {
            base.Awake();
            mover = Utilities.GetComponentInParents<Mover>(transform);
        }
        #endregion
        
        
        #region FSM.Transition overrides
        /// <summary>
        /// Determines whether this transition is ready to fire.
        /// </summary>
        /// <returns><c>true</c> if this instance is ready; otherwise, <c>false</c>.</returns>
        public override bool IsReady()
        {
            if (mover != null)
            {
                return mover.IsDone();
            }
            return false;
        }

        #endregion
    }
}
