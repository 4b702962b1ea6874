using System;
using System.Threading;
using GameServerStandIn;
using UnityEngine;

/// <summary>
/// Does what the engine does at launch, and no more: points AppConfig.gameServer at the server, builds
/// scene 0's root object (the InitializationManager the boot scene holds) and runs the frame loop until
/// the startup has finished and the scene pushes after it have settled, the game quits, or a time limit passes.
/// The server is the first argument or GAME_SERVER; without either, the stand-in is started on loopback.
/// </summary>
public static class Program
{
	const int TimeLimitSeconds = 60;
	const int SettleSeconds = 3;

	public static int Main(string[] args)
	{
		string server = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER");
		StandInGameServer standIn = null;
		if (string.IsNullOrEmpty(server)) {
			standIn = new StandInGameServer();
			server = standIn.Url;
		}
		AppConfig.gameServer = server.TrimEnd('/');

		GameObject watcher = new GameObject("Host scene log");
		UnityEngine.Object.DontDestroyOnLoad(watcher);
		watcher.AddComponent<SceneLog>();
		new GameObject("InitializationManager").AddComponent<InitializationManager>();
		bool finished = false;
		Singleton<StartupManager>.Instance.Callback(() => {
			finished = true;
			Debug.Log("Host: startup finished; StartupManager runs its callbacks");
		});

		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		double finishedAt = -1;
		while (clock.Elapsed.TotalSeconds < TimeLimitSeconds && !FrameLoop.QuitRequested) {
			FrameLoop.Step(1f / 60f);
			if (finished && finishedAt < 0) {
				finishedAt = clock.Elapsed.TotalSeconds;
			}
			if (finishedAt >= 0 && clock.Elapsed.TotalSeconds - finishedAt > SettleSeconds) {
				break;
			}
			Thread.Sleep(1000 / 60);
		}
		if (standIn != null) {
			standIn.Dispose();
		}
		Console.WriteLine(FrameLoop.QuitRequested ? "Host: the game called Application.Quit" : finished ? "Host: startup finished in " + finishedAt.ToString("F1") + " s" : "Host: startup did not finish within " + TimeLimitSeconds + " s");
		return finished || FrameLoop.QuitRequested ? 0 : 1;
	}
}

/// <summary>
/// Logs each level the engine loads (scene pushes and pops, popups loaded additively).
/// </summary>
public class SceneLog : MonoBehaviour
{
	void OnLevelWasLoaded(int level)
	{
		Debug.Log("Host: level " + level + " (" + (SceneRegistry.Scene)level + ") loaded; current scene " + SceneTransitionManager.GetCurrentScene());
	}
}
