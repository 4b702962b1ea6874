/*
 * Sets Time.timeScale to the lowest scale among a list of named entries that each expire after a
 * time, and pausing is one such entry. AddTimeScale and RemoveTimeScale change the list and mark
 * it changed. LateUpdate counts each entry down by unscaled time, drops the expired ones, and when
 * the list has changed starts a coroutine that recomputes the minimum at the end of the frame.
 * ForceFixedUpdate sets the scale to 1 at once and puts off the recomputation until the next
 * FixedUpdate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class TimeScaleItem
{
	public string itemId;
	public float scale;
	public float duration;
}

public class TimeScaler : Singleton<TimeScaler> {
	/// <summary>
	/// A nonzero value keeps the division in UnscaledDeltaTime defined while paused.
	/// </summary>
	public float pauseScale = 0.0001f;

	private List<TimeScaleItem> timeScaleItems;
	private bool timeScaleUpdated;
	private bool forceFixedUpdate;
	private float curTimeScale = 1.0f;

	private string PAUSE_ID = "pause";

	public float meleeScale = 0.15f;
	public float meleeDuration = 0.75f;

	public void Awake() {
		timeScaleItems = new List<TimeScaleItem>();
	}

	public void Pause() {
		// The very long duration keeps the pause entry alive until Unpause removes it.
		AddTimeScale(PAUSE_ID, pauseScale, 99999f);
	}

	public void Unpause() {
		RemoveTimeScale(PAUSE_ID);
	}

	public bool Paused() {
		TimeScaleItem pauseItem = timeScaleItems.Find(delegate(TimeScaleItem x)
			{ return x.itemId == PAUSE_ID;	});
		return pauseItem != null;
	}

	public float UnscaledDeltaTime() {
		// Dividing the scaled delta by the last applied scale recovers real time, so 0.015 at
		// scale 0.15 gives 0.1 seconds.
		return Time.deltaTime / curTimeScale;
	}

	public void TogglePause() {
		if(Paused()) {
			Unpause();
		} else {
			Pause();
		}
	}
	
	private void LateUpdate() {
		for(int i=0;i<timeScaleItems.Count;i++) {
			timeScaleItems[i].duration -= UnscaledDeltaTime();
			if(timeScaleItems[i].duration <= 0f) {
				timeScaleItems.RemoveAt(i);
				// Stepping i back after RemoveAt stops the loop from skipping the entry that
				// shifted into this slot.
				i--;
				timeScaleUpdated=true;
			}
		}

		// While a forced fixed update is pending, recomputation waits, so the scale of 1 that
		// ForceFixedUpdate set is not overwritten first.
		if(timeScaleUpdated && !forceFixedUpdate) {
			timeScaleUpdated = false;
			StartCoroutine(HandlePauseState());
		}
	}

	private void FixedUpdate() {
		if(forceFixedUpdate) {
			forceFixedUpdate = false;
			StartCoroutine(HandlePauseState());
		}
	}

	private IEnumerator HandlePauseState() {
		yield return new WaitForEndOfFrame();
		
		curTimeScale = 1f;
		// Starting from 1, the smallest scale wins: entries of 0.15 and 0.0001 give 0.0001, and an
		// empty list restores 1.
		for(int i=0;i<timeScaleItems.Count;i++) {
			curTimeScale = Mathf.Min(curTimeScale, timeScaleItems[i].scale);
		}
		Time.timeScale = curTimeScale;
	}


	public void AddTimeScale(string itemId, float scale, float duration) {
		TimeScaleItem foundItem = timeScaleItems.Find(delegate(TimeScaleItem x)
			{ return x.itemId == itemId; });
		if(foundItem == null) {
			foundItem = new TimeScaleItem();
			foundItem.itemId = itemId;
			timeScaleItems.Add(foundItem);
		}
		// Adding an id that already exists overwrites its scale and restarts its duration instead
		// of adding a duplicate.
		foundItem.scale = scale;
		foundItem.duration = duration;
		timeScaleUpdated = true;
	}

	public void RemoveTimeScale(string itemId) {
		TimeScaleItem foundItem = timeScaleItems.Find(delegate(TimeScaleItem x)
			{ return x.itemId == itemId; });
		if(foundItem != null) {
			timeScaleItems.Remove(foundItem);
			timeScaleUpdated=true;
		}
	}

	public void ForceFixedUpdate() {
		forceFixedUpdate = true;
		Time.timeScale = 1f;
	}
}
