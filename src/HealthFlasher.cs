using UnityEngine;

/// <summary>
/// Makes a renderer pulse toward flashColor while health is at or below threshold (and above
/// zero).
/// </summary>
public class HealthFlasher : MonoBehaviour
{
	public Renderer target;
	public float threshold = 0.25f;
	public Color flashColor = Color.red;
	public float flashRate = 4f;

	float healthLevel = 1f;
	Color baseColor;
	bool hasBaseColor;

	public void TriggerNewHealthLevel(float pct)
	{
		healthLevel = pct;
	}

	void Update()
	{
		if (target == null) {
			return;
		}
		if (!hasBaseColor) {
			baseColor = target.material.color;
			hasBaseColor = true;
		}
		bool low = healthLevel > 0f && healthLevel <= threshold;
		target.material.color = low ? Color.Lerp(baseColor, flashColor, Mathf.PingPong(Time.time * flashRate, 1f)) : baseColor;
	}
}
