using UnityEngine;

/// <summary>
/// EnemyHpPercentTransition
/// </summary>
/// <remarks>
/// Patterned after the FSM.PlayerAnimationStartedTransition
/// </remarks>
namespace FSM
{
    /// <summary>
    /// Fires while the enemy's HP ratio lies in [hpPercentLow, hpPercentHigh], both ends included.
    /// </summary>
    public class EnemyHpPercentTransition : Transition
    {
        private Enemy			enemy;

        public float			hpPercentLow;
        public float			hpPercentHigh;

        #region MonoBehaviour Support
        /// <summary>
        /// This hides the base Awake rather than overriding it, so the base setup is called by
        /// hand.
        /// </summary>
        public void Awake()
        {
            base.Awake();
            enemy = Utilities.GetComponentInParents<Enemy>(transform.parent);
        }
        #endregion
        
        
        #region FSM.Transition overrides
        /// <summary>
        /// Determines whether this transition is ready to fire.
        /// </summary>
        /// <returns><c>true</c> if this instance is ready; otherwise, <c>false</c>.</returns>
        public override bool IsReady()
        {
            if (enemy == null)
            {
                return false;
            }

            // Both bounds are in the same units as GetCurrentHPRatio. If low is greater than high,
            // this never fires.
            if (enemy.GetCurrentHPRatio() >= hpPercentLow
            &&  enemy.GetCurrentHPRatio() <= hpPercentHigh)
            {
                return true;
            }

            return false;
        }

        #endregion
    }
}
