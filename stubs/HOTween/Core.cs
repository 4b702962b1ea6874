// Small stand-in of HOTween: the core tween base (play, kill) and the callback delegate.
namespace Holoville.HOTween.Core {
	public static class TweenDelegate {
		public delegate void TweenCallback();
	}

	/// <summary>A tween or sequence: paused, killed or complete, and moved either by the ticker or by its sequence.</summary>
	public abstract class ABSTweenComponent : IHOTweenComponent {
		internal bool isPaused;
		internal bool isKilled;
		internal bool isComplete;
		internal TweenDelegate.TweenCallback onComplete;

		internal abstract float Duration { get; }

		public void Play() { isPaused = false; }

		/// <summary>Stops the tween for good where it is; no completion callback is made.</summary>
		public virtual void Kill() {
			isKilled = true;
			HOTween.Remove(this);
		}

		/// <summary>Advances a tween run by the ticker.</summary>
		internal abstract void Update(float deltaTime);

		/// <summary>Moves the tween to the given time since its start (used by sequences).</summary>
		internal abstract void GoTo(float time);

		/// <summary>Back to the start of a new loop.</summary>
		internal abstract void Rewind();

		internal void Complete() {
			isComplete = true;
			if (onComplete != null) onComplete();
		}
	}
}
