using UnityEngine;

/// <summary>
/// Once fired, moves this object toward target, each frame covering a share of the remaining
/// distance (so the step scales with it), and faces the way it moves.
/// </summary>
public class FollowAndScale : MonoBehaviour
{
	public Transform target;
	public float rate = 4f;

	bool following;

	public void Fire() { following = true; }
	public void Stop() { following = false; }

	void Update()
	{
		if (!following || target == null) {
			return;
		}
		Vector3 step = (target.position - transform.position) * Mathf.Clamp01(rate * Time.deltaTime);
		if (step != Vector3.zero) {
			transform.rotation = Quaternion.LookRotation(step);
		}
		transform.position += step;
	}
}
