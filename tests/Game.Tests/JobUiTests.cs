/*
 * Drives front-end and service jobs as xUnit facts: each builds the objects a screen would hold,
 * links them while inactive and activates them last, so their startup code sees the links, then
 * steps the frame loop and checks what singletons, popups, saved preferences and engine state
 * show. The facts share static state: singletons, PlayerPrefs, the popup stack, scene transitions
 * and the time scale. So each fact starts from a reset frame loop and no popups, and any saved key
 * it depends on is deleted first. Run, RunUntil and Done come from the statically imported
 * Loopback; facts that need a server run inside a Loopback instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ThriftProtocol.Mission;
using UnityEngine;
using Xunit;
using Scene = SceneRegistry.Scene;
using static Game.Tests.Loopback;

namespace Game.Tests {
	/// <summary>
	/// Jobs of the front end and background services run through the game's own code on the engine
	/// stand-in: volumes, quality levels, help flags, persistent scene objects, web links, rate-us,
	/// cross-promotion, the revive offer and the camera.
	/// </summary>
	[Collection("Engine")]
	public class JobUiTests {
		/// <summary>
		/// xUnit builds a new instance for every fact, so this runs before each one. Clearing the
		/// frame loop and every popup keeps one fact's leftovers out of the next, and the Engine
		/// collection makes xUnit run these facts one at a time.
		/// </summary>
		public JobUiTests() {
			FrameLoop.Reset();
			PopupManager.HideAllPopups();
		}

		/// <summary>The Settings screen as its scene holds it; the startup it waits for is held before connecting.</summary>
		static SettingsSceneController Settings() {
			// The root stays inactive while the sliders and checkbox are assigned, because Unity
			// starts a component only when its object becomes active, and the controller reads the
			// saved volumes into the sliders when it starts.
			GameObject root = new GameObject("Settings");
			root.SetActive(false);
			SettingsSceneController settings = root.AddComponent<SettingsSceneController>();
			settings.MusicSlider = new GameObject("music").AddComponent<UISlider>();
			settings.SoundSlider = new GameObject("sound").AddComponent<UISlider>();
			settings.NotificationCheckbox = new GameObject("notify").AddComponent<UIToggle>();
			root.SetActive(true);
			Singleton<StartupManager>.Instance.lockStartupConnection = true;
			return settings;
		}

		// ---- D7 audio volume

		[Fact]
		public void VolumesAreSavedAndToldToListenersAndTemporaryMutesKeepTheSavedValues() {
			// With both saved volumes deleted, the defaults of 1 are the starting point, which the
			// first listener call checks.
			PlayerPrefs.DeleteKey(Constants.PlayerPrefKeys.MusicVolume);
			PlayerPrefs.DeleteKey(Constants.PlayerPrefKeys.SfxVolume);
			VolumeController volumes = Singleton<VolumeController>.Instance;
			UISceneAudioController sceneAudio = new GameObject("audio").AddComponent<UISceneAudioController>();
			var heard = new List<(float sfx, float music)>();
			// Registering calls the listener at once with the current values, effects first and
			// music second.
			volumes.RegisterVolumeController((sfx, music) => heard.Add((sfx, music)));
			Assert.Equal((1f, 1f), heard.Single());

			SettingsSceneController settings = Settings();
			// One step lets the settings screen finish starting before its sliders are moved.
			FrameLoop.Step();
			settings.MusicSlider.value = 0.25f;
			settings.OnMusicVolChange();
			settings.SoundSlider.value = 0.5f;
			settings.OnSoundVolChange();
			// Sound 0.5 and music 0.25 arrive as (0.5, 0.25); the scene's general audio source and
			// NGUI's sound volume both follow the effects value.
			Assert.Equal((0.5f, 0.25f), heard.Last());
			Assert.Equal(0.5f, sceneAudio.GeneralAudio.volume);
			Assert.Equal(0.5f, NGUITools.soundVolume);

			// A Mobage page over the settings silences everything while it shows.
			heard.Clear();
			Mobage.SocialService.openCustomerRelationPage("SUPPORT");
			// Opening the page and closing it both happen within this one call, so the listener
			// hears the mute and then the restored values.
			Assert.Equal(new[] { (0f, 0f), (0.5f, 0.25f) }, heard);
			// The revive offer silences the effects only; the saved value stays.
			volumes.MuteSFXTemporary();
			Assert.Equal((0f, 0.25f), heard.Last());
			Assert.Equal(0f, sceneAudio.GeneralAudio.volume);
			Assert.Equal(0.5f, volumes.GetVolume(VolumeController.VolumeType.Sfx));
			volumes.ResumeSFXTemporary();
			Assert.Equal(0.5f, sceneAudio.GeneralAudio.volume);

			// A listener gone with its scene is not told any more.
			AudioSource source = sceneAudio.GeneralAudio;
			// Unity destroys the object only at the end of the frame, hence the step before the
			// new volume is set; the source kept in a local still holds 0.5 afterwards.
			UnityEngine.Object.Destroy(sceneAudio.gameObject);
			FrameLoop.Step();
			volumes.SetVolume(VolumeController.VolumeType.Sfx, 0.1f);
			Assert.Equal(0.5f, source.volume);

			// The next launch starts from the saved values.
			FrameLoop.Reset();
			settings = Settings();
			FrameLoop.Step();
			// The sound slider shows 0.1, not 0.5, because SetVolume above also saved the new
			// effects value.
			Assert.Equal(0.25f, settings.MusicSlider.value);
			Assert.Equal(0.1f, settings.SoundSlider.value);
		}

		// ---- D5 quality settings

		[Fact]
		public void QualityDropsAfterASecondOfLowFrameRateRisesAfterTenAndIsRestoredAtTheNextLaunch() {
			// With the saved level gone, the manager starts at level 3.
			PlayerPrefs.DeleteKey("QualitySetting");
			QualitySettingsManager quality = Singleton<QualitySettingsManager>.Instance;
			FrameLoop.Step();
			Assert.Equal(3, quality.GetCurrentLevel());
			quality.setAutoAdjust(true);
			// Twelve frames of 0.1 s each, that is 10 frames a second for 1.2 s, pass the one
			// second of low rate and drop the level from 3 to 2.
			Run(1.2f, 0.1f);
			Assert.Equal(2, quality.GetCurrentLevel());

			// An effect that needs level 3 stays off while the level is lower.
			GameObject effect = new GameObject("effect");
			// The holder is built inactive so QualityLevelSetting checks the level only once its
			// minimum and target are set; level 2 is below the minimum of 3, so the effect stays
			// off.
			GameObject holder = new GameObject("quality");
			holder.SetActive(false);
			QualityLevelSetting setting = holder.AddComponent<QualityLevelSetting>();
			setting.minimumQualitySetting = 3;
			setting.objectToEnable = effect.transform;
			holder.SetActive(true);
			Assert.False(effect.activeSelf);

			// At 60 frames a second, 9 s is short of the ten seconds needed to rise, so the level
			// stays 2; another 1.5 s brings it to 3.
			Run(9f, 1f / 60f);
			Assert.Equal(2, quality.GetCurrentLevel());
			Run(1.5f, 1f / 60f);
			Assert.Equal(3, quality.GetCurrentLevel());
			// The setting checks the level when it is enabled, so the holder is toggled to pick up
			// the raised level.
			holder.SetActive(false);
			holder.SetActive(true);
			Assert.True(effect.activeSelf);

			// Switching the adjustment off keeps the level for the next launch.
			quality.setAutoAdjust(false);
			PlayerPrefs.Save();
			FrameLoop.Reset();
			// Setting the engine's level to 0 before the manager is recreated shows that the 3
			// read afterwards comes from the saved preference.
			QualitySettings.SetQualityLevel(0);
			Singleton<QualitySettingsManager>.Instantiate();
			FrameLoop.Step();
			Assert.Equal(3, QualitySettings.GetQualityLevel());
		}

		// ---- D10 help callouts and local flags

		[Fact]
		public void ItemHelpShowsOncePerItemSharesTheVisitedListAndReturnsAfterTheSettingsReset() {
			// Deleting the saved list leaves both items unvisited at the start.
			PlayerPrefs.DeleteKey(Constants.PlayerPrefKeys.ItemHelpCallout);
			var wrench = new ThriftDataModel.Item { Name = "Wrench" };
			var pipe = new ThriftDataModel.Item { Name = "Pipe" };
			ItemHelpCalloutSystem callouts = Singleton<ItemHelpCalloutSystem>.Instance;
			ItemVisitedTracker visited = Singleton<ItemVisitedTracker>.Instance;
			int shown = 0;
			// The callback counts shows; the second call for the same item finds it visited and
			// does nothing.
			callouts.DisplayHelpPopupIfFirstTime(wrench, () => shown++);
			callouts.DisplayHelpPopupIfFirstTime(wrench, () => shown++);
			Assert.Equal(1, shown);
			Assert.True(visited.IsVisited(wrench));
			// Marking the pipe visited through the tracker, with no callout, is enough to stop its
			// help, because both singletons use one visited list.
			visited.VisitItem(pipe);
			callouts.DisplayHelpPopupIfFirstTime(pipe, () => shown++);
			Assert.Equal(1, shown);

			// Resetting the tutorial from Settings shows the item tutorial popup and empties the
			// list, so the wrench's help shows a second time.
			Settings().OnResetTutorial();
			Assert.Equal("Item Tutorial", ((StandardPopupDataModel)PopupManager.CurrentPopupDM).title);
			Assert.False(visited.IsVisited(pipe));
			callouts.DisplayHelpPopupIfFirstTime(wrench, () => shown++);
			Assert.Equal(2, shown);
		}

		// ---- D9 persistent scene objects

		/// <summary>Builds each scene as it loads, through the builder the test gives it.</summary>
		public class SceneBuilder : MonoBehaviour {
			/// <summary>
			/// Set by the fact before any scene loads; called with the index of the level just
			/// loaded.
			/// </summary>
			public Action<int> build;
			/// <summary>
			/// Unity sends OnLevelWasLoaded after each level load, so every scene the transitions
			/// open is built here.
			/// </summary>
			void OnLevelWasLoaded(int level) { build(level); }
		}

		[Fact]
		public void PersistentObjectsMoveIntoEachNewSceneAndOutliveTheOldOne() {
			// Keeping the prefab under an inactive parent stops its components from starting; its
			// tag is what the final count looks for.
			GameObject assets = new GameObject("assets");
			assets.SetActive(false);
			GameObject prefab = new GameObject("Turntable") { tag = "PersistentSceneObject" };
			prefab.transform.parent = assets.transform;
			prefab.transform.localPosition = new Vector3(0f, -50f, 0f);
			prefab.AddComponent<CharacterTurntableController>();
			new GameObject("stand").transform.parent = prefab.transform;

			var scenes = new Dictionary<int, PersistentSceneObjects>();
			// Each scene root is built inactive, so PersistentSceneObjects reads its list and
			// anchor when activated; the anchor is on layer 5.
			new GameObject("levels").AddComponent<SceneBuilder>().build = level => {
				GameObject root = new GameObject("scene " + level);
				root.SetActive(false);
				root.AddComponent<SceneControllerBase>();
				GameObject anchor = new GameObject("anchor") { layer = 5 };
				anchor.transform.parent = root.transform;
				PersistentSceneObjects objects = root.AddComponent<PersistentSceneObjects>();
				objects.persistentObjects = new List<PersistentSceneObject> { new PersistentSceneObject { prefab = prefab, parentObject = anchor } };
				root.SetActive(true);
				scenes[level] = objects;
			};

			// Run(1f) lets the transition finish and the new scene get built before its objects
			// are read.
			SceneTransitionManager.PushToScene(Scene.MainMenu);
			Run(1f);
			PersistentSceneObjects menu = scenes[(int)Scene.MainMenu];
			CharacterTurntableController turntable = menu.GetPersistentObjectComponent<CharacterTurntableController>();
			// The instance hangs under the menu's anchor, keeps the prefab's local position (0,
			// -50, 0), and its child takes the anchor's layer 5.
			Assert.Same(menu.transform.Find("anchor"), turntable.transform.parent);
			Assert.Equal(new Vector3(0f, -50f, 0f), turntable.transform.localPosition);
			Assert.Equal(5, turntable.transform.GetChild(0).gameObject.layer);

			SceneTransitionManager.PushToScene(Scene.CharacterPrep);
			Run(1f);
			PersistentSceneObjects prep = scenes[(int)Scene.CharacterPrep];
			// Comparing with null uses Unity's overloaded equality, which is true once the old
			// scene's object has been destroyed.
			Assert.True(menu == null);
			// The same instance is found through the new scene, so it was moved rather than
			// rebuilt, and only one tagged object exists.
			Assert.Same(turntable, prep.GetPersistentObjectComponent<CharacterTurntableController>());
			Assert.Same(turntable.gameObject, prep.GetPersistentObject(prefab));
			Assert.Same(prep.transform.Find("anchor"), turntable.transform.parent);
			Assert.Single(GameObject.FindGameObjectsWithTag("PersistentSceneObject"));
		}

		// ---- B16 web links

		[Fact]
		public void AGameLinkOnTheEventPageClosesThePopupAndOpensTheMission() {
			SceneModel arrived = null;
			Action<SceneModel> onArrived = m => arrived = m;
			// The callback is a static event, so the finally below removes the handler to keep it
			// from firing in later facts.
			SceneTransitionManager.SceneTransitionInFinishedCallback += onArrived;
			try {
				// The popup model is shown and a step taken before the controller is built
				// inactive and activated, in the order its scene would follow.
				PopupManager.Show(new MissionEventSceneModel("http://events.invalid/summer"));
				FrameLoop.Step();
				GameObject root = new GameObject("MissionEvent");
				root.SetActive(false);
				MissionEventSceneController popup = root.AddComponent<MissionEventSceneController>();
				popup.webView = root.AddComponent<GameActionWebView>();
				root.SetActive(true);
				FrameLoop.Step();

				// An ordinary link stays with the web view.
				WebView.URLObserver.SendMessage(WebView.URLObserverMethod, "http://events.invalid/rules");
				Assert.False(WebView.URLOverridden);
				Assert.Equal(1, PopupManager.PopupCount);

				// A link in the form the page's script writes, scheme:action?parameters, names its action as well.
				Assert.Equal("navigateto", new GameUrlParser("tf4:navigateto?destination=Mission").GetAction());
				// The game link is taken over: the popup closes and the move to CharacterPrep
				// starts at once; after Run(1f) the arriving model carries missionid 1005 from the
				// query.
				WebView.URLObserver.SendMessage(WebView.URLObserverMethod, "tf4://navigateto?destination=Mission&destinationtype=scene&missionid=1005");
				Assert.True(WebView.URLOverridden);
				Assert.Equal(0, PopupManager.PopupCount);
				Assert.Equal(Scene.CharacterPrep, SceneTransitionManager.GetCurrentScene());
				Run(1f);
				Assert.Equal(1005, ((CharacterPrepSceneModel)arrived).missionId);
			} finally {
				SceneTransitionManager.SceneTransitionInFinishedCallback -= onArrived;
			}
		}

		// ---- B18 rate-us prompt

		[Fact]
		public void RateUsShowsOnceMissionTenIsWonWithAStarAndItsButtonOpensTheStorePage() {
			// Deleting the key lets the prompt show during this fact.
			PlayerPrefs.DeleteKey(Constants.PlayerPrefKeys.RateUsPopupShown);
			using (Loopback game = new Loopback()) {
				// Each check is the one the mission map makes as it opens.
				RateUsPopupHelper.ShowRateUsPopup();
				Assert.Equal(0, PopupManager.PopupCount);

				// Mission 10 played on the server and won with its first objective met.
				SessionManager session = Singleton<SessionManager>.Instance;
				// Done waits for each server call's callback: mission 1010 is started for the
				// profile's current character, then finished with its objective met, which earns
				// one star.
				Done("mission start", cb => session.StartMission(new MissionStartRequest { MissionId = 1010, CharacterId = game.Profile.CurrentCharacter.InstanceId }, (e, r) => cb()));
				Done("mission finish", cb => session.FinishMission(new MissionFinishRequest(1010) {
					PlayerStats = new PlayerMissionStats { ObjectiveComplete = true, EnemiesKilled = new List<int>() } }, (e, r) => cb()));
				Assert.Equal(1, game.Profile.StarsEarnedForMission(1010));
				// Now the check opens the RateUs popup; its rate button opens the APP_STORE
				// customer relation page and closes the popup.
				RateUsPopupHelper.ShowRateUsPopup();
				Assert.Equal(Scene.RateUs, PopupManager.CurrentPopupDM.scene);
				FrameLoop.Step();
				new GameObject("RateUs").AddComponent<RateUsSceneController>().OnRateButton();
				Assert.Equal("APP_STORE", Mobage.SocialService.LastCustomerRelationPage);
				Assert.Equal(0, PopupManager.PopupCount);

				// Once shown, the prompt stays away on a later check.
				RateUsPopupHelper.ShowRateUsPopup();
				Assert.Equal(0, PopupManager.PopupCount);
			}
		}

		// ---- B17 cross-promotion

		[Fact]
		public void AfterAMissionAPlacementOrEveryOtherTimeAnAdIsTriedAndNothingShows() {
			using (new Loopback()) {
				// Every interstitial response must report nothing available; the counter records
				// how many requests were made.
				int interstitialRequests = 0;
				SponsorPayPluginMonoBehaviour.PluginInstance.OnInterstitialRequestResponseReceived += available => {
					Assert.False(available);
					interstitialRequests++;
				};
				// Clearing the recorded placements means the single entry checked below comes from
				// these calls.
				OtherLevelsSDK.Placements.Clear();
				// The first call, with its flag true, goes to a placement; of the two calls with
				// false, every other one tries an ad.
				CrossPromotionHelper.ShowPostMissionInterstitial(true, 1005);
				CrossPromotionHelper.ShowPostMissionInterstitial(false, 1002);
				CrossPromotionHelper.ShowPostMissionInterstitial(false, 1002);
				// Half a second gives the requests time to answer before they are counted.
				Run(0.5f);
				Assert.Equal(new[] { ":Placement 1" }, OtherLevelsSDK.Placements);
				// One of the two plain results falls back from the Mobage promotion to a Fyber interstitial
				// (not in a new player's first session).
				Assert.Equal(CrossPromotionHelper.IsFirstRun ? 0 : 1, interstitialRequests);
				Assert.Equal(0, PopupManager.PopupCount);
			}
		}

		// ---- C11 continue after dying

		[Fact]
		public void TheReviveIsPricedByItsStoreItemAndDecliningItReportsTheDeathResumesTimeAndSoundAndCloses() {
			using (new Loopback()) {
				// The stat tracker and audio controller exist first, so the decline can be seen in
				// the mission stats and in the general audio volume.
				PlayerStatTracker stats = new GameObject("stats").AddComponent<PlayerStatTracker>();
				UISceneAudioController sceneAudio = new GameObject("audio").AddComponent<UISceneAudioController>();
				FrameLoop.Step();
				// The volume before the mute is kept for comparison after the decline restores it.
				float volume = sceneAudio.GeneralAudio.volume;
				// What PlayerController.TakeDamage sets up when the player's health runs out.
				bool died = false;
				var offer = new ContinueAfterDyingPopupModel {
					scene = Scene.ReviveAfterDyingPopup, damage = new AttackInfo(), cancelAction = () => died = true };
				ContinueAfterDyingPopupModel.Instance = offer;
				Singleton<TimeScaler>.Instance.Pause();
				Singleton<VolumeController>.Instance.MuteSFXTemporary();
				PopupManager.Show(offer);
				FrameLoop.Step();
				Assert.Equal(0f, sceneAudio.GeneralAudio.volume);

				// Built inactive so the controller finds its buttons, labels and icon when it
				// starts; once active, time is still paused.
				GameObject root = new GameObject("Revive");
				root.SetActive(false);
				ContinueAfterDyingPopupController popup = root.AddComponent<ContinueAfterDyingPopupController>();
				popup.rightButton = new GameObject("revive");
				popup.rightButton.AddComponent<ButtonController>();
				popup.cancelButton = new GameObject("cancel");
				popup.cancelButton.AddComponent<ButtonController>();
				popup.rightLabel = new GameObject("price").AddComponent<UILabel>();
				popup.message = new GameObject("message").AddComponent<UILabel>();
				popup.messagePreText = "Revive";
				ItemIcon icon = new GameObject("currency").AddComponent<ItemIcon>();
				popup.CurrencyIcon = icon.gameObject;
				root.SetActive(true);
				Assert.True(Time.timeScale < 0.01f);

				// The revive store item is bought with the bank's coins; the balance is 0 of the 10 it costs.
				RunUntil(() => icon.loadingCompleted, "currency icon");
				Assert.Equal("icon_coins(Clone)", icon.GetComponent<PrefabProxy>().Prefab.name);
				// The price label shows balance over cost, 0/10, and the message begins with
				// messagePreText.
				Assert.Equal(new[] { "0/10", "Revive Scout?" }, new[] { popup.rightLabel.text, popup.message.text });

				// Declining runs cancelAction, records the death in the stats, clears the static
				// instance, closes the popup and undoes both the pause and the effects mute.
				popup.OnCancelButton();
				FrameLoop.Step();
				Assert.True(died);
				Assert.True(stats.GetMissionStats().PlayerDied);
				Assert.Null(ContinueAfterDyingPopupModel.Instance);
				Assert.Equal(0, PopupManager.PopupCount);
				Assert.Equal(1f, Time.timeScale);
				Assert.Equal(volume, sceneAudio.GeneralAudio.volume);
			}
		}

		// ---- C8 camera

		[Fact]
		public void CameraFollowsInItsModeShakesAndLeavesAHighlightOnlyWhenItEnds() {
			// The transformer sits on an inactive object so that its own startup does not run
			// before CameraManager.Init takes it.
			PlayerController player = new GameObject("player").AddComponent<PlayerController>();
			GameObject characterModel = new GameObject("character");
			characterModel.SetActive(false);
			PlayerTransformer transformer = characterModel.AddComponent<PlayerTransformer>();

			GameObject rig = new GameObject("camera");
			rig.AddComponent<Camera>();
			CameraManager cameras = rig.AddComponent<CameraManager>();
			cameras.playerController = player;
			rig.AddComponent<CameraShake>().shakeDecay = 0.05f;
			// Every camera mode gets 0.1 s to reach its position and its look-at target, so mode
			// changes settle well within the runs below.
			foreach (Type mode in new[] { typeof(CameraFollow), typeof(CameraDeathblow), typeof(CameraHighlight), typeof(CameraCarForm),
					typeof(CameraDash), typeof(CameraRoadRage), typeof(CameraDying), typeof(CameraVictory), typeof(CameraJumpUp),
					typeof(CameraJumpDown), typeof(CameraJumpHover), typeof(CameraHighlightFixedPoint) }) {
				CameraModeInterface camera = (CameraModeInterface)rig.AddComponent(mode);
				camera.timeToPositionTarget = camera.timeToLookAtTarget = 0.1f;
			}
			rig.GetComponent<CameraFollow>().targetOffset = new Vector3(0f, 4f, -10f);
			rig.GetComponent<CameraDash>().targetOffset = new Vector3(0f, 2f, -16f);
			rig.GetComponent<CameraHighlight>().targetHoldTime = 0.5f;

			// Init places the camera at the follow offset from the player, who is at the origin.
			cameras.Init(transformer);
			Assert.Equal(new Vector3(0f, 4f, -10f), rig.transform.position);

			// Running on, the follow camera keeps its place behind the player.
			Action<float> runFor = seconds => {
				for (int i = 0, n = Mathf.RoundToInt(seconds * 60f); i < n; i++) {
					player.transform.position += new Vector3(0f, 0f, 0.5f);
					FrameLoop.Step();
				}
			};
			runFor(1f);
			// After a second the follow camera sits exactly at the player plus (0, 4, -10).
			Assert.Equal(player.transform.position + new Vector3(0f, 4f, -10f), rig.transform.position);

			cameras.SetCameraMode(CameraMode.DashFollow);
			runFor(1.5f);
			// In dash mode the camera heads for the dash offset (0, 2, -16); after 1.5 s it is
			// within 0.05 of it.
			Assert.True(Vector3.Distance(player.transform.position + new Vector3(0f, 2f, -16f), rig.transform.position) < 0.05f);

			// A shake tilts the view until it has worn off.
			Quaternion steady = rig.transform.rotation;
			// With a shake decay of 0.05, a moderate shake has tilted the rotation after 0.1 s and
			// has died out by 0.6 s.
			cameras.SetCameraEffect(CameraEffect.Shake, CameraShake.MODERATE);
			runFor(0.1f);
			Assert.True(Quaternion.Angle(steady, rig.transform.rotation) > 0.01f);
			runFor(0.5f);
			Assert.True(Quaternion.Angle(steady, rig.transform.rotation) < 0.01f);

			// A highlight slows time, holds against other modes and goes back to following when done.
			cameras.SetCameraMode(CameraMode.Highlight);
			cameras.AddTarget(new GameObject("enemy").transform);
			FrameLoop.Step();
			Assert.Equal(0.5f, Time.timeScale);
			cameras.SetCameraMode(CameraMode.CarFollow);
			Assert.Equal(CameraMode.Highlight, cameras.mode);
			// With a hold time of 0.5 s, 1.2 s of frames ends the highlight, goes back to Follow
			// and restores the time scale to 1.
			Run(1.2f, 1f / 60f);
			Assert.Equal(CameraMode.Follow, cameras.mode);
			Assert.Equal(1f, Time.timeScale);
		}
	}
}
