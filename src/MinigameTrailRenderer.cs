using UnityEngine;

/// <summary>
/// A weapon or limb trail switched on and off by animation events under its key.
/// </summary>
public class MinigameTrailRenderer : MonoBehaviour
{
	public string trailKey;
	public GameObject trail;

	public void EnableTrail(string key)
	{
		if (key == trailKey) {
			trail.SetActive(true);
		}
	}

	public void DisableTrail(string key)
	{
		if (key == trailKey) {
			trail.SetActive(false);
		}
	}
}
