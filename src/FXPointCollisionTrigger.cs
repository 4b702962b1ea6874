using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Collision-driven effect trigger that fires its effects in timeDelay order, honouring
/// triggerDelayTime between triggers.
/// </summary>
public class FXPointCollisionTrigger : FXTrigger
{
	private struct PointFXInfo
	{
		public Queue<FXParameters> toFire;
		public float timer;
	}

	/// <summary>
	/// Each entry is one full set of cloned effects, so overlapping triggers need not share
	/// instances.
	/// </summary>
	private List<List<FXParameters>> clones = new List<List<FXParameters>>();
	private List<PointFXInfo> triggeredFX = new List<PointFXInfo>();
	
	/// <summary>
	/// Sorting here lets FireReadyFX stop at the first effect whose delay has not elapsed.
	/// </summary>
	private void Start()
	{
		// Sort all effects by their trigger times
		effects.Sort((x, y) =>  {
			if (x.timeDelay < y.timeDelay)
			{
				return -1;
			}
			// Equal delays compare as 0; List.Sort is unstable, so their relative order is not
			// kept.
			if (x.timeDelay == y.timeDelay)
			{
				return 0;
			}
			
			return 1;
		});

		// Make sure we can trigger the first time
		delayTimer = triggerDelayTime;
	}

	/// <summary>
	/// Only the first contact point is used, even when a collision reports several.
	/// </summary>
	private void OnCollisionEnter(Collision collision)
	{
		// Only use the first collision
		ContactPoint contact = collision.contacts[0];
		Vector3 position = contact.point;
		TriggerFX(position);
	}

	protected void TriggerFX(Vector3 position)
	{
		// Triggers arriving before triggerDelayTime has elapsed since the last one are ignored.
		if (delayTimer < triggerDelayTime)
		{
			// Not yet activated
			return;
		}

		// Reset the delay time
		delayTimer = 0.0f;

		QueueFX(position);
	}

	protected void QueueFX(Vector3 position)
	{
	}

	protected override void Update()
	{
		base.Update();

		for (int i = 0; i < triggeredFX.Count; ++i)
		{
			// Check if we're supposed to fire any of this FX
			PointFXInfo fxInfo = triggeredFX[i];
			fxInfo.timer += Time.deltaTime;
			triggeredFX[i] = fxInfo;
			FireReadyFX(fxInfo.toFire, fxInfo.timer);
		}
	}

	private void CreateClones()
	{
		// Some FX need to be used multiple times at once so this will create multiple clones of the FX for each at once trigger
		List<FXParameters> newClone = new List<FXParameters>(effects.Count);
		// Clones keep the source timeDelay, so a clone set inherits the sorted order from Start.
		for (int i = 0; i < effects.Count; ++i)
		{
			FXParameters newFX = new FXParameters();
			newFX.timeDelay = effects[i].timeDelay;
			newFX.fx = Instantiate(effects[i].fx) as TriggeredFX;
			newClone.Add(newFX);
		}

		clones.Add(newClone);
	}
}
