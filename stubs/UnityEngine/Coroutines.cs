// Plain stand-in of the Unity engine: coroutines, yield instructions and Invoke timers, run by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>A running coroutine; yielding it waits until it ends.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object wait;
		internal float resumeAt;
		internal int yieldFrame, yieldPass;
		internal bool done;
		internal Coroutine waiter;
	}

	/// <summary>A level load in progress; done at the end of the frame it was asked in.</summary>
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	static class Scheduler
	{
		sealed class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float time, rate;
		}

		static readonly List<Coroutine> running = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static int pass;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) {
				Debug.LogError("Coroutine couldn't be started: the routine is null.");
				return null;
			}
			if (owner.destroyed || (object)owner.gameObject == null || !owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			running.Add(c);
			Advance(c);
			return c;
		}

		/// <summary>
		/// Resumes the coroutines whose wait is over: after Update (null/0, WaitForSeconds, WWW, a Coroutine,
		/// an AsyncOperation; always at least one frame later) or at the end of the frame (WaitForEndOfFrame).
		/// </summary>
		internal static void Resume(bool endOfFrame)
		{
			pass++;
			foreach (Coroutine c in running.ToArray()) {
				if (c.done) {
					continue;
				}
				if (!Alive(c)) {
					Finish(c, false);
				} else if (Ready(c, endOfFrame)) {
					Advance(c);
				}
			}
		}

		static bool Alive(Coroutine c) { return !c.owner.destroyed && c.owner.gameObject.activeInHierarchy; }

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object w = c.wait;
			if (w is WaitForEndOfFrame) {
				return endOfFrame && c.yieldPass < pass;
			}
			if (endOfFrame || c.yieldFrame >= Time.frameCount) {
				return false;
			}
			if (w is WaitForSeconds) {
				return Time.time >= c.resumeAt;
			}
			if (w is Coroutine) {
				return ((Coroutine)w).done;
			}
			if (w is WWW) {
				return ((WWW)w).isDone;
			}
			if (w is AsyncOperation) {
				return ((AsyncOperation)w).isDone;
			}
			return true;
		}

		static void Advance(Coroutine c)
		{
			object y;
			try {
				if (!c.routine.MoveNext()) {
					Finish(c, true);
					return;
				}
				y = c.routine.Current;
			} catch (Exception e) {
				Debug.LogException(e);
				Finish(c, true);
				return;
			}
			if (c.done) {
				return;
			}
			c.yieldFrame = Time.frameCount;
			c.yieldPass = pass;
			if (y is IEnumerator) {
				y = Start(c.owner, (IEnumerator)y, null);
			}
			if (y is WaitForSeconds) {
				c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
			}
			c.wait = y;
			if (y is Coroutine && !((Coroutine)y).done) {
				((Coroutine)y).waiter = c;
			}
		}

		/// <summary>Ends the coroutine; one that ran to its end resumes the coroutine waiting on it at once.</summary>
		static void Finish(Coroutine c, bool completed)
		{
			c.done = true;
			running.Remove(c);
			Coroutine w = c.waiter;
			if (completed && w != null && !w.done && w.wait == c && Alive(w)) {
				Advance(w);
			}
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in running.ToArray()) {
				if (c.owner == (object)owner && match(c)) {
					Finish(c, false);
				}
			}
		}

		internal static void StopAll(MonoBehaviour owner) { Stop(owner, c => true); }

		internal static void StopAll(GameObject go)
		{
			foreach (Coroutine c in running.ToArray()) {
				if (c.owner.gameObject == (object)go) {
					Finish(c, false);
				}
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
		{
			invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + delay, rate = rate });
		}

		internal static void CancelInvokes(MonoBehaviour owner) { invokes.RemoveAll(i => i.owner == (object)owner); }

		internal static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray()) {
				if (i.owner.destroyed) {
					invokes.Remove(i);
				} else if (Time.time >= i.time) {
					if (i.rate > 0f) {
						i.time += i.rate;
					} else {
						invokes.Remove(i);
					}
					if (!Messages.Send(i.owner, i.method)) {
						Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
					}
				}
			}
		}

		internal static void Clear()
		{
			running.Clear();
			invokes.Clear();
		}
	}
}
