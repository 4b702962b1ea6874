// Plain stand-in of the Unity engine: Application (paths, platform, level loading without scene files).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, LinuxPlayer = 13 }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		static string dataPath;
		static readonly List<(int level, AsyncOperation op)> pendingLoads = new List<(int, AsyncOperation)>();

		/// <summary>
		/// The run's folder for saved data: $UNITY_PERSISTENT_DATA_PATH if set, else "persistent" beside the
		/// program; created on first use and chosen again after FrameLoop.Reset.
		/// </summary>
		public static string persistentDataPath {
			get {
				if (dataPath == null) {
					string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
					if (string.IsNullOrEmpty(path)) {
						path = Path.Combine(AppContext.BaseDirectory, "persistent");
					}
					Directory.CreateDirectory(path);
					dataPath = path;
				}
				return dataPath;
			}
		}

		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static int targetFrameRate { get; set; } = -1;

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
		public static void CaptureScreenshot(string filename) { }

		/// <summary>Asks the host to stop: FrameLoop.QuitRequested turns true.</summary>
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			FrameLoop.QuitRequested = true;
		}

		public static void LoadLevelAdditive(int index) { pendingLoads.Add((index, null)); }

		public static AsyncOperation LoadLevelAdditiveAsync(int index)
		{
			var op = new AsyncOperation();
			pendingLoads.Add((index, op));
			return op;
		}

		/// <summary>
		/// At the end of the frame, OnLevelWasLoaded(level) goes to every active script. There are no scene files.
		/// </summary>
		internal static void LoadPending()
		{
			var loads = pendingLoads.ToArray();
			pendingLoads.Clear();
			foreach (var load in loads) {
				foreach (MonoBehaviour mb in MonoBehaviour.all.ToArray()) {
					if (!mb.destroyed && mb.gameObject.activeInHierarchy) {
						Messages.Send(mb, "OnLevelWasLoaded", new object[] { load.level });
					}
				}
				if (load.op != null) {
					load.op.isDone = true;
				}
			}
		}

		internal static void Reset()
		{
			pendingLoads.Clear();
			dataPath = null;
		}
	}
}
