/*
 * Runs session jobs against a game server answering on loopback. Each job is started from the game
 * code that starts it, and the checks often look at both the client's profile and the server's.
 * Tests that need the server open a Loopback in a using block, so it is disposed at the end.
 * RunUntil steps the frame loop until a condition holds and names what it waits for; Done takes a
 * label and a job that calls back when it finishes. The helpers at the end build scene controllers
 * with the child widgets their scenes would give them.
 */
using System;
using System.Globalization;
using System.Linq;
using LitJson;
using ThriftProtocol;
using ThriftProtocol.Debug;
using ThriftProtocol.Equipment;
using UnityEngine;
using Xunit;
using static Game.Tests.Loopback;

namespace Game.Tests {
	/// <summary>
	/// The session-side jobs, each started by the code that starts it in the game, against the game
	/// server stand-in on loopback: restart, resume, notifications, analytics, the debug panel,
	/// events, Facebook, equipment, the server clock and the network status.
	/// </summary>
	[Collection("Engine")]
	public class JobTests {
		public JobTests() { FrameLoop.Reset(); }

		/// <summary>
		/// Read on each use, so it returns whichever SessionManager instance is current.
		/// </summary>
		static SessionManager Session { get { return Singleton<SessionManager>.Instance; } }

		static ThriftDataModel.DataModel Model { get { return Singleton<DataModelManager>.Instance.DataModel; } }

		[Fact]
		public void TheThriftTestRequestComesBackFromTheServerIntact() {
			using (Loopback game = new Loopback()) {
				// A nullable struct that stays null until the reply arrives.
				SessionManager.TestThriftResponse? result = null;
				Session.TestThrift(response => result = response);
				RunUntil(() => result != null, "thrift test");
				Assert.True(result.Value.succeeded);
			}
		}

		[Fact]
		public void WithNoOffersTheVideoCheckAnswersNoAndTheOfferWallGoesOutOnceWithItsParameters() {
			using (Loopback game = new Loopback()) {
				FyberManager fyber = Singleton<FyberManager>.Instance;
				bool? available = null;
				// Energon is passed to the offer plug-in as "pub1". With no offers, the answer is
				// false.
				fyber.CheckVideoAvailablilityAsync(FyberManager.CurrencyType.Energon, answer => available = answer);
				RunUntil(() => available != null, "video check");
				Assert.False(available.Value);
				Assert.Equal("energon", SponsorPayPluginMonoBehaviour.PluginInstance.Parameters["pub1"]);

				fyber.StartCoroutine(fyber.ShowOfferWall());
				FrameLoop.Step();
				// After one frame the offer wall has replaced the parameters: only pub0 is left,
				// holding the spec name.
				Assert.Equal(new[] { "pub0" }, SponsorPayPluginMonoBehaviour.PluginInstance.Parameters.Keys.ToArray());
				Assert.Equal(AppConfig.specName, SponsorPayPluginMonoBehaviour.PluginInstance.Parameters["pub0"]);
			}
		}

		[Fact]
		public void LogoutAndAccountResetLogInAgainAndTheProfileArrivesAgain() {
			using (Loopback game = new Loopback()) {
				// Settings' logout: Mobage and prefs cleared, SessionManager/UserProfileManager/bank reset, a full new login.
				PlayerPrefs.SetInt("JobTests", 1);
				Settings().OnLogout();
				// The profile is gone at once, before the restart.
				Assert.Null(game.Profile);
				bool restarted = false;
				Singleton<StartupManager>.Instance.Callback(() => restarted = true);
				RunUntil(() => restarted, "full restart");
				// A fresh login brings back the two inbox gifts. Authorize is seen twice, once for
				// the Loopback's own login and once for this one.
				Assert.Equal(2, game.Profile.GiftInbox.Count);
				// The marker pref set before logout has been cleared.
				Assert.False(PlayerPrefs.HasKey("JobTests"));
				Assert.Equal(SceneRegistry.Scene.OpeningCinematic, SceneTransitionManager.GetCurrentScene());
				Assert.Equal(2, game.Server.Calls.Count(c => c == "/Login/Authorize"));

				// The debug panel's account reset: OK on its popup reconnects (Restart) to the new account.
				Done("energon", cb => new ClientInventory().ConsumeCurrency(new ConsumeCurrencyRequest { CurrencyName = "energon", Amount = 3 }, cb));
				// Energon was spent first, leaving 7, so the new account can be recognised by its
				// full 10.
				DebugPanel().OnResetAccount();
				// The reset asks for confirmation in a standard popup.
				RunUntil(() => PopupManager.CurrentPopupDM is StandardPopupDataModel, "reset popup");
				((StandardPopupDataModel)PopupManager.CurrentPopupDM).leftAction();
				RunUntil(() => game.Profile != null && game.Profile.CurrentEnergon() == 10, "reconnect to the new account");
				// A third authorize follows, and the reconnect lands on the opening splash rather
				// than the cinematic.
				Assert.Equal(3, game.Server.Calls.Count(c => c == "/Login/Authorize"));
				Assert.Equal(SceneRegistry.Scene.OpeningSplash, SceneTransitionManager.GetCurrentScene());
			}
		}

		[Fact]
		public void PausingSchedulesTheNotificationsResumingOrRelaunchingCancelsThemAndResumingRefreshesTheProfile() {
			using (Loopback game = new Loopback()) {
				FrameLoop.ApplicationPause(true);
				// Pausing schedules exactly one notification and keeps its id in prefs; it fires
				// after 80 minutes.
				int id = Assert.Single(PlayerPrefsX.GetIntArray(Constants.PlayerPrefKeys.ScheduledNotifications));
				ELANManager.Notification note = ELANManager.Scheduled[id];
				Assert.Equal("Your energon is full. Time for a mission!", note.Message);
				Assert.Equal(80 * 60, note.DelaySeconds);

				// While the app is away the player's profile changes on the server.
				game.Server.Player.Profile.UserStats.DisplayName = "Renamed";
				FrameLoop.ApplicationPause(false);
				// Resuming cancels the scheduled notification at once. It then fetches the profile
				// again, which brings in the name changed on the server during the pause.
				Assert.False(ELANManager.Scheduled.ContainsKey(id));
				RunUntil(() => game.Profile.UserStats.DisplayName == "Renamed", "profile refresh");

				// Paused again and closed: the next launch cancels them as it starts, before its data model is loaded.
				FrameLoop.ApplicationPause(true);
				id = Assert.Single(PlayerPrefsX.GetIntArray(Constants.PlayerPrefKeys.ScheduledNotifications));
				// A second Loopback plays the part of the next launch. Its start cancels the
				// notification by the saved id, which is checked before it is disposed.
				using (new Loopback()) Assert.False(ELANManager.Scheduled.ContainsKey(id));
			}
		}

		[Fact]
		public void DebugPanelButtonsChangeTheServerProfileAndTheClients() {
			using (Loopback game = new Loopback()) {
				DebugPanelSceneController panel = DebugPanel();
				FrameLoop.Step(); // the buttons list the currencies and characters
				panel.addCurrencyButton.typeSelector.value = "Credits";
				panel.addCurrencyButton.quantityInput.value = "250";
				panel.levelCharacerButton.levelInput.value = "3";
				panel.OnGiveCurrency();
				panel.OnUnlockAllCharacters();
				panel.OnLevelCharacter();
				panel.OnAddGift();
				// The four buttons' calls all go to the server. The inbox reaching 3, the two
				// gifts plus the debug gift, marks them done.
				RunUntil(() => game.Profile.GiftInbox.Count == 3, "debug calls");

				// The client and server profiles must agree.
				foreach (UserProfile profile in new[] { game.Profile, game.Server.Player.Profile }) {
					Assert.Equal(250, profile.GetCurrencyCount("credits"));
					Assert.Equal(3, profile.Inventory.CharacterMap.Count);
					Assert.Equal(3, profile.Inventory.CharacterMap.Values.Single(c => c.DefinitionId == 1).Level);
					Gift gift = profile.GiftInbox.Values.Single(g => g.DescriptionText == "Debug Gift!");
					Assert.Equal(new[] { 213, 5 }, new[] { gift.ItemId, gift.Quantity });
				}
			}
		}

		[Fact]
		public void TheEventPanelShowsThePlayersRankAndTheLeaderboardListsThem() {
			using (Loopback game = new Loopback()) {
				// Points earned in the running event, on the server.
				game.Server.Player.Profile.UserStats.EventStats["eventPoints"] = "42";
				GameObject handle = new GameObject("handle");
				MissionEventPanelController panel = handle.AddComponent<MissionEventPanelController>();
				handle.AddComponent<TweenPosition>();
				panel.screenBlocker = new GameObject("blocker");
				panel.handleInButton = new GameObject("in");
				panel.handleOutButton = new GameObject("out");
				// One step lets the panel start.
				FrameLoop.Step();

				// SendMessage calls the handler by name, as a button would.
				handle.SendMessage("OnLeaderboardButtonPressed");
				RunUntil(() => PopupManager.CurrentPopupDM is LeaderBoardPopupModel, "leaderboard popup");
				LeaderBoardPopupModel popup = (LeaderBoardPopupModel)PopupManager.CurrentPopupDM;
				// Event 1 is running, and the player is alone at rank 1 with 42 points.
				Assert.Equal(1, popup.EventMaster.EventId);
				Assert.Equal(new object[] { "Stand-in Player", 1, 42 },
					new object[] { popup.PlayerLeaderboardEntry.Nickname, popup.PlayerLeaderboardEntry.Rank, popup.PlayerLeaderboardEntry.Points });

				GetRangeResponse range = null;
				// Asks for ranks 1 to 10. Entries are keyed by rank, so key 1 is the player.
				Session.GetRangeOfLeaderBoardEntries(new GetRangeRequest { EventId = 1, MinRank = 1, MaxRank = 10 }, (err, response) => range = response);
				RunUntil(() => range != null, "leaderboard range");
				Assert.Equal(1, range.TotalEntries);
				// The points were stored on the server as the string "42" and come back as a
				// number.
				Assert.Equal(42, range.LeaderboardEntries[1].Points);
			}
		}

		[Fact]
		public void AFacebookConnectTheUserCancelsSendsNothingAndChangesNothing() {
			using (Loopback game = new Loopback()) {
				GameObject go = new GameObject("overlay");
				go.AddComponent<UIPanel>();
				OverlayMenuController menu = go.AddComponent<OverlayMenuController>();
				menu.fade = new GameObject("fade");
				menu.mainBackButton = new GameObject("back").AddComponent<BackButton>();
				// Calls are counted before the connect, so any new call would show.
				int calls = game.Server.Calls.Count;

				menu.OnSocial();
				// Sixty frames give the cancelled connect time to act if it were going to.
				for (int i = 0; i < 60; i++) FrameLoop.Step();
				Assert.Equal(calls, game.Server.Calls.Count);
				Assert.Equal(0, PopupManager.PopupCount);
				Assert.Null(game.Profile.UserStats.FacebookId);
			}
		}

		[Fact]
		public void CharactersAndGearChangeOnTheServerAndEachChangeIsReportedWithThePlayerState() {
			using (Loopback game = new Loopback()) {
				// Enough credits and every gear item for what follows.
				Done("credits", cb => Session.DebugGiveCurrency(new ChangeCurrencyRequest { CurrencyName = "credits", Amount = 10000 }, (e, r) => cb()));
				Done("gear", cb => Session.DebugGiveEquipment(new AddAllEquipmentRequest(), (e, r) => cb()));
				string scout = game.Profile.CurrentCharacter.InstanceId;

				// Level up twice (150 and 200 credits for the XP left) to the evolution level, 3.
				Done("level up", cb => InventoryHelpers.LevelUpCharacter(new UpgradeGearRequest { ItemId = scout }, 150, cb));
				// Each level-up is paid with the credits given. The two bring the scout to level
				// 3, its cap.
				Done("level up", cb => InventoryHelpers.LevelUpCharacter(new UpgradeGearRequest { ItemId = scout }, 200, cb));
				Assert.Equal(new[] { 3, 3 }, new[] { game.Profile.CurrentCharacter.Level, game.Profile.CurrentCharacter.MaxLevel });

				// The evolve popup, as the detail screen opens it, asks 500 credits; its button evolves the scout and lifts its cap.
				bool evolved = false;
				PopupManager.Show(new CharacterUpgradePopupSceneModel { scene = SceneRegistry.Scene.CharacterUpgradePopup, callbackCharacterEvolutionSuccess = () => evolved = true });
				CharacterUpgradePopupController popup = EvolvePopup();
				// 9650 is 10000 − 150 − 200, the credits held against the 500 the evolve costs,
				// shown in the third material slot.
				Assert.Equal(new[] { "Scout", "3", "Credits", "9650/500" }, new[] { popup.labelCharacterName.text, popup.labelStarsCount.text, popup.itemNameLabels[2].text, popup.countLabels[2].text });
				// The click reaches the popup's OnLeftButton, as wired in EvolvePopup.
				popup.evolveButton.SendMessage("OnClick");
				RunUntil(() => evolved, "evolve");
				// Evolving keeps level 3, sets one evolution and raises the cap to 5.
				Assert.Equal(new[] { 3, 1, 5 }, new[] { game.Profile.CurrentCharacter.Level, game.Profile.CurrentCharacter.EvoCount, game.Profile.CurrentCharacter.MaxLevel });
				Assert.Equal(0, PopupManager.PopupCount);

				// Unlock the Bruiser for 3000 credits, the first price, as the prep screen's first unlock button asks: it becomes the current character.
				Done("unlock", cb => InventoryHelpers.UnlockCharacter(new UnlockCharacterRequest { CharacterId = 2, CurrencyOption = 1 }, cb));
				Assert.Equal(2, game.Profile.CurrentCharacter.DefinitionId);
				// 10000 − 150 − 200 − 500 − 3000 leaves 6150.
				Assert.Equal(10000 - 150 - 200 - 500 - 3000, game.Balance("credits"));
				// The last UNLOCK report carries the unlocked character and the player state. The
				// state's item_103 is expected to match the 6150 credits.
				string[] report = Mobage.Analytics.Reported.Last(r => r[0] == "UNLOCK");
				Assert.Equal("Bruiser_00_01", (string)JsonMapper.ToObject(report[1])["characterId"]);
				JsonData state = JsonMapper.ToObject(report[2]);
				Assert.Equal(new[] { "Scout_01_03", "Bruiser_00_01" }, new[] { (string)state["characterid_00"], (string)state["characterid_01"] });
				Assert.Equal(6150, (int)state["item_103"]);
				Assert.Equal(new[] { 1, 1 }, new[] { (int)state["meleeRarity_1"], (int)state["meleeRarity_2"] });

				// Upgrade the Energy Axe (150 credits) and sell the Ion Rifle (100 credits back).
				Inventory inventory = game.Profile.Inventory;
				// Instance ids are looked up by definition id, 2 for both the axe and the rifle.
				string axe = inventory.MeleeWeaponMap.Values.Single(w => w.DefinitionId == 2).InstanceId;
				string rifle = inventory.RangedWeaponMap.Values.Single(w => w.DefinitionId == 2).InstanceId;
				Done("upgrade", cb => InventoryHelpers.UpgradeGear(new UpgradeGearRequest { ItemId = axe, ItemType = ItemType.MeleeWeapon }, 150, cb));
				Done("sell", cb => InventoryHelpers.SellGear(new SellGearRequest { ItemId = rifle, ItemType = ItemType.RangedWeapon }, cb));
				Assert.Equal(150, (int)JsonMapper.ToObject(Mobage.Analytics.Reported.Last(r => r[0] == "UPGRADE")[1])["gold"]);

				foreach (UserProfile profile in new[] { game.Profile, game.Server.Player.Profile }) {
					// 6150 − 150 + 100 gives 6100 on both sides.
					Assert.Equal(6150 - 150 + 100, profile.GetCurrencyCount("credits"));
					Assert.Equal(new[] { 2, 22 }, new[] { profile.Inventory.MeleeWeaponMap[axe].Level, profile.Inventory.MeleeWeaponMap[axe].DpMelee });
					Assert.False(profile.Inventory.RangedWeaponMap.ContainsKey(rifle));
					Assert.Equal(new[] { 3, 1 }, new[] { profile.Inventory.CharacterMap[scout].Level, profile.Inventory.CharacterMap[scout].EvoCount });
					Assert.Equal(2, profile.Inventory.CharacterMap.Count);
				}
				// The unlock made the Bruiser current and saved it in prefs. Deleting and saving
				// the key keeps it from carrying into the next tests.
				PlayerPrefs.DeleteKey(Constants.PlayerPrefKeys.CurrentCharacter);
				PlayerPrefs.Save();
			}
		}

		[Fact]
		public void TheMenuTurntableShowsThePlayersCurrentCharacterAndItsWeapons() {
			using (Loopback game = new Loopback()) {
				// Made by the first menu scene; the character prep screen reads CurrentVisibleCharacter from its Start.
				CharacterTurntableController turntable = new GameObject("Turntable").AddComponent<CharacterTurntableController>();
				turntable.characterProxy = new GameObject("character").AddComponent<PrefabProxy>();
				turntable.meleeProxy = new GameObject("melee").AddComponent<PrefabProxy>();
				turntable.rangedProxy = new GameObject("ranged").AddComponent<PrefabProxy>();
				// Models load over frames, so the test waits for each proxy's prefab.
				RunUntil(() => turntable.characterProxy.Prefab != null, "character model");
				Assert.Equal(game.Profile.CurrentCharacter.DefinitionId, turntable.CurrentVisibleCharacter.CharacterId);
				// A new player has nothing equipped: the character's default weapons are shown.
				RunUntil(() => turntable.meleeProxy.Prefab != null && turntable.rangedProxy.Prefab != null, "default weapons");
				// The shown weapons are copies of the definitions' assets, named with the (Clone)
				// suffix.
				Assert.Equal(Model.MeleeWeaponDefinitionForId(turntable.CurrentVisibleCharacter.DefaultMeleeId).Asset + "(Clone)", turntable.meleeProxy.Prefab.name);
				Assert.Equal(Model.RangedWeaponDefinitionForId(turntable.CurrentVisibleCharacter.DefaultRangedId).Asset + "(Clone)", turntable.rangedProxy.Prefab.name);
			}
		}

		[Fact]
		public void EveryReplySetsTheServerClockWhichTheRunningEventAndItsCountdownFollow() {
			using (Loopback game = new Loopback()) {
				// Taken before the clock is moved, so the event can be compared afterwards.
				ThriftDataModel.EventMaster running = Model.CurrentlyRunningEvent;
				TimeUtility.SetServerTime(0); // a clock gone back to 1970: no event runs
				Assert.Null(Model.CurrentlyRunningEvent);

				bool replied = false;
				Session.RefreshUserProfile(new GetRequest(), (err, response) => replied = true);
				RunUntil(() => replied, "reply");
				// Any reply sets the server clock back to within 5 s of now.
				Assert.InRange(TimeUtility.ServerTs - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), -5000, 5000);
				Assert.Equal(running.EventId, Model.CurrentlyRunningEvent.EventId);
				// The end date is read as UTC, and the countdown is expected to show whole days
				// only, such as "3d".
				TimeSpan left = DateTime.Parse(running.EndDate, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal) - DateTime.UtcNow;
				Assert.Equal(left.Days + "d", TimeUtility.SmartFormattedTimeRemaining(running.EndDate));
			}
		}

		[Fact]
		public void NetworkStatusPollsEveryTenSecondsAndRaisesItsEventWhenTheProviderChanges() {
			// Needs no server; the singleton carries over from earlier tests.
			NetworkStatus status = Singleton<NetworkStatus>.Instance;
			int changes = 0;
			status.NetworkStatusChanged += () => changes++;
			FrameLoop.Step(); // the first poll: the platform's value, as at creation
			Provider provider = new Provider { Reachability = NetworkReachability.ReachableViaLocalAreaNetwork };
			// A provider is taken only when none is set, so the second one is refused.
			Assert.True(status.SetProvider(provider));
			Assert.False(status.SetProvider(new Provider()));

			provider.Reachability = NetworkReachability.NotReachable;
			// Nine seconds bring no poll. The tenth second polls, sees NotReachable and raises one
			// change.
			FrameLoop.Step(9f);
			Assert.Equal(0, changes);
			FrameLoop.Step(1f);
			Assert.Equal(1, changes);
			Assert.Equal(NetworkReachability.NotReachable, status.Reachability);

			Assert.True(status.UnsetProvider(provider)); // the platform's value again at once
			// Removing the provider goes back to the platform's value and raises a second change.
			Assert.Equal(2, changes);
			Assert.Equal(NetworkReachability.ReachableViaLocalAreaNetwork, status.Reachability);
		}

		/// <summary>
		/// Lets the test set the reachability that the status polls.
		/// </summary>
		class Provider : INetworkStatusProvider {
			public NetworkReachability Reachability;
			public NetworkReachability GetReachability() { return Reachability; }
		}

		/// <summary>The Settings scene's controller with the sliders and toggle its scene gives it.</summary>
		static SettingsSceneController Settings() {
			GameObject go = new GameObject("Settings");
			SettingsSceneController settings = go.AddComponent<SettingsSceneController>();
			settings.MusicSlider = Child<UISlider>(go);
			settings.SoundSlider = Child<UISlider>(go);
			settings.NotificationCheckbox = Child<UIToggle>(go);
			return settings;
		}

		/// <summary>The evolve popup with its name and star labels, its five material slots and its evolve button.</summary>
		static CharacterUpgradePopupController EvolvePopup() {
			GameObject go = new GameObject("CharacterUpgradePopup");
			// Kept inactive while its fields are filled, so it activates with every reference in
			// place.
			go.SetActive(false);
			CharacterUpgradePopupController popup = go.AddComponent<CharacterUpgradePopupController>();
			popup.labelCharacterName = Child<UILabel>(go);
			popup.labelStarsCount = Child<UILabel>(go);
			// Each of the five slots gets its own new widget.
			popup.itemNameLabels = Five(() => Child<UILabel>(go));
			popup.countLabels = Five(() => Child<UILabel>(go));
			popup.iconMaterials = Five(() => Child<ItemDescriptionButtonController>(go).gameObject.AddComponent<ItemIcon>());
			popup.checkboxMaterials = Five(() => Child<UIWidget>(go).gameObject);
			popup.borderMaterials = Five(() => Child<UIWidget>(go).gameObject);
			popup.evolveButton = Child<ButtonController>(go);
			// A click sends OnLeftButton to the popup object.
			popup.evolveButton.target = go;
			popup.evolveButton.functionName = "OnLeftButton";
			go.SetActive(true);
			return popup;
		}

		/// <summary>
		/// Calls make five times, giving one new object each time.
		/// </summary>
		static T[] Five<T>(Func<T> make) { return Enumerable.Range(0, 5).Select(i => make()).ToArray(); }

		/// <summary>The DebugPanel scene's controller with its label and its currency and level buttons.</summary>
		static DebugPanelSceneController DebugPanel() {
			GameObject go = new GameObject("DebugPanel");
			DebugPanelSceneController panel = go.AddComponent<DebugPanelSceneController>();
			panel.hashLabel = Child<UILabel>(go);
			panel.addCurrencyButton = Child<AddCurrencyButtonController>(go);
			panel.addCurrencyButton.typeSelector = Child<UIPopupList>(go);
			panel.addCurrencyButton.quantityInput = Child<UIInput>(go);
			panel.levelCharacerButton = Child<LevelCharacterButtonController>(go);
			panel.levelCharacerButton.characterSelector = Child<UIPopupList>(go);
			panel.levelCharacerButton.levelInput = Child<UIInput>(go);
			return panel;
		}

		/// <summary>
		/// The child is named after its component type and parented under the given object.
		/// </summary>
		static T Child<T>(GameObject parent) where T : Component {
			GameObject child = new GameObject(typeof(T).Name);
			child.transform.parent = parent.transform;
			return child.AddComponent<T>();
		}
	}
}
