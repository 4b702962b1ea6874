// Small stand-in of HOTween: the tween and sequence parameter builders, LoopType and IHOTweenComponent.
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween {
	public interface IHOTweenComponent {}

	public enum LoopType { Restart }

	public class TweenParms {
		internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal float delay;
		internal TweenDelegate.TweenCallback onComplete;

		/// <summary>Tweens the named property or field of the target to the value.</summary>
		public TweenParms Prop(string p_propName, object p_endVal) {
			props.Add(new KeyValuePair<string, object>(p_propName, p_endVal));
			return this;
		}

		public TweenParms Delay(float p_delay) { delay = p_delay; return this; }

		public TweenParms OnComplete(TweenDelegate.TweenCallback p_function) { onComplete = p_function; return this; }
	}

	public class SequenceParms {
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal TweenDelegate.TweenCallback onComplete;

		/// <summary>Number of runs; -1 repeats for ever.</summary>
		public SequenceParms Loops(int p_loops, LoopType p_loopType) { loops = p_loops; loopType = p_loopType; return this; }

		public SequenceParms OnComplete(TweenDelegate.TweenCallback p_function) { onComplete = p_function; return this; }
	}
}
