// Small stand-in of HOTween: the value plug-ins, blending the value types the game tweens.
using UnityEngine;

namespace Holoville.HOTween.Plugins {
	internal static class PlugLerp {
		/// <summary>Blends from a to b by t; a type it doesn't know jumps to b at the end.</summary>
		internal static object Lerp(object a, object b, float t) {
			if (a is float) { float fa = (float)a; return fa + ((float)b - fa) * t; }
			if (a is Vector3) {
				Vector3 va = (Vector3)a, vb = (Vector3)b;
				return new Vector3(va.x + (vb.x - va.x) * t, va.y + (vb.y - va.y) * t, va.z + (vb.z - va.z) * t);
			}
			if (a is Color) {
				Color ca = (Color)a, cb = (Color)b;
				return new Color(ca.r + (cb.r - ca.r) * t, ca.g + (cb.g - ca.g) * t, ca.b + (cb.b - ca.b) * t, ca.a + (cb.a - ca.a) * t);
			}
			if (a is Quaternion) return Quaternion.Slerp((Quaternion)a, (Quaternion)b, t);
			return t < 1f ? a : b;
		}

		/// <summary>HOTween's default ease: fast start, slowing to the end.</summary>
		internal static float EaseOutQuad(float t) { return -t * (t - 2f); }
	}
}
