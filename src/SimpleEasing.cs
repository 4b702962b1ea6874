using UnityEngine;

/// <summary>
/// Easing curves over a duration, from one value to another (not a delta). Callers clamp t.
/// </summary>
public static class SimpleEasing
{
	public static float Linear(float t, float duration, float from, float to)
	{
		return from + (to - from) * (t / duration);
	}

	public static float EaseOutCirc(float t, float duration, float from, float to)
	{
		t = t / duration - 1f;
		return from + (to - from) * Mathf.Sqrt(1f - t * t);
	}

	public static float EaseInCirc(float t, float duration, float from, float to)
	{
		t /= duration;
		return from - (to - from) * (Mathf.Sqrt(1f - t * t) - 1f);
	}
}
