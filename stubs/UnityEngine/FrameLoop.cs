// Plain stand-in of the Unity engine: the frame loop (the host and the tests call it) and Time.
using System.Collections;

namespace UnityEngine
{
	public static class Time
	{
		static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

		public static float deltaTime { get; internal set; }
		/// <summary>The frame's length before Time.timeScale (what NGUI's RealTime reads).</summary>
		internal static float unscaledDeltaTime;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
		/// <summary>Real seconds since start (or since FrameLoop.Reset).</summary>
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }

		internal static void Reset()
		{
			deltaTime = time = 0f;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
			frameCount = 0;
			clock.Restart();
		}
	}

	/// <summary>
	/// Runs the engine's frames: what Unity's player loop does, one call per frame.
	/// </summary>
	public static class FrameLoop
	{
		static float fixedTime;

		/// <summary>Application.Quit was called; the host's loop should end.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>
		/// One frame of deltaTime seconds (scaled by Time.timeScale): Start for new scripts, FixedUpdate
		/// (as many fixed steps as fit), Update, Invokes, coroutines, LateUpdate, end-of-frame coroutines,
		/// deferred Destroys, level loads.
		/// </summary>
		public static void Step(float deltaTime = 1f / 60f)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			MonoBehaviour[] scripts = MonoBehaviour.all.ToArray();
			foreach (MonoBehaviour mb in scripts) {
				if (mb.live && !mb.started) {
					mb.started = true;
					IEnumerator routine = Messages.Call(mb, "Start") as IEnumerator;
					if (routine != null) {
						mb.StartCoroutine(routine);
					}
				}
			}
			float frameDelta = Time.deltaTime;
			for (int steps = 0; Time.fixedDeltaTime > 0f && fixedTime + Time.fixedDeltaTime <= Time.time; steps++) {
				if (steps == 10) {
					fixedTime = Time.time;
					break;
				}
				fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Run(scripts, "FixedUpdate");
			}
			Time.deltaTime = frameDelta;
			Run(scripts, "Update");
			Scheduler.RunInvokes();
			Scheduler.Resume(false);
			Run(scripts, "LateUpdate");
			Scheduler.Resume(true);
			Object.DestroyPending();
			Application.LoadPending();
		}

		static void Run(MonoBehaviour[] scripts, string message)
		{
			foreach (MonoBehaviour mb in scripts) {
				if (mb.live && mb.started) {
					Messages.Send(mb, message);
				}
			}
		}

		/// <summary>The app going to (true) or coming back from (false) the background: OnApplicationPause to every active script.</summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in MonoBehaviour.all.ToArray()) {
				if (mb.live) {
					Messages.Send(mb, "OnApplicationPause", new object[] { paused });
				}
			}
		}

		/// <summary>
		/// For tests: destroys every object (with OnDisable/OnDestroy), drops coroutines and Invokes, forgets the
		/// PlayerPrefs held in memory (they are read again from the file), resets Time and the loaded level.
		/// </summary>
		public static void Reset()
		{
			for (int round = 0; round < 3 && GameObject.all.Count > 0; round++) {
				foreach (GameObject go in GameObject.all.ToArray()) {
					if ((object)go.transform.parentField == null) {
						Object.DestroyNow(go);
					}
				}
			}
			foreach (GameObject go in GameObject.all) {
				go.destroyed = true;
			}
			GameObject.all.Clear();
			MonoBehaviour.all.Clear();
			Object.ClearPending();
			Scheduler.Clear();
			Application.Reset();
			PlayerPrefs.Unload();
			Time.Reset();
			fixedTime = 0f;
			QuitRequested = false;
		}
	}
}
