/*
 * LaunchNumber clones numberPrefab under this object showing the rounded damage, tinted critColor
 * on crits; Fly then raises it and fades it over lifetime seconds before destroying it.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Shows each hit's damage as a number that rises and fades above the enemy.
/// </summary>
public class DamageFlyoffController : MonoBehaviour
{
	public UILabel numberPrefab;
	public float rise = 2f;
	public float lifetime = 0.8f;
	public Color critColor = Color.yellow;

	public void LaunchNumber(AttackInfo attack)
	{
		if (numberPrefab == null) {
			return;
		}
		UILabel label = Instantiate(numberPrefab) as UILabel;
		label.transform.parent = transform;
		label.transform.localPosition = Vector3.zero;
		label.text = Mathf.RoundToInt(attack.damageAmount).ToString();
		if (attack.IsCrit) {
			label.color = critColor;
		}
		StartCoroutine(Fly(label));
	}

	IEnumerator Fly(UILabel label)
	{
		for (float t = 0f; t < lifetime; t += Time.deltaTime) {
			// At the halfway point, t/lifetime is 0.5, so with rise 2 the label sits 1 unit up at
			// alpha 0.5.
			label.transform.localPosition = Vector3.up * rise * (t / lifetime);
			label.alpha = 1f - t / lifetime;
			yield return null;
		}
		Destroy(label.gameObject);
	}
}
