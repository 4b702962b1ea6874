using UnityEngine;

/// <summary>
/// GotHitTransition
/// </summary>
/// <remarks>
/// Patterned after the PlayerAnimationStartedTransition
/// </remarks>
namespace FSM
{
    /// <summary>
    /// Fires once for each new attack whose damage type matches.
    /// </summary>
    public class GotHitTransition : Transition
    {
        private Enemy				enemy;
        private AttackInfo			lastAttack = null;

        public DamageSourceType		damageType;

        #region MonoBehaviour Support

        public void Awake()
        {
            base.Awake();
            enemy = Utilities.GetComponentInParents<Enemy>(transform.parent);
            if (enemy != null)
            {
                // Seeds with the attack that exists at Awake, so an old hit does not fire later.
                lastAttack = enemy.GetLastAttack();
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
            if (enemy == null)
            {
                return false;
            }
            
            bool		result = false;

            AttackInfo	attack = enemy.GetLastAttack();

            // Compares by reference, so only a new AttackInfo counts. Every new attack is consumed
            // here even if its type does not match.
            if (attack != lastAttack)
            {
                if (attack.damageType == damageType)
                {
                    result = true;
                }
                lastAttack = attack;
            }
            return result;
        }

        #endregion
    }
}
