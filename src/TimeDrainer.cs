using UnityEngine;

/// <summary>
/// Once started, empties the battery from full in timeToDrain seconds until stopped.
/// </summary>
public class TimeDrainer : MonoBehaviour
{
	public float timeToDrain = 3f;
	public Battery battery;

	bool draining;

	public bool Draining { get { return draining; } }

	public void StartDrain()
	{
		draining = true;
	}

	public void StopDrain()
	{
		draining = false;
	}

	void Update()
	{
		if (draining && timeToDrain > 0f) {
			battery.Add(-battery.totalCapacity * Time.deltaTime / timeToDrain);
		}
	}
}
