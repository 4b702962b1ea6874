using System;
using System.Diagnostics;
using System.Threading;
using GameServerStandIn;
using UnityEngine;

namespace Game.Tests {
	/// <summary>
	/// The game started the way the host starts it, against the game server stand-in on loopback.
	/// Frames run until the startup has finished.
	/// </summary>
	public sealed class Loopback : IDisposable {
		public readonly StandInGameServer Server;

		public Loopback() {
			FrameLoop.Reset();
			PopupManager.HideAllPopups();
			Server = new StandInGameServer();
			AppConfig.gameServer = Server.Url;
			new GameObject("InitializationManager").AddComponent<InitializationManager>();
			bool finished = false;
			Singleton<StartupManager>.Instance.Callback(() => finished = true);
			RunUntil(() => finished, "startup");
		}

		public ThriftProtocol.UserProfile Profile { get { return Singleton<UserProfileManager>.Instance.UserProfile; } }

		public int Balance(string currency) { return Profile.GetCurrencyCount(currency); }

		/// <summary>
		/// Steps frames, with the network running in real time, until done() holds. Throws once the
		/// time limit has passed.
		/// </summary>
		public static void RunUntil(Func<bool> done, string what, double seconds = 20) {
			Stopwatch clock = Stopwatch.StartNew();
			while (!done()) {
				if (clock.Elapsed.TotalSeconds > seconds) throw new TimeoutException("waiting for " + what);
				FrameLoop.Step();
				Thread.Sleep(1);
			}
		}

		/// <summary>Steps frames of dt seconds each, with no network wait, for the given game time.</summary>
		public static void Run(float seconds, float dt = 0.05f) {
			for (int i = 0, n = Mathf.RoundToInt(seconds / dt); i < n; i++) FrameLoop.Step(dt);
		}

		/// <summary>Starts a call that takes a callback and runs frames until it is called back.</summary>
		public static void Done(string what, Action<Action> call) {
			bool done = false;
			call(() => done = true);
			RunUntil(() => done, what);
		}

		public void Dispose() {
			Server.Dispose();
			PopupManager.HideAllPopups();
		}
	}
}
