/*
 * Never reports ready on its own; it only carries a weight value.
 */
using UnityEngine;

namespace FSM
{
	public class WeightedTransition : Transition
	{
		public float weight = 0.0f;
		
		public override bool IsReady ()
		{
			return false;
		}
	}
}
