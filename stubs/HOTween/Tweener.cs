// Small stand-in of HOTween: Tweener, moving named properties or fields of a target by reflection over its duration.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using UnityEngine;

namespace Holoville.HOTween {
	/// <summary>
	/// Rewind here only resets the clock and the complete flag. It leaves target values and the
	/// spent delay as they are, unlike HOTween, which takes the target back to its start.
	/// </summary>
	public class Tweener : ABSTweenComponent {
		class Prop {
			public PropertyInfo propertyInfo;
			public FieldInfo fieldInfo;
			public object from, to;
			public Type type { get { return propertyInfo != null ? propertyInfo.PropertyType : fieldInfo.FieldType; } }
		}

		readonly object target;
		readonly float duration;
		readonly float delay;
		readonly List<Prop> props = new List<Prop>();
		float delayElapsed, elapsed;
		bool started;

		internal Tweener(object target, float duration, TweenParms parms, bool isFrom) {
			this.target = target;
			this.duration = duration;
			delay = parms.delay;
			onComplete = parms.onComplete;
			if (target == null) {
				Debug.LogWarning("HOTween: no target to tween");
				return;
			}
			foreach (KeyValuePair<string, object> kv in parms.props) {
				Prop p = new Prop();
				p.propertyInfo = target.GetType().GetProperty(kv.Key, BindingFlags.Public | BindingFlags.Instance);
				if (p.propertyInfo == null || !p.propertyInfo.CanWrite) {
					p.propertyInfo = null;
					p.fieldInfo = target.GetType().GetField(kv.Key, BindingFlags.Public | BindingFlags.Instance);
				}
				object value = p.propertyInfo != null || p.fieldInfo != null ? ConvertTo(kv.Value, p.type) : null;
				if (value == null) {
					Debug.LogWarning("HOTween: can't tween \"" + kv.Key + "\" on " + target.GetType().Name);
					continue;
				}
				if (isFrom) {
					p.from = value;
					p.to = Get(p);
				} else {
					p.to = value;
				}
				props.Add(p);
			}
			if (isFrom) {
				// A From tween shows its start value at once and moves back to the present value.
				started = true;
				foreach (Prop p in props) Set(p, p.from);
			}
		}

		static object ConvertTo(object value, Type type) {
			if (value == null) return null;
			if (type.IsInstanceOfType(value)) return value;
			if (value is IConvertible && type.IsPrimitive) return Convert.ChangeType(value, type);
			return null;
		}

		object Get(Prop p) { return p.propertyInfo != null ? p.propertyInfo.GetValue(target, null) : p.fieldInfo.GetValue(target); }

		void Set(Prop p, object v) {
			if (p.propertyInfo != null) p.propertyInfo.SetValue(target, v, null);
			else p.fieldInfo.SetValue(target, v);
		}

		bool TargetGone { get { UnityEngine.Object o = target as UnityEngine.Object; return target is UnityEngine.Object && o == null; } }

		internal override float Duration { get { return duration; } }

		internal override void Update(float deltaTime) {
			if (isPaused || isKilled || isComplete) return;
			if (delayElapsed < delay) {
				delayElapsed += deltaTime;
				if (delayElapsed < delay) return;
				deltaTime = delayElapsed - delay;
			}
			elapsed += deltaTime;
			GoTo(elapsed);
		}

		internal override void GoTo(float time) {
			if (isKilled || isComplete) return;
			if (TargetGone) {
				isKilled = true;
				return;
			}
			if (!started) {
				// Start values are read when the tween begins, after any delay.
				started = true;
				foreach (Prop p in props) p.from = Get(p);
			}
			float t = duration > 0f ? Mathf.Clamp(time / duration, 0f, 1f) : 1f;
			float eased = PlugLerp.EaseOutQuad(t);
			foreach (Prop p in props) Set(p, PlugLerp.Lerp(p.from, p.to, eased));
			if (t >= 1f) Complete();
		}

		internal override void Rewind() {
			isComplete = false;
			elapsed = 0f;
		}
	}
}
