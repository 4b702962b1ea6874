using UnityEngine;

/// <summary>
/// Fires time seconds after it is enabled.
/// </summary>
public class MoveEventTimer : MoveEvent
{
	public float time;

	float elapsed;

	protected override void OnEnable()
	{
		base.OnEnable();
		elapsed = 0f;
	}

	protected override bool Triggered()
	{
		elapsed += Time.deltaTime;
		return elapsed >= time;
	}
}
