using UnityEngine;

/// <summary>
/// Keeps an effect at a bone or hook's position until the effect is switched off.
/// </summary>
public class MatchPosition : MonoBehaviour
{
	Transform target;

	public void MatchTransform(Transform source)
	{
		target = source;
		LateUpdate();
	}

	void LateUpdate()
	{
		if (target != null) {
			transform.position = target.position;
		}
	}

	void OnDisable()
	{
		target = null;
	}
}
