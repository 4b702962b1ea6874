// Small stand-in of HOTween: the HOTween entry points and the hidden ticker that moves every tween once a frame.
using System.Collections.Generic;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween {
	public static class HOTween {
		static HOTweenTicker ticker;

		/// <summary>Tweens one property or field of the target to the value, starting now.</summary>
		public static Tweener To(object p_target, float p_duration, string p_propName, object p_endVal) {
			return To(p_target, p_duration, new TweenParms().Prop(p_propName, p_endVal));
		}

		public static Tweener To(object p_target, float p_duration, TweenParms p_parms) {
			Tweener t = new Tweener(p_target, p_duration, p_parms, false);
			Add(t);
			return t;
		}

		/// <summary>Sets the property to the value at once and tweens it back to the value it had.</summary>
		public static Tweener From(object p_target, float p_duration, string p_propName, object p_fromVal) {
			Tweener t = new Tweener(p_target, p_duration, new TweenParms().Prop(p_propName, p_fromVal), true);
			Add(t);
			return t;
		}

		internal static void Add(ABSTweenComponent t) {
			if (ticker == null) {
				GameObject go = new GameObject("HOTween");
				UnityEngine.Object.DontDestroyOnLoad(go);
				ticker = go.AddComponent<HOTweenTicker>();
			}
			ticker.tweens.Add(t);
		}

		internal static void Remove(ABSTweenComponent t) {
			if (ticker != null) ticker.tweens.Remove(t);
		}
	}

	/// <summary>Moves the running tweens by the frame's time and drops the finished or killed ones.</summary>
	internal class HOTweenTicker : MonoBehaviour {
		internal readonly List<ABSTweenComponent> tweens = new List<ABSTweenComponent>();

		void Update() {
			foreach (ABSTweenComponent t in tweens.ToArray()) {
				t.Update(Time.deltaTime);
				if (t.isComplete || t.isKilled) tweens.Remove(t);
			}
		}
	}
}
