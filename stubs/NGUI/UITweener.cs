// Small stand-in of NGUI: UITweener, the base of the tween components; runs its factor from 0 to 1 (or back) over
// `duration` seconds in the frame loop while enabled, then fires onFinished and the eventReceiver message.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;  // how far the tween has run, 0 to 1
	float mDirection = 1f;

	/// <summary>Shows the value of the current factor once the component starts.</summary>
	protected virtual void Start() {
		OnUpdate(mFactor, false);
	}

	void Update() {
		// NGUI tweens ignore the time scale, so they still run while the game is paused.
		float step = duration > 0f ? RealTime.deltaTime / duration : 1f;
		mFactor = Mathf.Clamp(mFactor + mDirection * step, 0f, 1f);
		bool finished = mDirection > 0f ? mFactor >= 1f : mFactor <= 0f;
		OnUpdate(mFactor, finished);
		if (!finished) return;
		enabled = false;
		EventDelegate.Execute(onFinished);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) {
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>Plays from the current factor towards the end (forward) or the start.</summary>
	public void Play(bool forward = true) {
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	/// <summary>Goes back to the start of the current direction and shows that value.</summary>
	public void ResetToBeginning() {
		mFactor = mDirection > 0f ? 0f : 1f;
		OnUpdate(mFactor, false);
	}

	public virtual void SetStartToCurrentValue() {}

	public virtual void SetEndToCurrentValue() {}

	protected abstract void OnUpdate(float factor, bool isFinished);
}
