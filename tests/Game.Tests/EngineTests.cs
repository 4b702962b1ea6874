/*
 * Drives game components frame by frame and checks what their timers do. Each test starts from a
 * reset frame loop, and Seconds turns a span of time into frame steps.
 */
using UnityEngine;
using Xunit;
using Scene = SceneRegistry.Scene;

namespace Game.Tests {
	/// <summary>
	/// First-commit behaviours that rest on the engine's coroutines and timers.
	/// </summary>
	[Collection("Engine")]
	public class EngineTests {
		public EngineTests() {
			FrameLoop.Reset();
		}

		static void Seconds(float seconds) {
			// Steps once per sixtieth of a second until the span is covered, about 60 steps a
			// second; float accumulation can add one step.
			for (float t = 0; t < seconds; t += 1f / 60f) FrameLoop.Step();
		}

		[Fact]
		public void TumbleWaitsItsTimeThenCallsBack() {
			TumbleBehavior tumble = new GameObject("enemy").AddComponent<TumbleBehavior>();
			bool recovered = false;
			tumble.StartTumble(() => recovered = true);
			// Half the tumble time has passed, so it still tumbles and the callback has not run.
			Seconds(0.5f);
			Assert.True(tumble.IsTumbling());
			Assert.False(recovered);
			Seconds(0.5f);
			Assert.False(tumble.IsTumbling());
			Assert.True(recovered);
		}

		public class LevelProbe : MonoBehaviour {
			public int level = -1;
			void OnLevelWasLoaded(int loaded) { level = loaded; }
		}

		[Fact]
		public void SplashWaitsItsTimeThenPushesTheOpeningCinematic() {
			LevelProbe probe = new GameObject("probe").AddComponent<LevelProbe>();
			OpeningSplashSceneController splash = new GameObject("splash").AddComponent<OpeningSplashSceneController>();
			// After 1 s of the 2 s wait, no level has loaded yet; 2.5 s in all passes it.
			splash.timeToNextScene = 2f;
			Seconds(1f);
			Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);
			Assert.Equal(-1, probe.level);
			Seconds(1.5f);
			Assert.Equal((int)Scene.OpeningCinematic, probe.level);
			Assert.Equal(Scene.OpeningCinematic, SceneTransitionManager.GetCurrentScene());
		}
	}
}
