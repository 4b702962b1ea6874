// Small stand-in of HOTween: Sequence, running appended tweens, intervals and callbacks one after another, looping if asked.
using System;
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween {
	public class Sequence : ABSTweenComponent {
		class Item {
			public float start;
			public ABSTweenComponent tween;
			public TweenDelegate.TweenCallback callback;
			public bool fired;
		}

		readonly List<Item> items = new List<Item>();
		readonly int loops = 1;
		float duration, position;
		int loopsDone;

		/// <summary>A new sequence waits for Play.</summary>
		public Sequence(SequenceParms p_parms) {
			isPaused = true;
			if (p_parms != null) {
				loops = p_parms.loops;
				onComplete = p_parms.onComplete;
			}
			HOTween.Add(this);
		}

		/// <summary>Adds the tween at the end; the sequence runs it from now on. Returns the new length.</summary>
		public float Append(IHOTweenComponent p_twMember) {
			ABSTweenComponent tw = p_twMember as ABSTweenComponent;
			if (tw == null) throw new ArgumentException("not a tween", "p_twMember");
			HOTween.Remove(tw);
			items.Add(new Item { start = duration, tween = tw });
			duration += tw.Duration;
			return duration;
		}

		public float AppendCallback(TweenDelegate.TweenCallback p_callback) {
			items.Add(new Item { start = duration, callback = p_callback });
			return duration;
		}

		public float AppendInterval(float p_duration) {
			duration += p_duration;
			return duration;
		}

		public override void Kill() {
			base.Kill();
			foreach (Item i in items) if (i.tween != null) i.tween.isKilled = true;
		}

		internal override float Duration { get { return duration; } }

		internal override void Update(float deltaTime) {
			if (isPaused || isKilled || isComplete) return;
			GoTo(position + deltaTime);
		}

		/// <summary>Moves to the time since the start of the current loop, finishing loops that it passes.</summary>
		internal override void GoTo(float time) {
			while (!isKilled && !isComplete) {
				if (time < duration) {
					Run(time);
					position = time;
					return;
				}
				Run(duration);
				loopsDone++;
				if (loops >= 0 && loopsDone >= Math.Max(loops, 1) || duration <= 0f) {
					Complete();
					return;
				}
				time -= duration;
				Rewind();
			}
		}

		void Run(float time) {
			foreach (Item i in items) {
				if (isKilled || time < i.start) return;
				if (i.tween != null) i.tween.GoTo(time - i.start);
				else if (!i.fired) {
					i.fired = true;
					if (i.callback != null) i.callback();
				}
			}
		}

		internal override void Rewind() {
			position = 0f;
			foreach (Item i in items) {
				i.fired = false;
				if (i.tween != null) i.tween.Rewind();
			}
		}
	}
}
