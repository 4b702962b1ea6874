using System;
using System.Collections.Generic;
using System.Linq;
using ThriftProtocol;
using ThriftProtocol.Equipment;
using UnityEngine;
using Xunit;
using static Game.Tests.Loopback;

namespace Game.Tests {
	/// <summary>
	/// The session against the game server stand-in on loopback. Covers the startup, the calls the
	/// game makes through the code that makes them, errors, data model updates and the bank.
	/// </summary>
	[Collection("Engine")]
	public class SessionTests {
		public SessionTests() { FrameLoop.Reset(); }

		static ThriftDataModel.DataModel Model { get { return Singleton<DataModelManager>.Instance.DataModel; } }

		[Fact]
		public void StartupLogsInDecodesTheDataModelAndPreloadsOverLoopback() {
			using (Loopback game = new Loopback()) {
				Assert.Equal(game.Server.DataModel.Version, Model.Version);
				Assert.Equal(game.Server.DataModelHash, Model.Md5Hash);
				Assert.Equal(3, Model.Characters.Count);
				Assert.Equal(game.Server.Url + "/Bundles", Model.Config.AssetBundleUrl);

				Assert.Equal("Scout", Model.Characters[game.Profile.CurrentCharacter.DefinitionId].CharacterName);
				Assert.Equal(2, game.Profile.GiftInbox.Count);
				Assert.Equal(10, game.Profile.CurrentEnergon());
				Assert.True(Singleton<TF2AssetBundlePreLoader>.Instance.IsAssetPreLoaded(TF2AssetBundlePreLoader.TF2AssetPreLoadStatus.DoneMission));
				Assert.InRange(TimeUtility.ServerTs - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), -5000, 5000);

				List<string> calls = game.Server.Calls;
				Assert.Equal(new[] { "/Login/Request", "/DataModel/1.bin", "/Login/Authorize" }, calls.Take(3));
				// The scout's portrait, its default gear and the first map.
				Assert.Equal(new[] { "/Bundles/101.unity3d", "/Bundles/201.unity3d", "/Bundles/301.unity3d", "/Bundles/401.unity3d", "/Bundles/701.unity3d" },
					calls.Where(c => c.StartsWith("/Bundles/")).OrderBy(c => c));
			}
		}

		[Fact]
		public void GameplayCallsGoThroughTheirCallersAndChangeThePlayersProfile() {
			using (Loopback game = new Loopback()) {
				string character = game.Profile.CurrentCharacter.InstanceId;

				// The welcome gifts, claimed from their inbox rows.
				InboxSceneController inbox = ScreenTests.Inbox();
				RunUntil(() => ScreenTests.Rows(inbox).Length == 2, "inbox rows");
				foreach (InboxItemController row in ScreenTests.Rows(inbox)) {
					row.OnClaim();
				}
				RunUntil(() => game.Profile.GiftInbox.Count == 0, "gifts claimed");
				Assert.Equal(5000, game.Balance("credits"));
				Assert.Equal(1, game.Balance("energonFull"));

				// A gacha spin through the offer's buy button and its confirmation popup.
				GachaOfferBuyController offer = new GameObject("offer").AddComponent<GachaOfferBuyController>();
				offer.Initialize(Model.GachaOffers[1]);
				offer.OnBuyButtonClick();
				ConfirmationPopupDataModel confirm = Assert.IsType<ConfirmationPopupDataModel>(PopupManager.CurrentPopupDM);
				PopupManager.Hide(confirm);
				int gearBefore = GearCount(game.Profile);
				confirm.ConfirmAction();
				RunUntil(() => SceneTransitionManager.GetCurrentScene() == SceneRegistry.Scene.GachaReveal, "gacha reveal");
				Assert.Equal(gearBefore + 1, GearCount(game.Profile));
				Assert.Equal(5000 - 1000, game.Balance("credits"));

				// The prize, equipped through ClientInventory.
				Inventory inventory = game.Profile.Inventory;
				string prize = inventory.MeleeWeaponMap.Keys.Concat(inventory.RangedWeaponMap.Keys).Concat(inventory.ArmorMap.Keys).Single();
				SetEquipmentRequest equip = new SetEquipmentRequest { CharacterInstanceId = character, ItemInstanceId = prize };
				bool equipped = false;
				ClientInventory client = new ClientInventory();
				if (inventory.MeleeWeaponMap.ContainsKey(prize)) client.SetMeleeWeapon(equip, () => equipped = true);
				else if (inventory.RangedWeaponMap.ContainsKey(prize)) client.SetRangedWeapon(equip, () => equipped = true);
				else client.SetArmor(equip, () => equipped = true);
				RunUntil(() => equipped, "equipment");
				EquippedGear gear = game.Profile.EquipmentByCharacterId[character];
				Assert.Contains(prize, new[] { gear.EquippedMeleeWeapon, gear.EquippedRangedWeapon, gear.EquippedArmor });

				// A store purchase for credits through the store's buy button.
				StoreBuyController store = new GameObject("store").AddComponent<StoreBuyController>();
				bool? bought = null;
				store.SetStoreItem(Model.Store[4], ok => bought = ok);
				store.OnBuy();
				confirm = Assert.IsType<ConfirmationPopupDataModel>(PopupManager.CurrentPopupDM);
				confirm.ConfirmAction();
				RunUntil(() => bought != null, "store purchase");
				Assert.True(bought.Value);
				Assert.Equal(4000 - 500, game.Balance("credits"));
				Assert.Equal(3, game.Balance("energonFull")); // the gifts', the spin's bonus and this one

				// The server's own record agrees.
				UserProfile server = game.Server.Player.Profile;
				Assert.Equal(3500, server.GetCurrencyCount("credits"));
				gear = server.EquipmentByCharacterId[character];
				Assert.Contains(prize, new[] { gear.EquippedMeleeWeapon, gear.EquippedRangedWeapon, gear.EquippedArmor });
			}
		}

		[Fact]
		public void ErrorRepliesReachTheCallerWithTheirPopups() {
			using (Loopback game = new Loopback()) {
				SessionManager session = Singleton<SessionManager>.Instance;

				// Not fatal: a store item priced in the bank's currency. OK only.
				Error refused = null;
				session.PurchaseStoreItem(new PurchaseCurrencyRequest { OfferId = 1 }, (err, response) => refused = err);
				RunUntil(() => refused != null, "non-fatal error");
				Assert.Equal(ErrorCode.Bank, refused.ErrorCode);
				TexturedPopupSceneModel popup = Assert.IsType<TexturedPopupSceneModel>(PopupManager.CurrentPopupDM);
				Assert.Equal(new[] { "OK", null }, new[] { popup.leftLabel, popup.rightLabel });
				PopupManager.HideAllPopups();

				// The error the debug panel asks for comes back as sent.
				Error simulated = null;
				session.DebugSimulateError(new Error(ErrorCode.BinaryUpdate, "update the app"), (err, response) => simulated = err);
				RunUntil(() => simulated != null, "simulated error");
				Assert.Equal(ErrorCode.BinaryUpdate, simulated.ErrorCode);
				Assert.Equal("update the app", simulated.ErrorString);
				// A client too old is sent to the store's update page.
				StandardPopupDataModel update = Assert.IsType<StandardPopupDataModel>(PopupManager.CurrentPopupDM);
				Assert.Equal(new[] { "update the app", "Update" }, new[] { update.message, update.leftLabel });
				PopupManager.HideAllPopups();

				// A server that is gone: a non-fatal request is tried again AppConfig.networkRetries times, then a communication error.
				game.Server.Dispose();
				Error gone = null;
				session.PurchaseStoreItem(new PurchaseCurrencyRequest { OfferId = 1 }, (err, response) => gone = err);
				RunUntil(() => gone != null, "communication error");
				Assert.Equal(ErrorCode.Communication, gone.ErrorCode);
			}
		}

		[Fact]
		public void AFatalRequestWhoseServerStopsAndComesBackCallsBackOnceWithTheRetry() {
			using (Loopback game = new Loopback()) {
				// A mission started while the server is down: Quit or Retry, and MissionManager is not called back meanwhile.
				game.Server.Dispose();
				MissionManager missions = Singleton<MissionManager>.Instance;
				missions.InitMission(1);
				TexturedPopupSceneModel popup = null;
				RunUntil(() => (popup = PopupManager.CurrentPopupDM as TexturedPopupSceneModel) != null, "Cannot Connect");
				Assert.Equal(new[] { "Quit", "Retry" }, new[] { popup.leftLabel, popup.rightLabel });
				Run(1f);
				Assert.False(missions.errorOnLoad);

				// The server is back: Retry starts the mission, once.
				game.Server.Start();
				popup.rightAction();
				RunUntil(() => missions.EnemyWavesReady(), "enemy waves");
				Assert.False(missions.errorOnLoad);
				Assert.Equal(9, game.Server.Player.Profile.GetCurrencyCount("energon"));
				Assert.Single(game.Server.Calls, c => c == "/Mission/Start");
			}
		}

		[Fact]
		public void ARequestTheServerRefusesCallsBackOnceWithTheOkPopupAndIsNotSentAgain() {
			using (Loopback game = new Loopback()) {
				// The Bruiser costs 3000 credits; a new player has none.
				List<Error> errors = new List<Error>();
				Singleton<SessionManager>.Instance.UnlockCharacter(new UnlockCharacterRequest { CharacterId = 2 }, (err, response) => errors.Add(err));
				RunUntil(() => errors.Count > 0, "refusal");
				TexturedPopupSceneModel popup = Assert.IsType<TexturedPopupSceneModel>(PopupManager.CurrentPopupDM);
				Assert.Equal(new[] { "OK", null }, new[] { popup.leftLabel, popup.rightLabel });
				Run(1f);
				Assert.Equal(ErrorCode.OutOfSync, Assert.Single(errors).ErrorCode);
				Assert.Single(game.Server.Calls, c => c == "/Equipment/UnlockCharacter");
			}
		}

		[Fact]
		public void QuitOnTheCannotConnectPopupEndsTheStart() {
			using (Loopback game = new Loopback()) {
				game.Server.Dispose();
				bool calledBack = false;
				Singleton<SessionManager>.Instance.RefreshUserProfile(new GetRequest(), (err, response) => calledBack = true);
				TexturedPopupSceneModel popup = null;
				RunUntil(() => (popup = PopupManager.CurrentPopupDM as TexturedPopupSceneModel) != null, "Cannot Connect");
				popup.leftAction();
				Assert.True(FrameLoop.QuitRequested); // what the host's frame loop ends on
				Assert.False(calledBack);
			}
		}

		[Fact]
		public void AnUpdateDataModelErrorDownloadsTheNewModelAndSendsTheRequestAgain() {
			using (Loopback game = new Loopback()) {
				long version = game.Server.PublishNewDataModelVersion();
				bool refreshed = false;
				Singleton<UserProfileManager>.Instance.Updated += profile => refreshed = true;

				// The app coming back to the foreground refreshes the profile.
				Singleton<SyncGameData>.Instance.OnApplicationPause(false);
				RunUntil(() => refreshed, "profile refresh");

				Assert.Equal(version, Model.Version);
				Assert.Equal(game.Server.DataModelHash, Model.Md5Hash);
				Assert.Contains("/DataModel/" + version + ".bin", game.Server.Calls);
				Assert.Equal(2, game.Server.Calls.Count(c => c == "/Sync/UserProfile"));

				// A download that does not decode as a data model keeps the model and still calls back.
				Done("undecodable model", cb => Singleton<DataModelManager>.Instance.DownloadAndUpdateDataModel(game.Server.Url + "/Bundles/none", null, null, cb));
				Assert.Equal(version, Model.Version);
			}
		}

		[Fact]
		public void ABankPurchaseIsRefusedByTheBank() {
			using (Loopback game = new Loopback()) {
				MobagePurchaseManager.Result? result = null;
				MobagePurchaseManager.PurchaseItem("store.refill", r => result = r);
				RunUntil(() => result != null, "bank purchase");
				Assert.Equal(MobagePurchaseManager.Result.Cancelled, result);
				Assert.DoesNotContain("/Bank/CloseIAP", game.Server.Calls);
				Assert.Equal(0, game.Balance("energonFull"));
			}
		}

		[Fact]
		public void AStartWithNoMobageSessionReachesTheLoginSceneWhoseLoginLetsTheStartupFinishOnTheMainMenu() {
			// The Login scene's controller, built as its level loads; the builder comes in with the first scene.
			LoginSceneController login = null;
			Action<SceneModel> onArrived = m => {
				if (m._scene == SceneRegistry.Scene.OpeningSplash) {
					new GameObject("levels").AddComponent<JobUiTests.SceneBuilder>().build = level => {
						if (level == (int)SceneRegistry.Scene.Login) login = new GameObject("Login").AddComponent<LoginSceneController>();
					};
				}
			};
			SceneTransitionManager.SceneTransitionInFinishedCallback += onArrived;
			Mobage.SocialService.TestOnlyNoSession = true;
			try {
				using (Loopback game = new Loopback()) {
					Assert.NotNull(login);
					// Signed in, the Login scene goes back; with only itself in the history, to the main menu.
					Assert.Equal(new[] { SceneRegistry.Scene.MainMenu }, SceneTransitionManager.GetNavigationStack());
					Assert.Equal(SceneRegistry.Scene.MainMenu, SceneTransitionManager.GetCurrentScene());
					Assert.Equal("Stand-in Player", Singleton<SessionManager>.Instance.mobageUserProfile.nickname);
					Assert.Contains("/Login/Authorize", game.Server.Calls);
				}
			} finally {
				Mobage.SocialService.TestOnlyNoSession = false;
				SceneTransitionManager.SceneTransitionInFinishedCallback -= onArrived;
			}
		}

		static int GearCount(UserProfile profile) {
			return profile.Inventory.MeleeWeaponMap.Count + profile.Inventory.RangedWeaponMap.Count + profile.Inventory.ArmorMap.Count;
		}
	}
}
