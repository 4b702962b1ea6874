/*
 * Becomes ready when one axis of the owning Actor's position meets a comparison against configured
 * thresholds. That position can instead be measured as an offset from the player. OnEnable finds
 * the Actor among the parents and caches the player's transform. IsReady reads the chosen
 * coordinate through PropertyQuery by its path name. The isEnabled flag lets other code suppress
 * the transition without disabling the component.
 */
using UnityEngine;

namespace FSM
{
    public class PositionTransition : Transition
    {
        public enum PositionProperty
        {
            X = 0,
            Y,
            Z
        }

        protected Actor actor;
        public PositionProperty property;
        public TransitionComparison comparison;
        public float value;
        public float value2;
        public bool relativeToPlayer;

        protected Transform source;
        protected Transform player;

        public bool isEnabled = true;
		
		/// <summary>
		/// Indexed by the PositionProperty value cast to int, so the enum's X, Y, Z order must
		/// match these paths.
		/// </summary>
		string[] propertyNames = new string[]{
			"transform.position.x", // 0
			"transform.position.y", // 1
			"transform.position.z" // 2
		};

        public PositionTransition() {}

        public void OnEnable()
        {
            // source is assigned only when an Actor is found.
            actor = Utilities.GetComponentInParents<Actor>(transform);
            
            if (actor != null)
            {
                source = actor.transform;
            }

            // PlayerController.instance is dereferenced without a check, so it must exist when
            // this transition is enabled.
            player = PlayerController.instance.transform;
        }

        public void SetEnable(bool val)
        {
            isEnabled = val;
        }

        public override bool IsReady()
        {
            if (!isEnabled) return false;

            bool result = false;
            
            float v = (float)PropertyQuery.GetPropValue<float>(source, propertyNames[(int)property]);

            if (relativeToPlayer)
            {
                float vp = (float)PropertyQuery.GetPropValue<float>(player, propertyNames[(int)property]);
                v -= vp;
            }

            // Only X is divided by ten, e.g. an actor at x 45 with the player at x 5 and
            // relativeToPlayer set gives 40, which is compared as 4.
            if (property == PositionProperty.X)
            {
                v /= 10; // normalization until player units and map units match
            }

            // A comparison not handled below leaves result false.
            switch (comparison)
            {
                case TransitionComparison.EqualTo:
                    // This is exact float equality, so it rarely matches a moving position.
                    result = (v == value);
                    break;

                case TransitionComparison.NotEqual:
                    result = (v != value);
                    break;

                case TransitionComparison.LessThan:
                    result = (v < value);
                    break;

                case TransitionComparison.LessOrEqual:
                    result = (v <= value);
                    break;

                case TransitionComparison.GreaterThan:
                    result = (v > value);
                    break;

                case TransitionComparison.GreaterOrEqual:
                    result = (v >= value);
                    break;

                case TransitionComparison.Between:
                    // Both ends are excluded, e.g. with value 2 and value2 5, v of 2 is false and
                    // v of 3 is true.
                    result = (v > value && v < value2);
                    break;
            }

            return result;
        }
    }
}
