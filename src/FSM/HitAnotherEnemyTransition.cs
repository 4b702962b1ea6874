using UnityEngine;

/// <summary>
/// HitAnotherEnemyTransition
/// </summary>
namespace FSM
{
    /// <summary>
    /// Fires while the enemy is touching anything on the "Enemy" layer.
    /// </summary>
    public class HitAnotherEnemyTransition : Transition
    {
        private Enemy				enemy;

        #region MonoBehaviour Support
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

			// check for collision with enemy
			return enemy.NumCollisionsWithLayer(LayerMask.NameToLayer("Enemy")) > 0;
        }

        #endregion
    }
}
