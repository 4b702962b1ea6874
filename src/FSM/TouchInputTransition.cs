/*
 * Ready during any frame in which at least one touch is on the screen, as recomputed on each
 * Update.
 */
using UnityEngine;

namespace FSM {
	public class TouchInputTransition : Transition {
		private bool  isReady = false;
		
		void Update ()
		{
			if (Input.touchCount > 0)
				isReady = true;
			else
				isReady = false;
		}
		
		public override bool IsReady ()
		{
			return isReady;
		}
	}
}
