using UnityEngine;

/// <summary>
/// An effect that plays on a scene's objects while the scene is pushed or popped. The transition
/// manager prepares, begins and pumps every matching transition each frame until all are done;
/// Pump passes the progress t (0 to 1) to UpdateTransition. A reversible transition runs backwards
/// when its scene comes in.
/// </summary>
public class SceneTransition : MonoBehaviour
{
	/// <summary>
	/// Scenes store the value as a number, so the order must stay.
	/// </summary>
	public enum PlaysWhen {
		Always,
		WhenBeingPushedTo,
		WhenBeingPushedFrom,
		WhenBeingPoppedTo,
		WhenBeingPoppedFrom,
	}

	public PlaysWhen playsWhen;
	public float duration = 0.5f;
	public float delayIn;
	public float delayOut;
	public bool reversible;

	internal bool done;
	private bool running;
	private bool playingIn;
	private float elapsed;

	internal bool Plays(bool incoming, SceneTransitionManager.Type type)
	{
		switch (playsWhen) {
			case PlaysWhen.WhenBeingPushedTo: return incoming && type == SceneTransitionManager.Type.Push;
			case PlaysWhen.WhenBeingPushedFrom: return !incoming && type == SceneTransitionManager.Type.Push;
			case PlaysWhen.WhenBeingPoppedTo: return incoming && type == SceneTransitionManager.Type.Pop;
			case PlaysWhen.WhenBeingPoppedFrom: return !incoming && type == SceneTransitionManager.Type.Pop;
		}
		return true;
	}

	internal void Setup(bool incoming)
	{
		playingIn = incoming;
		elapsed = 0f;
		running = false;
		done = false;
	}

	public virtual void PrepareTransition()
	{
	}

	public virtual void BeginTransition()
	{
		running = true;
	}

	public virtual void UpdateTransition(float t)
	{
	}

	public virtual void Pump()
	{
		if (!running || done) {
			return;
		}
		elapsed += Time.deltaTime;
		float delay = playingIn ? delayIn : delayOut;
		if (elapsed < delay) {
			return;
		}
		float t = duration > 0f ? Mathf.Clamp01((elapsed - delay) / duration) : 1f;
		UpdateTransition(reversible && playingIn ? 1f - t : t);
		done = t >= 1f;
	}

	/// <summary>
	/// Skips ahead so that only the given number of frames are left.
	/// </summary>
	protected void FastForwardToEnd(int frames)
	{
		float delay = playingIn ? delayIn : delayOut;
		elapsed = Mathf.Max(elapsed, delay + duration - frames * Time.deltaTime);
	}
}
