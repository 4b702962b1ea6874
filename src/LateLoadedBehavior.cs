using UnityEngine;

/// <summary>
/// Base of behaviours that are set up after they are loaded: their per-frame work (RealUpdate,
/// RealLateUpdate) runs only once the subclass's own initialisation has called Init.
/// </summary>
public class LateLoadedBehavior : MonoBehaviour
{
	private bool initialized;

	protected void Init()
	{
		initialized = true;
	}

	private void Update()
	{
		if (initialized) {
			RealUpdate();
		}
	}

	private void LateUpdate()
	{
		if (initialized) {
			RealLateUpdate();
		}
	}

	protected virtual void RealUpdate()
	{
	}

	protected virtual void RealLateUpdate()
	{
	}
}
