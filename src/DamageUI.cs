/*
 * Awake publishes this component as the static instance and hides the overlay. ShowDamageEffect
 * holds full alpha and blocks pulses until StopDamageEffect clears it, while each pulse restarts
 * at full alpha and fades to zero over pulseTime.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The screen-edge damage overlay: shown steadily once health is low, or pulsed once per hit.
/// </summary>
public class DamageUI : MonoBehaviour
{
	public static DamageUI instance;

	public UIWidget overlay;
	public float pulseTime = 0.4f;

	bool steady;

	void Awake()
	{
		instance = this;
		overlay.alpha = 0f;
	}

	void OnDestroy()
	{
		if (instance == this) {
			instance = null;
		}
	}

	public void ShowDamageEffect()
	{
		// Stops a running pulse, which would otherwise keep lowering the full alpha on later
		// frames.
		StopAllCoroutines();
		steady = true;
		overlay.alpha = 1f;
	}

	public void PulseDamageEffect()
	{
		if (!steady) {
			StopAllCoroutines();
			StartCoroutine(Pulse());
		}
	}

	public void StopDamageEffect()
	{
		StopAllCoroutines();
		steady = false;
		overlay.alpha = 0f;
	}

	IEnumerator Pulse()
	{
		for (float t = 0f; t < pulseTime; t += Time.deltaTime) {
			overlay.alpha = 1f - t / pulseTime;
			yield return null;
		}
		overlay.alpha = 0f;
	}
}
