using UnityEngine;

/// <summary>
/// FormTransition
/// </summary>
/// <remarks>
/// Patterned after the PlayerAnimationStartedTransition
/// </remarks>
namespace FSM
{
    /// <summary>
    /// Fires while the actor's current form equals the chosen form.
    /// </summary>
    public class FormTransition : Transition
    {
        private Actor				actor;

        public CharacterForm		form;

        #region MonoBehaviour Support
        public void Awake()
        {
            actor = Utilities.GetComponentInParents<Actor>(transform.parent);
        }
        #endregion
        
        
        #region FSM.Transition overrides
        /// <summary>
        /// Determines whether this transition is ready to fire.
        /// </summary>
        /// <returns><c>true</c> if this instance is ready; otherwise, <c>false</c>.</returns>
        public override bool IsReady()
        {
            if (actor == null)
            {
                return false;
            }

			return actor.CurrentForm() == form;
        }

        #endregion
    }
}
