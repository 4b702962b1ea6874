using UnityEngine;

/// <summary>
/// Fills the battery from empty to full in timeToCharge seconds, except while its drainer runs.
/// </summary>
public class TimeCharger : MonoBehaviour
{
	public float timeToCharge = 10f;
	public Battery battery;
	public TimeDrainer drainer;

	void Update()
	{
		if (timeToCharge > 0f && (drainer == null || !drainer.Draining)) {
			battery.Add(battery.totalCapacity * Time.deltaTime / timeToCharge);
		}
	}
}
