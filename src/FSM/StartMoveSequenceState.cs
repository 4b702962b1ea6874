/*
 * Each time it is enabled, this state starts its assigned move sequence on a Mover found from the
 * parent upward. It does nothing if either is missing.
 */
using UnityEngine;

namespace FSM
{
    public class StartMoveSequenceState : State
    {
        private Mover mover;
        public MoveSequence moveSequence;

        public StartMoveSequenceState() {}

        new void Awake()
        {
            base.Awake();
            // The Mover is cached once here, while the start happens on every enable.
            mover = Utilities.GetComponentInParents<Mover>(transform.parent);
        }

        private void OnEnable()
        {
            if (mover != null && moveSequence != null)
            {
                mover.Go(moveSequence, null);
            }
        }
    }
}
