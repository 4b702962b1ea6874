/*
 * Becomes ready once waitTime seconds have passed since it was last enabled. It counts scaled
 * frame time, or the time scaler's unscaled time when ignorePause is set.
 */
using UnityEngine;

namespace FSM
{
	public class TimedTransition : Transition
	{
		public float waitTime;
        public bool ignorePause = false;
		protected float timer = 0.0f;
		
		private void OnEnable ()
		{
			ResetTimer();
		}
		
		private void Update ()
		{
            float timeScale = ignorePause ? Singleton<TimeScaler>.Instance.UnscaledDeltaTime() : Time.deltaTime;
			// The value subtracted is one frame's delta time, not a scale factor.
			timer -= timeScale;
		}
		
		public override bool IsReady ()
		{
			return (timer <= 0.0f);
		}
		
		protected void ResetTimer ()
		{
			timer = waitTime;
		}
	}
}
