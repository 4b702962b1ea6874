using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Scene = SceneRegistry.Scene;

namespace Game.Tests {
	/// <summary>
	/// The scene and popup framework on the engine stand-in: navigation history, scene loads with their
	/// hooks and models, the popup stack and the standard popups' buttons.
	/// </summary>
	[Collection("Engine")]
	public class SceneFrameworkTests {
		public SceneFrameworkTests() {
			FrameLoop.Reset();
			PopupManager.HideAllPopups();
		}

		/// <summary>
		/// Thirty frames by default are enough for the transitions these tests start to finish
		/// before their assertions run.
		/// </summary>
		static void Frames(int n = 30) {
			for (int i = 0; i < n; i++) FrameLoop.Step();
		}

		/// <summary>
		/// Index 0 is the newest entry: pushing MissionSelect and then CharacterPrep gives {
		/// CharacterPrep, MissionSelect }.
		/// </summary>
		static Scene[] Stack() { return SceneTransitionManager.GetNavigationStack().ToArray(); }

		/// <summary>A scene controller that records the hooks it gets; OnBeginTransitionOut is declared without override, as some screens do.</summary>
		public class ProbeSceneController : SceneController<CharacterPrepSceneModel> {
			/// <summary>
			/// Hook names, in the order the manager called them.
			/// </summary>
			public readonly List<string> hooks = new List<string>();
			public CharacterPrepSceneModel Model { get { return model; } }
			public override void OnBeginTransitionIn() { hooks.Add("BeginIn"); base.OnBeginTransitionIn(); }
			public override void OnEndTransitionIn() { hooks.Add("EndIn"); base.OnEndTransitionIn(); }
			/// <summary>
			/// This hides the base method rather than overriding it, yet the push test expects it
			/// recorded as "BeginOut GearDetail", so by the time it runs the current scene is
			/// already the incoming one.
			/// </summary>
			public new void OnBeginTransitionOut() { hooks.Add("BeginOut " + SceneTransitionManager.GetCurrentScene()); }
			public override void OnEndTransitionOut() { hooks.Add("EndOut"); base.OnEndTransitionOut(); }
		}

		/// <summary>Records the levels loaded; a CharacterPrep load brings a ProbeSceneController, as the scene would.</summary>
		public class LevelProbe : MonoBehaviour {
			public readonly List<int> levels = new List<int>();
			public ProbeSceneController prep;
			/// <summary>
			/// Unity message sent to live behaviours after a level loads, with that level's build
			/// index.
			/// </summary>
			void OnLevelWasLoaded(int level) {
				levels.Add(level);
				// Only CharacterPrep gets a controller, so prep keeps the instance from the latest
				// CharacterPrep load.
				if (level == (int)Scene.CharacterPrep) prep = new GameObject("CharacterPrep").AddComponent<ProbeSceneController>();
			}
		}

		[Fact]
		public void HistoryFollowsPushesPopsAndKeepOnHistory() {
			SceneTransitionManager.PushToScene(Scene.MainMenu, null, false);
			SceneTransitionManagerHelper.PushToScene(Scene.MissionSelect, new MissionSelectSceneModel());
			SceneTransitionManagerHelper.PushToScene(Scene.CharacterPrep, new CharacterPrepSceneModel());
			// MainMenu was pushed left off the history, so it went once left.
			Assert.Equal(new[] { Scene.CharacterPrep, Scene.MissionSelect }, Stack());
			// GotoStore leaves no history entry: the stack after it and the GearDetail push has
			// only GearDetail added.
			SceneTransitionManagerHelper.GotoStore();
			SceneTransitionManagerHelper.PushToScene(Scene.GearDetail);
			Assert.Equal(new[] { Scene.GearDetail, Scene.CharacterPrep, Scene.MissionSelect }, Stack());

			// True means there was an entry to go back to; otherScene is the scene left and
			// destScene the one reached.
			Assert.True(SceneTransitionManagerHelper.PopScene());
			Assert.Equal(Scene.GearDetail, SceneTransitionManagerHelper.otherScene);
			Assert.Equal(Scene.CharacterPrep, SceneTransitionManagerHelper.destScene);
			Assert.Equal(Scene.CharacterPrep, SceneTransitionManager.GetCurrentScene());

			SceneTransitionManager.PushToScene(Scene.CharacterDetail);
			// Popping to a scene in the history drops everything above it, here CharacterDetail
			// and CharacterPrep.
			SceneTransitionManager.PopToScene(Scene.MissionSelect);
			Assert.Equal(new[] { Scene.MissionSelect }, Stack());
			// A target that is not in the history becomes the only entry, the new root.
			SceneTransitionManager.PopToScene(Scene.CharacterLevelupStats);
			Assert.Equal(new[] { Scene.CharacterLevelupStats }, Stack());

			// Nothing to pop: the helper aims at the main menu and the manager goes there as the new root.
			Assert.False(SceneTransitionManagerHelper.PopScene());
			Assert.Equal(Scene.MainMenu, SceneTransitionManagerHelper.destScene);
			Assert.Equal(new[] { Scene.MainMenu }, Stack());
			Assert.False(SceneTransitionManager.PopScene());

			SceneTransitionManager.PushToScene(Scene.Inbox);
			SceneTransitionManager.PushToScene(Scene.Settings);
			// Only the current scene, Settings, survives the clear.
			SceneTransitionManager.ClearHistory();
			Assert.Equal(new[] { Scene.Settings }, Stack());
			// After 200 frames every pending transition has ended, so nothing is awaited and input
			// is no longer blocked.
			Frames(200);
			Assert.Null(SceneTransitionManager.GetTransitionWaitObjects());
			Assert.False(UICamera.IsBlockingInput());

			// Boot pushes the splash, the splash the cinematic, the cinematic the main menu; back from the menus' screens is the main menu.
			new GameObject("InitializationManager").AddComponent<InitializationManager>();
			SceneTransitionManagerHelper.PushToScene(Scene.OpeningCinematic, null, false);
			SceneTransitionManager.PushToScene(Scene.MainMenu, new MainMenuSceneModel(), false);
			SceneTransitionManagerHelper.PushToScene(Scene.MissionSelect, new MissionSelectSceneModel());
			Assert.Equal(new[] { Scene.MissionSelect, Scene.Settings }, Stack());
			// Settings' logout pops to the cinematic, which pushes the main menu again.
			SceneTransitionManager.PopToScene(Scene.OpeningCinematic);
			SceneTransitionManager.PushToScene(Scene.MainMenu, new MainMenuSceneModel(), false);
			SceneTransitionManagerHelper.PushToScene(Scene.MissionSelect, new MissionSelectSceneModel());
			// Settings is gone after the pop to the cinematic, and neither the cinematic nor the
			// main menu stays below MissionSelect.
			Assert.Equal(new[] { Scene.MissionSelect }, Stack());
		}

		[Fact]
		public void PushLoadsTheSceneByIndexAndHandsItsModelOver() {
			// The probe must exist before the tap so that it hears the CharacterPrep load.
			LevelProbe probe = new GameObject("probe").AddComponent<LevelProbe>();
			SceneModel finished = null;
			Action<SceneModel> onFinished = m => finished = m;
			// Removed in finally because the event is static and would otherwise fire into later
			// tests.
			SceneTransitionManager.SceneTransitionInFinishedCallback += onFinished;
			try {
				MissionButtonController button = new GameObject("mission").AddComponent<MissionButtonController>();
				button.missionId = 7;
				// The tap pushes CharacterPrep with a model carrying the button's mission, so 7
				// reaches prep.Model.missionId.
				button.Tap();
				Frames();
				Assert.Contains((int)Scene.CharacterPrep, probe.levels);
				ProbeSceneController prep = probe.prep;
				Assert.Equal(7, prep.Model.missionId);
				Assert.Equal(new[] { "BeginIn", "EndIn" }, prep.hooks);
				// The callback gets the same model instance the controller holds, not a copy.
				Assert.Same(prep.Model, finished);
				Assert.Equal(Scene.CharacterPrep, finished._scene);

				// A scene with no controller still comes in; the one left gets its out hooks and goes.
				SceneTransitionManager.PushToScene(Scene.GearDetail);
				Frames();
				Assert.Contains((int)Scene.GearDetail, probe.levels);
				Assert.Equal(new[] { "BeginIn", "EndIn", "BeginOut GearDetail", "EndOut" }, prep.hooks);
				// Unity's == reports a destroyed object as null, so this holds once the old
				// scene's objects are gone.
				Assert.True(prep == null);
				Assert.Equal(Scene.GearDetail, finished._scene);
			} finally {
				SceneTransitionManager.SceneTransitionInFinishedCallback -= onFinished;
			}
		}

		[Fact]
		public void PopupsStackNewestOnTop() {
			LevelProbe probe = new GameObject("probe").AddComponent<LevelProbe>();
			StandardPopupDataModel first = StandardPopupDataModel.Ok("A", "a", StandardPopupDataModel.StandarPopupType.Normal);
			// A standard popup model and a plain scene model share one stack.
			PopupController.Model second = new PopupController.Model { scene = Scene.RateUs };
			PopupManager.Show(first);
			PopupController.PopupManager.Show(second);
			Assert.Equal(2, PopupManager.PopupCount);
			Assert.Same(second, PopupManager.CurrentPopupDM);
			FrameLoop.Step();
			// A single step loads each shown popup's scene, oldest first.
			Assert.Equal(new[] { (int)Scene.StandardPopupScene, (int)Scene.RateUs }, probe.levels.ToArray());

			// Hiding a popup that is not on top removes it and leaves the top as it was; hiding it
			// again changes nothing.
			PopupManager.Hide(first);
			Assert.Equal(1, PopupManager.PopupCount);
			Assert.Same(second, PopupManager.CurrentPopupDM);
			PopupManager.Hide(first);
			Assert.Equal(1, PopupManager.PopupCount);

			// Showing it again puts it back on top.
			PopupManager.Show(first);
			Assert.Same(first, PopupManager.CurrentPopupDM);
			PopupManager.HideAllPopups();
			Assert.Equal(0, PopupManager.PopupCount);
			Assert.Null(PopupManager.CurrentPopupDM);
		}

		[Fact]
		public void StandardPopupButtonsCloseThenRunTheirAction() {
			string pressed = null;
			StandardPopupDataModel cancelOk = StandardPopupDataModel.CancelOk("T", "M", () => pressed = "ok", () => pressed = "cancel", StandardPopupDataModel.StandarPopupType.Normal);
			StandardPopupDataModel error = StandardPopupDataModel.Ok("E", "e", StandardPopupDataModel.StandarPopupType.Error);
			StandardPopupDataModel one = StandardPopupDataModel.One("T", "M", "CONTINUE", () => pressed = "continue", StandardPopupDataModel.StandarPopupType.Normal);
			StandardPopupDataModel full = StandardPopupDataModel.Full("T", "M", "NO", null, "YES", () => pressed = "yes", StandardPopupDataModel.StandarPopupType.Normal);

			// The popup scene loads; its controller takes the model, fills its labels and hides an unused button.
			PopupManager.Show(cancelOk);
			// Created by hand in place of the popup scene's own controller; its label and button
			// are set before the step so they are in place when it takes the model.
			StandardPopupController popup = new GameObject("popup").AddComponent<StandardPopupController>();
			popup.title = new GameObject("title").AddComponent<UILabel>();
			popup.rightButton = new GameObject("right");
			FrameLoop.Step();
			Assert.Equal("T", popup.title.text);
			// The count is already 0 when the action runs, so the popup closes before its action.
			popup.OnRightButton();
			Assert.Equal("ok", pressed);
			Assert.Equal(0, PopupManager.PopupCount);
			FrameLoop.Step();
			Assert.True(popup == null);

			PopupManager.Show(error);
			popup = new GameObject("popup").AddComponent<StandardPopupController>();
			popup.rightButton = new GameObject("right");
			FrameLoop.Step();
			// The error popup has only OK, so its right button is switched off.
			Assert.False(popup.rightButton.activeSelf);
			popup.OnLeftButton();
			Assert.Equal(0, PopupManager.PopupCount);

			// Each case names which button to press and what it should record; Full's left action
			// is null, so only its right button is tested.
			foreach (var (model, left, expected) in new[] { (cancelOk, true, "cancel"), (one, true, "continue"), (full, false, "yes") }) {
				PopupManager.Show(model);
				popup = new GameObject("popup").AddComponent<StandardPopupController>();
				if (left) popup.OnLeftButton(); else popup.OnRightButton();
				Assert.Equal(expected, pressed);
				Assert.Equal(0, PopupManager.PopupCount);
			}
		}
	}
}
