/*
 * Drives each front-end screen's controller through a scene assembled in code, the way its prefab
 * would hold it, against the in-process game server that Loopback runs, and checks both what the
 * screen shows and what the server recorded. Child, Fill and Wire give a controller the objects
 * and components its fields expect. BuildScenes hooks level loading so that pushing a scene
 * through SceneTransitionManager builds that scene's root. RunUntil and Done step frames until a
 * condition holds or a callback fires. PopupManager, SceneTransitionManager and the singletons are
 * static and shared, so each test cleans up what it hooks and tests in the "Engine" collection run
 * one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ThriftProtocol;
using ThriftProtocol.Debug;
using ThriftProtocol.Equipment;
using UnityEngine;
using Xunit;
using Scene = SceneRegistry.Scene;
using static Game.Tests.Loopback;

namespace Game.Tests {
	/// <summary>
	/// The front-end screens, each through its own controller built as its scene holds it, against
	/// the game server stand-in on loopback: the main menu, the bottom HUD, the character prep, the gear
	/// lists, the event screen and its rewards, the energon recharge popup, the boost store, the bank page,
	/// the gacha offer, the inventory, the inbox, the leaderboard popup and the mission results.
	/// </summary>
	[Collection("Engine")]
	public class ScreenTests {
		/// <summary>
		/// xUnit creates a new instance for every test, so this reset runs before each one. Each
		/// test therefore starts from a fresh frame loop, and frames queued by an earlier test
		/// can't run inside it.
		/// </summary>
		public ScreenTests() { FrameLoop.Reset(); }

		/// <summary>
		/// All controllers read this one shared data model. Several tests edit it in place
		/// (GearMods, EventPointRewards, AscBonus) before building a screen, so the screen shows
		/// the shaped data.
		/// </summary>
		static ThriftDataModel.DataModel Model { get { return Singleton<DataModelManager>.Instance.DataModel; } }

		/// <summary>
		/// Names the child after the component type and parents it under the given object. When the
		/// parent is inactive, the new component's Awake waits until the parent is switched on.
		/// Builders rely on this: they set fields first and activate last.
		/// </summary>
		static T Child<T>(GameObject parent) where T : Component {
			GameObject child = new GameObject(typeof(T).Name);
			child.transform.parent = parent.transform;
			return child.AddComponent<T>();
		}

		/// <summary>
		/// Gives a plain named child with no components. Builders use it for GameObject fields and
		/// for buttons the controllers only show or hide.
		/// </summary>
		static GameObject Child(GameObject parent, string name) {
			GameObject child = new GameObject(name);
			child.transform.parent = parent.transform;
			return child;
		}

		/// <summary>
		/// Gives each object, widget and list field of the controller that is still unset and shown in
		/// the editor a child (or an empty list) of its own, as its scene does.
		/// </summary>
		static T Fill<T>(T controller) where T : Component {
			// GetFields with no flags returns only public fields, inherited ones included. Private
			// fields marked [SerializeField] are skipped here; Wire handles those.
			foreach (System.Reflection.FieldInfo field in typeof(T).GetFields()) {
				// Fields already holding a value keep it, so a builder sets any special field
				// before calling Fill (EventScreen sets ProgressNodes this way). Value-type fields
				// are never null, so they fall through every branch below unchanged.
				if (field.GetValue(controller) != null || field.IsDefined(typeof(HideInInspector), false)) continue;
				// A GameObject field gets a child named after the field. An array gets an empty
				// array of its element type. A component field gets a child holding that
				// component. Strings and other types stay as they are. Fill returns its argument,
				// so calls nest, as in Fill(Fill(screen.gearStats).rarity).
				if (field.FieldType == typeof(GameObject)) field.SetValue(controller, Child(controller.gameObject, field.Name));
				else if (field.FieldType.IsArray) field.SetValue(controller, Array.CreateInstance(field.FieldType.GetElementType(), 0));
				else if (typeof(Component).IsAssignableFrom(field.FieldType)) field.SetValue(controller, Child(controller.gameObject, field.Name).AddComponent(field.FieldType));
			}
			return controller;
		}

		/// <summary>Builds the scenes the test names as their levels load.</summary>
		static void BuildScenes(Dictionary<Scene, Action> scenes) {
			// The level index is cast to Scene, so each Scene value must match its level number. A
			// level missing from the dictionary loads with nothing built, and the screen's
			// controller variable stays null.
			new GameObject("levels").AddComponent<JobUiTests.SceneBuilder>().build = level => {
				Action build;
				if (scenes.TryGetValue((Scene)level, out build)) build();
			};
		}

		// ---- B2 main menu

		/// <summary>The main menu as its scene holds it, with the mission loading screen among its persistent objects.</summary>
		static MainMenuSceneController MainMenu(GameObject loadingScreen) {
			// The root starts inactive so that every field below is set before the controller's
			// Awake and Start run, at SetActive(true) at the end.
			GameObject root = new GameObject("MainMenu");
			root.SetActive(false);
			// Lists the loading screen as a persistent object parented to the menu root. The
			// tutorial test later reaches it through GetPersistentObjectComponent.
			root.AddComponent<PersistentSceneObjects>().persistentObjects = new List<PersistentSceneObject> {
				new PersistentSceneObject { prefab = loadingScreen, parentObject = root } };
			root.AddComponent<SceneTurntableController>();
			MainMenuSceneController menu = root.AddComponent<MainMenuSceneController>();
			menu.gestureController = Child<SwipeGestureController>(root);
			menu.InboxCountLabel = Child<UILabel>(root);
			menu.InboxButton = Child(root, "inbox");
			// Starts hidden, so the activeSelf check in the test proves the menu turned it on
			// after counting the inbox.
			menu.InboxButton.SetActive(false);
			root.SetActive(true);
			return menu;
		}

		[Fact]
		public void TheMainMenuPromptsANewPlayerToTheTutorialAndItsButtonsOpenTheirScreens() {
			using (Loopback game = new Loopback()) {
				// The inactive "assets" parent keeps the loading screen prefab from starting as a
				// live object. Only the menu's persistent-object handling brings it into the
				// scene.
				GameObject assets = new GameObject("assets");
				assets.SetActive(false);
				GameObject loadingScreen = Child(assets, "MinigameLoadingScreen");
				// The tag marks the prefab as a persistent scene object.
				loadingScreen.tag = "PersistentSceneObject";
				MinigameLoadingScreenController loading = loadingScreen.AddComponent<MinigameLoadingScreenController>();
				loading.loadingScreen = Child<UIPanel>(loadingScreen);
				// Hidden at first, so the later activeSelf check shows that starting the tutorial
				// mission switched the panel on.
				loading.loadingScreen.gameObject.SetActive(false);

				MainMenuSceneController menu = null;
				// The lambda fills menu when the main menu level loads. menu is null until then.
				BuildScenes(new Dictionary<Scene, Action> { { Scene.MainMenu, () => menu = MainMenu(loadingScreen) } });
				SceneModel arrived = null;
				// Records the model of the last scene whose transition-in finished. The store and
				// mission-select steps wait on its type.
				Action<SceneModel> onArrived = m => arrived = m;
				SceneTransitionManager.SceneTransitionInFinishedCallback += onArrived;
				// The callback is a static event. The finally block removes it so later tests'
				// transitions don't write into this test's variable.
				try {
					// Each entry clears popups, pushes the main menu again and waits for the
					// tutorial prompt. The prompt returns on every entry because the tutorial
					// mission is still unplayed until the last step.
					Func<StandardPopupDataModel> enterMenu = () => {
						PopupManager.HideAllPopups();
						SceneTransitionManager.PushToScene(Scene.MainMenu, new MainMenuSceneModel(), false);
						RunUntil(() => PopupManager.CurrentPopupDM is StandardPopupDataModel, "tutorial prompt");
						return (StandardPopupDataModel)PopupManager.CurrentPopupDM;
					};

					// The player has not played the tutorial mission: its prompt shows, with the data model's text.
					StandardPopupDataModel prompt = enterMenu();
					Assert.Equal(new[] { "Welcome", "Tilt to steer, tap to attack.", "OK" }, new[] { prompt.title, prompt.message, prompt.leftLabel });
					// The label shows the two gifts the server's inbox holds, the same two the
					// inbox test lists.
					Assert.Equal("2", menu.InboxCountLabel.text);
					Assert.True(menu.InboxButton.activeSelf);

					// Hides the popup and then runs its action, the order a pressed popup button
					// follows, so the action sees no prompt still on top.
					PopupManager.Hide(prompt);
					menu.OnStore();
					RunUntil(() => arrived is StoreGachaSceneModel, "store");

					// Play asks for the kind of mission first; its choice opens the map.
					enterMenu();
					// The prompt is dismissed without an action so that OnPlay's choice popup
					// becomes the current one.
					PopupManager.HideAllPopups();
					menu.OnPlay();
					// OnPlay shows the choice popup in the same call; no frame has to pass.
					MissionChoicePopupModel choice = Assert.IsType<MissionChoicePopupModel>(PopupManager.CurrentPopupDM);
					Assert.Equal(Scene.MissionChoicePopupScene, choice.scene);
					PopupManager.Hide(choice);
					choice.continueAction();
					RunUntil(() => arrived is MissionSelectSceneModel, "mission select");

					// OK on the prompt starts the tutorial mission behind the loading screen.
					prompt = enterMenu();
					PopupManager.Hide(prompt);
					// The prompt's left action is its OK button.
					prompt.leftAction();
					// The scene switches to the minigame at once, before the mission request
					// completes.
					Assert.Equal(Scene.Minigame, SceneTransitionManager.GetCurrentScene());
					Assert.True(menu.GetComponent<PersistentSceneObjects>().GetPersistentObjectComponent<MinigameLoadingScreenController>().loadingScreen.gameObject.activeSelf);
					// Waits for the mission manager to have its enemy waves, by which time the
					// start request must have reached the server.
					RunUntil(() => Singleton<MissionManager>.Instance.EnemyWavesReady(), "tutorial mission start");
					Assert.Contains("/Mission/Start", game.Server.Calls);
					Assert.Equal(9999, Singleton<MissionManager>.Instance.missionDef.MissionId);
					// Waits until input is unblocked, so the minigame transition has finished
					// before the scene is torn down.
					RunUntil(() => !UICamera.IsBlockingInput(), "minigame pushed");
				} finally {
					SceneTransitionManager.SceneTransitionInFinishedCallback -= onArrived;
				}
			}
		}

		// ---- B4 character prep

		/// <summary>The turntable the main menu made, showing the player's character.</summary>
		static CharacterTurntableController MenuTurntable() {
			// The turntable is built active and tagged as a persistent object, like the one the
			// main menu leaves behind. It needs the Loopback session already open, because it
			// waits until it shows the current character.
			GameObject turntable = new GameObject("Turntable") { tag = "PersistentSceneObject" };
			CharacterTurntableController table = turntable.AddComponent<CharacterTurntableController>();
			// One proxy each for the character and its three gear slots, which the turntable fills
			// from the profile.
			table.characterProxy = Child<PrefabProxy>(turntable);
			table.meleeProxy = Child<PrefabProxy>(turntable);
			table.rangedProxy = Child<PrefabProxy>(turntable);
			table.armorProxy = Child<PrefabProxy>(turntable);
			RunUntil(() => table.CurrentVisibleCharacter != null, "menu turntable");
			return table;
		}

		/// <summary>A menu scene's root, with the menu turntable among its persistent objects.</summary>
		static GameObject MenuScene(string name, CharacterTurntableController turntable) {
			// The root stays inactive. Each caller adds its own controller and activates the root,
			// so the turntable is handed over before the controller wakes.
			GameObject root = new GameObject(name);
			root.SetActive(false);
			root.AddComponent<PersistentSceneObjects>().persistentObjects = new List<PersistentSceneObject> {
				new PersistentSceneObject { prefab = turntable.gameObject, parentObject = root } };
			root.AddComponent<SceneTurntableController>();
			return root;
		}

		/// <summary>The character prep scene: a child for each widget, icon and button its controller names.</summary>
		static CharacterPrepSceneController Prep(CharacterTurntableController turntable) {
			GameObject root = MenuScene("CharacterPrep", turntable);
			// The buy controller sits on the same root because the test drives the starter-bundle
			// purchase through GetComponent<StoreBuyController>() on the prep controller.
			root.AddComponent<StoreBuyController>();
			// Fill runs before the lines below, which then reach into the children it made:
			// widgets on the buttons, the two sides of pressToPlay, and the description button on
			// missionAffinity.
			CharacterPrepSceneController prep = Fill(root.AddComponent<CharacterPrepSceneController>());
			foreach (GameObject widget in new[] { prep.goButton, prep.unlockCharacterButton.gameObject, prep.unlockCharacterButton2.gameObject }) widget.AddComponent<UIWidget>();
			prep.pressToPlay.leftSided = Child<UIWidget>(prep.pressToPlay.gameObject).gameObject;
			prep.pressToPlay.rightSided = Child<UIWidget>(prep.pressToPlay.gameObject).gameObject;
			prep.missionAffinity.gameObject.AddComponent<ItemDescriptionButtonController>();
			// An empty audio list gives the audio controller nothing to play.
			prep.audioController.AudioDatas = new AudioData[0];
			// Each rarity frame is a component Fill created, so it needs its own Fill for its
			// fields.
			foreach (RarityController frame in new[] { prep.armorFrame, prep.meleeFrame, prep.rangedFrame }) Fill(frame);
			root.SetActive(true);
			return prep;
		}

		[Fact]
		public void TheCharacterPrepScreenShowsANewPlayersCharacterKeepsTheRequestsGoingAndOffersTheStarterBundle() {
			using (Loopback game = new Loopback()) {
				CharacterTurntableController table = MenuTurntable();
				CharacterPrepSceneController prep = null;
				BuildScenes(new Dictionary<Scene, Action> { { Scene.CharacterPrep, () => prep = Prep(table) } });
				// Mission 1 is the mission the prep screen prepares for.
				SceneTransitionManager.PushToScene(Scene.CharacterPrep, new CharacterPrepSceneModel { missionId = 1 }, false);
				// Waits for both the built scene and the current character's name, "Scout", to be
				// shown.
				RunUntil(() => prep != null && prep.characterName.text == "Scout", "prep screen");

				// A new player has nothing equipped: each profile change hangs the default weapons on the turntable
				// before the request calls back.
				Done("energon spent", cb => new ClientInventory().ConsumeCurrency(new ConsumeCurrencyRequest { CurrencyName = "energon", Amount = 1 }, cb));
				Done("next request", cb => Singleton<SessionManager>.Instance.DebugGiveCurrency(new ChangeCurrencyRequest { CurrencyName = "credits", Amount = 100 }, (e, r) => cb()));
				// The prep scene holds the same turntable object the menu made; it doesn't make a
				// new one.
				Assert.Same(table, prep.GetComponent<PersistentSceneObjects>().GetPersistentObjectComponent<CharacterTurntableController>());

				// The locked Bruiser is offered in the starter bundle, which a player with credits can buy.
				prep.OnTurntableRight();
				Assert.Equal("Bruiser", prep.characterName.text);
				Assert.True(prep.characterBundleButton.activeSelf);
				Assert.Equal("Starter Bundle", prep.characterBundleButtonLabel.text);
				// Buying goes through the store controller on the prep root and stops at a
				// confirmation priced at 50.
				prep.GetComponent<StoreBuyController>().OnBuy();
				RunUntil(() => PopupManager.CurrentPopupDM is ConfirmationPopupDataModel, "confirmation");
				Assert.Equal(50, ((ConfirmationPopupDataModel)PopupManager.CurrentPopupDM).Cost);
				PopupManager.HideAllPopups();

				// With 3000 credits, the first unlock button unlocks the Bruiser for its first price.
				Done("credits", cb => Singleton<SessionManager>.Instance.DebugGiveCurrency(new ChangeCurrencyRequest { CurrencyName = "credits", Amount = 2900 }, (e, r) => cb()));
				prep.OnUnlockCharacterPressed();
				// Unlocking first shows a standard popup, not a store confirmation. Its right
				// action confirms.
				StandardPopupDataModel unlock = Assert.IsType<StandardPopupDataModel>(PopupManager.CurrentPopupDM);
				PopupManager.Hide(unlock);
				unlock.rightAction();
				RunUntil(() => PopupManager.CurrentPopupDM is StandardPopupDataModel done && done.title == "UNLOCKED!", "unlocked");
				// Definition 2 becomes the current character once the unlock completes.
				Assert.Equal(2, game.Profile.CurrentCharacter.DefinitionId);
				Assert.Equal(0, game.Balance("credits"));
			}
		}

		// ---- B6 gear detail

		/// <summary>The gear scene: its stats panel, buttons and labels, and the list's button prefab.</summary>
		static GearDetailSceneController GearScreen(CharacterTurntableController turntable) {
			GameObject root = MenuScene("GearDetail", turntable);
			// The controller goes on before the children below, so it can be given its button
			// prefab and stats panel.
			GearDetailSceneController screen = root.AddComponent<GearDetailSceneController>();
			GameObject assets = Child(root, "assets");
			// The inactive assets child keeps the button prefab from waking. The screen copies it
			// for each listed piece.
			assets.SetActive(false);
			screen.gearButtonPrefab = Fill(Child<GearScrollButtonController>(assets));
			screen.gearButtonPrefab.gameObject.AddComponent<HolographicPrefabProxy>();
			Fill(screen.gearButtonPrefab.rarity);
			// Fill on the screen runs after gearButtonPrefab is set, so the prefab is kept.
			// gearStats, gearTable and the other fields get fresh children.
			Fill(screen);
			// One mod holder, matching the single GearMod1 each piece is given in the test.
			screen.gearStats.gearMods = new[] { Fill(Child<GearDetailModHolder>(root)) };
			// Four colours, one slot per value the stats panel may index.
			screen.gearStats.colors = new Color[4];
			Fill(Fill(screen.gearStats).rarity);
			root.SetActive(true);
			return screen;
		}

		[Fact]
		public void TheGearScreensListTheGearByRarityThenLevel() {
			using (Loopback game = new Loopback()) {
				// Two of every piece; the second one of each rarity-2 piece is upgraded to level 2.
				Done("credits", cb => Singleton<SessionManager>.Instance.DebugGiveCurrency(new ChangeCurrencyRequest { CurrencyName = "credits", Amount = 1000 }, (e, r) => cb()));
				// Called twice, so the inventory holds two copies of every piece.
				Done("gear", cb => Singleton<SessionManager>.Instance.DebugGiveEquipment(new AddAllEquipmentRequest(), (e, r) => cb()));
				Done("gear", cb => Singleton<SessionManager>.Instance.DebugGiveEquipment(new AddAllEquipmentRequest(), (e, r) => cb()));
				Func<Inventory> inventory = () => game.Profile.Inventory;
				// Last picks the second copy of each definition-2 piece, in map order. That copy
				// is the one upgraded.
				var upgrades = new Dictionary<ItemType, string> {
					{ ItemType.MeleeWeapon, inventory().MeleeWeaponMap.Values.Last(w => w.DefinitionId == 2).InstanceId },
					{ ItemType.RangedWeapon, inventory().RangedWeaponMap.Values.Last(w => w.DefinitionId == 2).InstanceId },
					{ ItemType.Armor, inventory().ArmorMap.Values.Last(a => a.DefinitionId == 2).InstanceId } };
				foreach (var upgrade in upgrades) {
					// One upgrade per gear kind, each waited for before the next.
					Done("upgrade", cb => InventoryHelpers.UpgradeGear(new UpgradeGearRequest { ItemId = upgrade.Value, ItemType = upgrade.Key }, 150, cb));
				}

				// Every piece carries one mod, as many as the screen has holders.
				Model.GearMods[9] = new ThriftDataModel.GearMod { Name = "Health", Type = "hpUnit", Amount = 5 };
				foreach (ThriftDataModel.WeaponMelee w in Model.WeaponsMelee.Values) w.GearMod1 = 9;
				foreach (ThriftDataModel.WeaponRanged w in Model.WeaponsRanged.Values) w.GearMod1 = 9;
				foreach (ThriftDataModel.Armor a in Model.Armor.Values) a.GearMod1 = 9;
				CharacterTurntableController turntable = MenuTurntable();
				GearDetailSceneController screen = null;
				BuildScenes(new Dictionary<Scene, Action> { { Scene.GearDetail, () => screen = GearScreen(turntable) } });
				// Each kind's rarity and level of a listed piece.
				var kinds = new Dictionary<GearDetailSceneModel, Func<string, string>> {
					{ new MeleeGearDetailSceneModel(), id => Model.WeaponsMelee[inventory().MeleeWeaponMap[id].DefinitionId].Rarity + "/" + inventory().MeleeWeaponMap[id].Level },
					{ new RangedGearDetailSceneModel(), id => Model.WeaponsRanged[inventory().RangedWeaponMap[id].DefinitionId].Rarity + "/" + inventory().RangedWeaponMap[id].Level },
					{ new ArmorGearDetailSceneModel(), id => Model.Armor[inventory().ArmorMap[id].DefinitionId].Rarity + "/" + inventory().ArmorMap[id].Level } };
				// Each kind pushes the same scene with a different model. The lambda paired with
				// the model reads a listed piece's rarity and level as "rarity/level".
				foreach (var kind in kinds) {
					// Clearing screen makes the wait below see the newly built scene, not the one
					// left by the previous kind.
					screen = null;
					SceneTransitionManager.PushToScene(Scene.GearDetail, kind.Key, false);
					// Four buttons means two copies each of two definitions. Waiting for input to
					// unblock lets the transition finish.
					RunUntil(() => screen != null && screen.gearTable.transform.childCount == 4 && !UICamera.IsBlockingInput(), "gear list");
					// The list is sorted by rarity, then level, both descending. The upgraded
					// rarity-2 copy "2/2" comes before its level-1 twin, and the rarity-1 pair
					// comes last.
					Assert.Equal(new[] { "2/2", "2/1", "1/1", "1/1" },
						screen.gearTable.GetComponentsInChildren<GearScrollButtonController>().Select(button => kind.Value(button.gearInstanceId)).ToArray());
					// The stats panel shows the mod's name and its amount with a plus sign.
					Assert.Equal(new[] { "Health", "+5" }, new[] { screen.gearStats.gearMods[0].statName.text, screen.gearStats.gearMods[0].statValue.text });
					// The character-specific holder stays hidden for all three gear kinds.
					Assert.False(screen.characterSpecificHolder.activeSelf);
				}
			}
		}

		// ---- B13 event screen and its rewards

		/// <summary>The event screen with four progress nodes, once it shows the player's progress.</summary>
		static EventUXSceneController EventScreen() {
			GameObject root = new GameObject("EventUX");
			root.SetActive(false);
			EventUXSceneController screen = root.AddComponent<EventUXSceneController>();
			// Four nodes set before Fill, which keeps them. The screen colours them by progress.
			screen.ProgressNodes = Enumerable.Range(0, 4).Select(i => Child<UISprite>(root)).ToArray();
			// Passed nodes take this colour, so the test can read node.color to see which ones are
			// passed.
			screen.PastProgressColor = Color.green;
			Fill(screen);
			root.SetActive(true);
			// Waits until the screen has read the player's progress and shown its main object.
			RunUntil(() => screen.MainEventUXObject.activeSelf, "event progress");
			return screen;
		}

		[Fact]
		public void TheEventScreensProgressAndRewardsListFollowTheThresholdsInOrder() {
			using (Loopback game = new Loopback()) {
				// Rewards at 50, 10 and 30 points; the player has 35.
				Model.EventPointRewards[1] = new[] { 50, 10, 30 }.Select(points => new ThriftDataModel.EventPointRewards {
					MinPoints = points, ProductType = ItemType.Currency, ProductId = 103, Quantity = 500 }).ToList();
				// The points are set on the server's profile. The screen reads them through the
				// session, not from the local model.
				game.Server.Player.Profile.UserStats.EventStats["eventPoints"] = "35";
				EventUXSceneController screen = EventScreen();

				// 10 and 30 passed, a quarter of the way from 30 to 50: 0.25 + 0.25 + 0.25 * 5 / 20.
				Assert.Equal(0.5625f, screen.ProgressBar.value, 4);
				// Only the first two nodes carry the passed colour.
				Assert.Equal(new[] { true, true, false, false }, screen.ProgressNodes.Select(node => node.color == Color.green).ToArray());

				// The rewards popup is built after the button press, so its controller finds the
				// request the button made.
				screen.OnProgressRewardsBUtton();
				GameObject popupRoot = new GameObject("EventRewardsPopup");
				popupRoot.SetActive(false);
				popupRoot.AddComponent<UIPanel>();
				EventRewardsPopupController popup = popupRoot.AddComponent<EventRewardsPopupController>();
				popup.rewardPrefab = new GameObject("row");
				// Rows are 100 high, the height the list uses to lay them out.
				popup.rewardPrefab.AddComponent<UIWidget>().height = 100;
				EventRewardScrollButton row = popup.rewardPrefab.AddComponent<EventRewardScrollButton>();
				// Each row's icon needs a collider like a real button, added after IconButton
				// builds it.
				row.itemIcon = IconButton(popup.rewardPrefab);
				row.itemIcon.gameObject.AddComponent<BoxCollider>();
				// The row prefab is filled before the popup, so Fill(popup) keeps the row as
				// rewardPrefab.
				Fill(row);
				Fill(popup);
				popupRoot.SetActive(true);
				// The title is set once the popup has read the rewards, so the rows exist after
				// this wait.
				RunUntil(() => popup.title.text == "REWARDS", "rewards list");
				EventRewardScrollButton[] rows = Enumerable.Range(0, popup.GetItemCount()).Select(i => popup.GetItem(i).GetComponent<EventRewardScrollButton>()).ToArray();
				// The list runs in ascending order, 10, 30, 50, whatever order the model holds.
				Assert.Equal(new[] { "10", "30", "50" }, rows.Select(r => r.itemPointReq.text).ToArray());
				// Only the thresholds at or below the 35 points show their completed mark.
				Assert.Equal(new[] { true, true, false }, rows.Select(r => r.completedObjects.activeSelf).ToArray());
			}
		}

		// ---- B11 energon recharge

		[Fact]
		public void TheEnergonPopupOffersARefillToBuyAndOnceOneIsOwnedUsesIt() {
			using (Loopback game = new Loopback()) {
				// Spending 3 leaves 7 of the 10 a full bar holds.
				Done("energon spent", cb => new ClientInventory().ConsumeCurrency(new ConsumeCurrencyRequest { CurrencyName = "energon", Amount = 3 }, cb));
				// A refill the server does not hold is refused, and the caller still gets its answer.
				Done("refill refused", cb => InventoryHelpers.ConsumeCurrency(new ConsumeCurrencyRequest { CurrencyName = "energonFull", Amount = 1 }, cb));
				PopupManager.HideAllPopups();
				// What the character prep screen shows for a mission that needs all ten.
				PopupManager.Show(new EnergonRechargePopupModel(10f));
				GameObject root = new GameObject("EnergonRechargePopup");
				root.SetActive(false);
				EnergonRechargePopupController popup = root.AddComponent<EnergonRechargePopupController>();
				popup.UseButton = Child(root, "use");
				popup.AddButton = Child(root, "add");
				popup.PriceLabel = Child<UILabel>(root);
				popup.ItemCountLabel = Child<UILabel>(root);
				popup.Message = Child<UILabel>(root);
				popup.TimeRemainLabel = Child<UILabel>(root);
				popup.ItemCountBg = Child<UISprite>(root);
				popup.AudioController = Child<UISceneAudioController>(root);
				// An empty audio list gives the popup nothing to play.
				popup.AudioController.AudioDatas = new AudioData[0];
				popup.VideoAdPanel = Child(root, "video");
				popup.LoadingSpinner = Child(root, "spinner");
				root.SetActive(true);
				// One frame lets the controller fill its labels from the shown model.
				FrameLoop.Step();

				// No refill owned: buy one for the store's price; the wait for three energon counts down.
				Assert.Equal(new[] { "X0", "Purchase Energon Refill", "10" }, new[] { popup.ItemCountLabel.text, popup.Message.text, popup.PriceLabel.text });
				Assert.Equal(new[] { false, true }, new[] { popup.UseButton.activeSelf, popup.AddButton.activeSelf });
				// Only the prefix is compared, because the countdown keeps ticking between frames.
				Assert.StartsWith("Next play in: 00:2", popup.TimeRemainLabel.text);
				// The spinner hides once the check for a video ad is done. The panel stays hidden
				// when there is none.
				RunUntil(() => !popup.LoadingSpinner.activeSelf, "video check");
				Assert.False(popup.VideoAdPanel.activeSelf);

				// The refill is priced in the bank's currency: the confirmation shows the bank's balance,
				// too short, so its button adds more through the bank page.
				popup.OnAddButton();
				RunUntil(() => PopupManager.CurrentPopupDM is ConfirmationPopupDataModel, "confirmation");
				ConfirmationPopupDataModel confirm = (ConfirmationPopupDataModel)PopupManager.CurrentPopupDM;
				// Currency 0 with a balance of 0 against a cost of 10: the player can't pay.
				Assert.Equal(new[] { 0, 0, 10 }, new[] { confirm.CurrencyId, confirm.Balance, confirm.Cost });
				// The confirmation controller is built after its model is current, and reads it on
				// the next frame.
				ConfirmationPopupSceneController confirmation = Confirmation();
				FrameLoop.Step();
				Assert.Equal(new[] { "Not Enough Coins", "ADD MORE" }, new[] { confirmation.TitleLabel.text, confirmation.RightButtonLabel.text });
				// With the balance too short, the purchase button opens the bank page instead of
				// buying.
				confirmation.OnPurchaseButton();
				PopupManager.Hide(Assert.IsType<BankPagePopupDataModel>(PopupManager.CurrentPopupDM));
				// Hiding the bank page leaves only the energon popup open.
				Assert.Equal(1, PopupManager.PopupCount);

				// A refill arrives (here from the debug panel): the popup turns to using it.
				Done("refill given", cb => Singleton<SessionManager>.Instance.DebugGiveCurrency(new ChangeCurrencyRequest { CurrencyName = "energonFull", Amount = 1 }, (e, r) => cb()));
				// The labels change after the grant with no frame stepped, so the popup updates on
				// the profile change itself. The time label turns blank.
				Assert.Equal(new[] { "X1", "Energon Refill", "  " }, new[] { popup.ItemCountLabel.text, popup.Message.text, popup.TimeRemainLabel.text });
				Assert.Equal(new[] { true, false }, new[] { popup.UseButton.activeSelf, popup.AddButton.activeSelf });

				popup.OnUseButton();
				// Using the refill closes the popup at once. The server call completes later.
				Assert.Equal(0, PopupManager.PopupCount);
				RunUntil(() => game.Balance("energonFull") == 0, "refill used");
				// The refill restores the full 10 on both the local profile and the server's copy.
				Assert.Equal(10, game.Profile.CurrentEnergon());
				Assert.Equal(10, game.Server.Player.Profile.CurrentEnergon());
			}
		}

		/// <summary>The confirmation popup with its labels, its button's label and a currency icon.</summary>
		static ConfirmationPopupSceneController Confirmation() {
			// The labels are the fields the popup fills. The single icon slot covers currency 0.
			GameObject root = new GameObject("ConfirmationPopup");
			root.SetActive(false);
			ConfirmationPopupSceneController popup = root.AddComponent<ConfirmationPopupSceneController>();
			popup.TitleLabel = Child<UILabel>(root);
			popup.NameLabel = Child<UILabel>(root);
			popup.BalanceLabel = Child<UILabel>(root);
			popup.CostLabel = Child<UILabel>(root);
			// The button label is nested under its own button object, as the popup's layout holds
			// it.
			popup.RightButtonLabel = Child<UILabel>(Child(root, "right button"));
			popup.Icons = new[] { Child<ItemIcon>(root).gameObject };
			root.SetActive(true);
			return popup;
		}

		// ---- B2 bottom HUD

		[Fact]
		public void TheBottomHudShowsTheBankBalanceAndEachCurrencyWithItsIconAndFollowsTheProfile() {
			using (Loopback game = new Loopback()) {
				GameObject root = new GameObject("BottomHUD");
				root.SetActive(false);
				BottomHUDController hud = root.AddComponent<BottomHUDController>();
				// Five entries, one per currency the HUD lists, each holding a label and an icon
				// it finds with GetComponentInChildren.
				hud.CurrencyList = Enumerable.Range(0, 5).Select(i => {
					GameObject entry = Child(root, "currency " + i);
					Child<UILabel>(entry);
					Child<ItemIcon>(entry);
					return entry;
				}).ToArray();
				root.SetActive(true);
				// One frame lets the HUD fill its entries before the grant.
				FrameLoop.Step();
				// The alloy arrives after the HUD is live, so the 12 in the third entry shows the
				// HUD following profile updates.
				Done("alloy", cb => Singleton<SessionManager>.Instance.DebugGiveCurrency(new ChangeCurrencyRequest { CurrencyName = "alloy", Amount = 12 }, (e, r) => cb()));
				// The icons load over several frames. The check below reads their prefabs only
				// once all five are done.
				RunUntil(() => hud.CurrencyList.All(e => e.GetComponentInChildren<ItemIcon>().loadingCompleted), "icons");

				Assert.Equal(new[] { "0", "0", "12", "0", "0" }, hud.CurrencyList.Select(e => e.GetComponentInChildren<UILabel>().text));
				// Unity appends "(Clone)" to the names of instantiated copies. It is stripped to
				// compare against the icon prefab names.
				Assert.Equal(new[] { "icon_coins", "icon_credits", "icon_alloy", "icon_circuit", "icon_core" },
					hud.CurrencyList.Select(e => e.GetComponentInChildren<PrefabProxy>().Prefab.name.Replace("(Clone)", "")));
			}
		}

		// ---- B8 store

		[Fact]
		public void ABoostFromTheBoostStoreIsBoughtOnceAndBuyingItAgainShowsItIsOwned() {
			using (Loopback game = new Loopback()) {
				// 2500 credits, and the 500 left after buying shows the boost cost 2000.
				Done("credits", cb => Singleton<SessionManager>.Instance.DebugGiveCurrency(new ChangeCurrencyRequest { CurrencyName = "credits", Amount = 2500 }, (e, r) => cb()));
				StoreBuyController store = new GameObject("store").AddComponent<StoreBuyController>();
				bool? bought = null;
				// Single throws unless exactly one store item belongs to the boost store set. The
				// callback records whether the purchase succeeded.
				store.SetStoreItem(Model.Store.Values.Single(i => i.SetId == Model.Config.BoostStoreId), ok => bought = ok);
				store.OnBuy();
				ConfirmationPopupDataModel confirm = Assert.IsType<ConfirmationPopupDataModel>(PopupManager.CurrentPopupDM);
				PopupManager.Hide(confirm);
				// Hidden first, then confirmed, as the popup's button would do it.
				confirm.ConfirmAction();
				RunUntil(() => bought != null, "purchase");
				Assert.True(bought.Value);
				Assert.Equal(new[] { 500, 1 }, new[] { game.Balance("credits"), game.Balance("energonBoostInf") });

				// The call count is taken before the second purchase, to show that buying an owned
				// boost never reaches the server.
				int calls = game.Server.Calls.Count;
				store.OnBuy();
				StandardPopupDataModel owned = Assert.IsType<StandardPopupDataModel>(PopupManager.CurrentPopupDM);
				// The message comes from the item's tag text in the data model.
				Assert.Equal(new[] { "Already purchased!", "Infinite Energon is already yours." }, new[] { owned.title, owned.message });
				Assert.Equal(calls, game.Server.Calls.Count);

				// Without a tag text for the item, the popup says so in its own words.
				PopupManager.Hide(owned);
				// With the tag texts cleared, the popup falls back to its own generic message.
				Model.AscBonus.Clear();
				store.OnBuy();
				Assert.Equal("You already own this item.", Assert.IsType<StandardPopupDataModel>(PopupManager.CurrentPopupDM).message);
			}
		}

		// ---- B9 bank page

		[Fact]
		public void AStoreItemPricedInTheBankCurrencyLeadsToTheBankPageWhichShowsTheUnpaidBalanceAndSellsNothing() {
			using (Loopback game = new Loopback()) {
				// The count taken here shows that the whole path, through the bank page and its
				// close, sends nothing to the server.
				int calls = game.Server.Calls.Count;
				StoreBuyController store = new GameObject("store").AddComponent<StoreBuyController>();
				// Store item 1 is priced in coins, the bank's currency.
				store.SetStoreItem(Model.Store[1]);
				store.OnBuy();
				RunUntil(() => PopupManager.CurrentPopupDM is ConfirmationPopupDataModel, "confirmation");
				ConfirmationPopupDataModel confirm = (ConfirmationPopupDataModel)PopupManager.CurrentPopupDM;
				Assert.Equal(new object[] { "Coins", 0, 10 }, new object[] { confirm.CurrencyName, confirm.Balance, confirm.Cost });

				// Short of coins, the confirmation's ADD MORE opens the bank page.
				PopupManager.Hide(confirm);
				// The second action is ADD MORE, the choice shown when the balance is short.
				confirm.SecondAction();
				BankPagePopupDataModel page = Assert.IsType<BankPagePopupDataModel>(PopupManager.CurrentPopupDM);
				Assert.Equal(Scene.BankPage, page.scene);
				bool closed = false;
				// Set on the page model so the close button can be seen to call it.
				page.CloseCallback = () => closed = true;

				GameObject root = new GameObject("BankPage");
				root.SetActive(false);
				root.AddComponent<UIPanel>();
				BankPageController bank = root.AddComponent<BankPageController>();
				bank.ScrollView = Child<UIScrollView>(root).gameObject;
				bank.ScrollViewContainer = Child<UIWidget>(root).gameObject;
				bank.DisabledText = Child<UILabel>(root);
				bank.UserNameLabel = Child<UILabel>(root);
				bank.CurrentBalanceLabel = Child<UILabel>(root);
				bank.overlay = Child<UISprite>(root);
				// These fields are set by name through reflection, each getting a plain child.
				foreach (string name in new[] { "FrontGround", "ResultPopup", "SuccessResult", "FailResult", "FyberAd", "LoadingSpinner" }) {
					typeof(BankPageController).GetField(name).SetValue(bank, Child(root, name));
				}
				root.SetActive(true);
				FrameLoop.Step();
				// The spinner hides once the check for a video ad is done, and the ad object stays
				// hidden.
				RunUntil(() => !bank.LoadingSpinner.activeSelf, "video check");
				// The balance label shows the player's coins, still 0.
				Assert.Equal("Current Balance: 0", bank.CurrentBalanceLabel.text);
				Assert.Equal("Stand-in Player", bank.UserNameLabel.text);
				Assert.Equal(0, bank.ScrollView.transform.childCount); // the bank stand-in sells no coin packs
				Assert.False(bank.FyberAd.activeSelf);

				// Closing runs the page's callback and clears every popup, the confirmation
				// included.
				bank.OnCloseButton();
				Assert.True(closed);
				Assert.Equal(0, PopupManager.PopupCount);
				Assert.Equal(calls, game.Server.Calls.Count);
				// No refill was granted while the page was open.
				Assert.Equal(0, game.Balance("energonFull"));
			}
		}

		// ---- B10 gacha

		[Fact]
		public void AGachaSpinHandsTheRevealScreenThePrizeAndTheBonusTheServerGave() {
			using (Loopback game = new Loopback()) {
				Done("credits", cb => Singleton<SessionManager>.Instance.DebugGiveCurrency(new ChangeCurrencyRequest { CurrencyName = "credits", Amount = 1500 }, (e, r) => cb()));
				SceneModel arrived = null;
				Action<SceneModel> onArrived = m => arrived = m;
				SceneTransitionManager.SceneTransitionInFinishedCallback += onArrived;
				try {
					GachaOfferBuyController offer = new GameObject("offer").AddComponent<GachaOfferBuyController>();
					// Offer 1 priced in credits: 1000 against the 1500 given.
					offer.Initialize(Model.GachaOffers[1]);
					offer.OnBuyButtonClick();
					ConfirmationPopupDataModel confirm = Assert.IsType<ConfirmationPopupDataModel>(PopupManager.CurrentPopupDM);
					Assert.Equal(Scene.GachaConfirmationPopupScene, confirm.scene);
					// The confirmation shows three bucket items, the pool the spin draws from.
					Assert.Equal(new[] { 1500, 1000, 3 }, new[] { confirm.Balance, confirm.Cost, confirm.BucketItems.Length });
					PopupManager.Hide(confirm);
					confirm.ConfirmAction();
					// Confirming spins on the server and moves to the reveal scene. Its model
					// carries the results.
					RunUntil(() => arrived is GachaRevealSceneModel, "gacha reveal");
				} finally {
					SceneTransitionManager.SceneTransitionInFinishedCallback -= onArrived;
				}

				GachaRevealSceneModel reveal = (GachaRevealSceneModel)arrived;
				Inventory inventory = game.Profile.Inventory;
				// Exactly one prize id across the three lists. Single throws on none or several.
				string prize = reveal.meleeIds.Concat(reveal.rangedIds).Concat(reveal.techIds).Single();
				// The prize is already in the local inventory when the reveal arrives.
				Assert.True(inventory.MeleeWeaponMap.ContainsKey(prize) || inventory.RangedWeaponMap.ContainsKey(prize) || inventory.ArmorMap.ContainsKey(prize));
				GachaExtraItem bonus = Assert.Single(reveal.bonusItems);
				// The bonus the server added to the spin: item 102, amount 1.
				Assert.Equal(new[] { 102, 1 }, new[] { bonus.ItemId, bonus.Amount });
				// 1500 less the 1000 price.
				Assert.Equal(500, game.Balance("credits"));
				Assert.Equal(1, game.Balance("energonFull"));
			}
		}

		// ---- B7 inventory, inbox, leaderboard

		/// <summary>Gives each object field the component serializes that is still unset a child object holding one, as its scene does.</summary>
		static T Wire<T>(T component) where T : Component {
			// Walks from the runtime type up through its base classes, stopping before
			// MonoBehaviour. DeclaredOnly reads each level's own fields once, so no field is
			// handled twice.
			for (Type t = component.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Takes public fields and private ones marked [SerializeField], the fields
					// Unity shows in the editor. Fields already set keep their value.
					if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || f.GetValue(component) != null) continue;
					// GameObject and Transform fields get a named child. A component field gets a
					// child holding that component. Other fields are left alone.
					if (f.FieldType == typeof(GameObject)) f.SetValue(component, Child(component.gameObject, f.Name));
					else if (f.FieldType == typeof(Transform)) f.SetValue(component, Child(component.gameObject, f.Name).transform);
					else if (f.FieldType.IsSubclassOf(typeof(Component))) f.SetValue(component, Child(component.gameObject, f.Name).AddComponent(f.FieldType));
				}
			}
			return component;
		}

		static T Field<T>(object o, string name) {
			// Reads a non-public instance field through the object's runtime type. A private field
			// declared on a base class isn't found this way.
			return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
		}

		/// <summary>Presses a button of the overlay menu that opens the scene, which is built as its level loads.</summary>
		static T OpenFromOverlay<T>(Scene scene, Func<T> build, Action<OverlayMenuController> press) where T : Component {
			T opened = null;
			// The builder runs when the level for the scene loads, then opened is set and the wait
			// below ends.
			BuildScenes(new Dictionary<Scene, Action> { { scene, () => opened = build() } });
			GameObject overlay = new GameObject("overlay");
			overlay.AddComponent<UIPanel>();
			OverlayMenuController menu = overlay.AddComponent<OverlayMenuController>();
			// The overlay menu needs its fade object and back button before a button press can
			// start a transition.
			menu.fade = Child(overlay, "fade");
			menu.mainBackButton = Child<BackButton>(overlay);
			press(menu);
			// The scene's name labels the wait in any timeout message.
			RunUntil(() => opened != null, scene.ToString());
			return opened;
		}

		/// <summary>The Inventory scene: its table, a header prefab and a row prefab of three cells.</summary>
		static InventorySceneController Inventory() {
			GameObject assets = new GameObject("assets");
			assets.SetActive(false);
			// The header prefab sits under the inactive assets parent, so copies made from it wake
			// only where the table places them.
			InventoryCategory header = Wire(Child<InventoryCategory>(assets));
			InventoryRow row = Child<InventoryRow>(assets);
			// Each row has three cells. The controller fills as many as it has items for and hides
			// the rest.
			row.rowItems = Enumerable.Range(0, 3).Select(i => {
				GameObject cell = Child(row.gameObject, "cell " + i);
				InventoryItem item = cell.AddComponent<InventoryItem>();
				item.ItemName = Child<UILabel>(cell);
				// The count label sits under a badge object. The test reads the badge's activeSelf
				// to see whether a count is shown.
				item.ItemCount = Child<UILabel>(Child(cell, "badge"));
				item.ItemIcon = IconButton(cell);
				return item;
			}).ToArray();

			GameObject root = new GameObject("Inventory");
			root.SetActive(false);
			root.AddComponent<UIPanel>();
			InventorySceneController inventory = root.AddComponent<InventorySceneController>();
			// The table receives header and row copies, and the test reads them back in order from
			// its children.
			inventory.table = Child<UITable>(root);
			inventory.categoryPrefab = header;
			inventory.rowPrefab = row;
			root.SetActive(true);
			return inventory;
		}

		[Fact]
		public void TheInventoryOpensFromTheMenuAndListsTheItemsByKindWithThePlayersCounts() {
			using (Loopback game = new Loopback()) {
				InventorySceneController inventory = OpenFromOverlay(Scene.Inventory, Inventory, menu => menu.InventoryButtonPressed());
				// Waits for the first rows, then grants credits while the screen is open.
				RunUntil(() => inventory.table.children.Count > 0, "inventory rows");

				// Credits arrive while the screen is open: it shows them.
				Done("credits", cb => Singleton<SessionManager>.Instance.DebugGiveCurrency(new ChangeCurrencyRequest { CurrencyName = "credits", Amount = 1500 }, (e, r) => cb()));
				// Gives a cell's name, plus its count when the badge is shown: "Energon 10" has a
				// count, while "Coins" shows none.
				Func<InventoryItem, string> cell = c => c.ItemName.text + (c.ItemCount.transform.parent.gameObject.activeSelf ? " " + c.ItemCount.text : "");
				// Headers are marked "# " and rows join their visible cells. Currencies come
				// before boosts, in rows of up to three, and "Credits 1500" shows the grant
				// reached the open screen.
				Assert.Equal(new[] { "# Currency", "Coins, Energon 10, Energon Refill", "Credits 1500, Stars, Scrap", "Alloy, Circuits, Power Cores", "# Boost", "Blue Spark, Green Spark, Red Spark", "Infinite Energon" },
					inventory.table.children.Select(t => t.GetComponent<InventoryCategory>() != null ? "# " + t.GetComponent<InventoryCategory>().categoryName.text
						: string.Join(", ", t.GetComponent<InventoryRow>().rowItems.Where(c => c.gameObject.activeSelf).Select(cell))));
			}
		}

		/// <summary>The Inbox scene: its pooled table in a scroll view, and the row prefab with the labels, icon and claim button it gives each gift.</summary>
		internal static InboxSceneController Inbox() {
			GameObject assets = new GameObject("assets");
			assets.SetActive(false);
			GameObject row = Child(assets, "row");
			// Rows are 100 high, the height the pooled table uses to place them.
			row.AddComponent<UIWidget>().height = 100;
			InboxItemController prefab = row.AddComponent<InboxItemController>();
			// The icon is built before Wire, so Wire keeps it and fills the row's other fields.
			prefab.ItemIconWidget = IconButton(row);

			GameObject root = new GameObject("Inbox");
			root.SetActive(false);
			root.AddComponent<UIPanel>();
			InboxSceneController inbox = root.AddComponent<InboxSceneController>();
			inbox.scrollView = root.AddComponent<UIScrollView>();
			// The pooled table is what Rows searches for item controllers.
			inbox.table = Child<UIPoolTable>(root);
			inbox.rowPrefab = Wire(prefab);
			root.SetActive(true);
			return inbox;
		}

		/// <summary>
		/// Looks up the rows live each time, so it reflects the table after claims remove rows.
		/// </summary>
		internal static InboxItemController[] Rows(InboxSceneController inbox) {
			return inbox.table.GetComponentsInChildren<InboxItemController>();
		}

		[Fact]
		public void TheInboxListsTheGiftsAClaimTakesOneOffAndGrantsItAndAGiftTheServerDoesNotHoldIsRefused() {
			using (Loopback game = new Loopback()) {
				InboxSceneController inbox = OpenFromOverlay(Scene.Inbox, Inbox, menu => menu.OnInbox());
				RunUntil(() => Rows(inbox).Length == 2, "inbox rows");
				Assert.Equal(new[] { "Credits x5000", "Energon Refill x1" }, Rows(inbox).Select(r => r.ItemNameQuantityLabel.text));

				// Claiming the credits gift removes its row and grants 5000 once the server
				// agrees.
				Rows(inbox)[0].OnClaim();
				RunUntil(() => Rows(inbox).Length == 1, "claimed gift off the list");
				Assert.Equal("Energon Refill x1", Rows(inbox)[0].ItemNameQuantityLabel.text);
				Assert.Equal(5000, game.Balance("credits"));

				// The last gift, gone from the server (claimed elsewhere): refused, nothing granted.
				game.Server.Player.Profile.GiftInbox.Clear();
				Rows(inbox)[0].OnClaim();
				// The refusal comes as a textured popup.
				RunUntil(() => PopupManager.CurrentPopupDM is TexturedPopupSceneModel, "refusal");
				// Neither the local profile nor the server holds a refill afterwards.
				Assert.Equal(new[] { 0, 0 }, new[] { game.Balance("energonFull"), game.Server.Player.Profile.GetCurrencyCount("energonFull") });
				// The refused gift stays in the list.
				Assert.Single(Rows(inbox));
			}
		}

		/// <summary>A scroll view of the row prefab's rows, as the popup's lists are.</summary>
		static PerpetualScrollView ScrollView(GameObject parent, PerpetualScrollViewItem rowPrefab) {
			GameObject go = Child(parent, "scroll");
			go.AddComponent<UIPanel>();
			// The lists scroll vertically, one row under another.
			go.AddComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
			PerpetualScrollView view = go.AddComponent<PerpetualScrollView>();
			// The row prefab goes into the view's private field, which it copies for each item.
			UiTweenTests.Set(view, "_perpetualScrollViewItemPrefab", rowPrefab.gameObject);
			return view;
		}

		/// <summary>The leaderboard popup: the tier list with its "you" button, and the detail view with its rank rows and a reward slot.</summary>
		static LeaderBoardPopupController LeaderBoardPopup() {
			GameObject assets = new GameObject("assets");
			assets.SetActive(false);
			TierListItem tierRow = Wire(Child<TierListItem>(assets));
			// Tier rows are 300 by 60. The scroll view lays them out from these dimensions.
			UiTweenTests.Set(tierRow, "_dimensions", new Vector2(300f, 60f));
			RankListItem rankRow = Wire(Child<RankListItem>(assets));
			// Rank rows are 40 high, both as a widget and in the view's dimensions.
			rankRow.gameObject.AddComponent<UIWidget>().height = 40;
			UiTweenTests.Set(rankRow, "_dimensions", new Vector2(300f, 40f));

			GameObject root = new GameObject("LeaderBoardPopup");
			root.SetActive(false);
			LeaderBoardPopupController popup = root.AddComponent<LeaderBoardPopupController>();
			popup.tierController = Child<LeaderBoardTierController>(root);
			// The tier list and the detail view each get a scroll view of their own row prefab.
			UiTweenTests.Set(popup.tierController, "_scrollView", ScrollView(popup.tierController.gameObject, tierRow));
			UiTweenTests.Set(popup.tierController, "_youButton", Wire(Child<LeaderboardYouButton>(popup.tierController.gameObject)));
			popup.detailView = Child<LeaderBoardDetailViewController>(root);
			UiTweenTests.Set(popup.detailView, "_scrollView", ScrollView(popup.detailView.gameObject, rankRow));
			LeaderboardRewardView reward = Child<LeaderboardRewardView>(popup.detailView.gameObject);
			UiTweenTests.Set(reward, "_buttonController", IconButton(reward.gameObject));
			RarityController rarity = Child<RarityController>(reward.gameObject);
			// Empty rarity tables, so the reward's frame has no entries to choose from.
			rarity.rarityValues = new int[0];
			rarity.rarityFrames = new GameObject[0];
			UiTweenTests.Set(reward, "_rarityController", rarity);
			// The reward view is wired before it goes into the detail view's single reward slot.
			UiTweenTests.Set(popup.detailView, "_rewardViews", new[] { Wire(reward) });
			Wire(popup.detailView);
			// The detail view's LeaderBoardDetailView component is wired too. The tier() helper
			// reads its name and range labels.
			Wire(popup.detailView.GetComponent<LeaderBoardDetailView>());
			root.SetActive(true);
			return popup;
		}

		[Fact]
		public void TheLeaderboardPopupShowsThePlayersRankAndMovesThroughTheTiers() {
			using (Loopback game = new Loopback()) {
				LeaderBoardPopupController popup = null;
				BuildScenes(new Dictionary<Scene, Action> { { Scene.LeaderBoardPopupScene, () => popup = LeaderBoardPopup() } });
				// Finds the player's own row, the only rank row holding an entry. It returns null
				// while no such row is listed.
				Func<RankListItem> me = () => Field<PerpetualScrollView>(popup.detailView, "_scrollView").Items.Cast<RankListItem>().SingleOrDefault(r => r.LeaderboardEntry != null);
				// Joins the tier's name and range, such as "TIER 1 1 - 10".
				Func<string> tier = () => Field<UILabel>(popup.detailView.GetComponent<LeaderBoardDetailView>(), "_nameLabel").text + " "
					+ Field<UILabel>(popup.detailView.GetComponent<LeaderBoardDetailView>(), "_rangeLabel").text;
				Func<TierListItem[]> tiers = () => Field<PerpetualScrollView>(popup.tierController, "_scrollView").Items.Cast<TierListItem>().ToArray();

				// No points yet in the running event, so no rank: the popup opens on the tier the list highlights, rank 1's.
				EventScreen().OnLeaderboardButton();
				// With no points and so no rank, the popup opens on rank 1's tier without a player
				// row.
				RunUntil(() => popup != null && tier() == "TIER 1 1 - 10", "rank 1's tier");
				Assert.Null(me());
				// SendMessage calls OnTierClick by name, as the tier row's button would.
				tiers()[1].SendMessage("OnTierClick");
				RunUntil(() => tier() == "TIER 2 11 - 100", "second tier");
				PopupManager.HideAllPopups();

				// Points earned in the running event, on the server: the detail view opens on the player's row, highlighted, in the first tier.
				game.Server.Player.Profile.UserStats.EventStats["eventPoints"] = "42";
				// Cleared so the wait below sees the newly built popup.
				popup = null;
				EventScreen().OnLeaderboardButton();
				RunUntil(() => popup != null && me() != null, "the player's rank");
				// The player's row shows rank "1.", the name, the 42 points and the selected
				// background sprite.
				Assert.Equal(new[] { "1.", "Stand-in Player", "42", "LeaderBoard_List_Selected" }, new[] { Field<UILabel>(me(), "_rankLabel").text,
					Field<UILabel>(me(), "_userNameLabel").text, Field<UILabel>(me(), "_totalPointsLabel").text, Field<UISprite>(me(), "_backgroundSprite").spriteName });
				Assert.Equal("TIER 1 1 - 10", tier());
				// The next page from the player's row, before any count of entries has come, is the second tier.
				popup.detailView.OnRight();
				RunUntil(() => tier() == "TIER 2 11 - 100", "next page");
				popup.detailView.OnLeft();
				RunUntil(() => tier() == "TIER 1 1 - 10", "previous page");

				// The second tier chosen in the tier list, then "you" back to the player's.
				Assert.Equal(new[] { "1 - 10", "11 - 100" }, tiers().Select(t => Field<UILabel>(t, "_rangeLabel").text));
				tiers()[1].SendMessage("OnTierClick");
				RunUntil(() => tier() == "TIER 2 11 - 100", "second tier");
				// The second tier doesn't hold the player's row.
				Assert.Null(me());
				// The "you" button goes back to the tier holding the player's row.
				popup.tierController.SendMessage("OnYouButtonClick");
				RunUntil(() => tier() == "TIER 1 1 - 10" && me() != null, "the player's tier");
			}
		}

		// ---- C12 mission results

		/// <summary>An item icon with the button that describes it, as the panels' prefabs give it.</summary>
		static ItemDescriptionButtonController IconButton(GameObject parent) {
			// The texture, proxy and icon components sit on the same object as the description
			// button, which is the one returned.
			GameObject icon = Child(parent, "icon");
			icon.AddComponent<UITexture>();
			icon.AddComponent<PrefabProxy>();
			icon.AddComponent<ItemIcon>();
			return icon.AddComponent<ItemDescriptionButtonController>();
		}

		/// <summary>The results scene: its labels, buttons, a score panel prefab and the experience panel.</summary>
		static MissionCompleteSceneController Results() {
			GameObject assets = new GameObject("assets");
			assets.SetActive(false);
			GameObject scorePrefab = Child(assets, "ScorePanel");
			// The score panel is 100 high, for the results' panel layout.
			scorePrefab.AddComponent<UIWidget>().height = 100;
			ScorePanel score = scorePrefab.AddComponent<ScorePanel>();
			score.scoreLabel = Child<UILabel>(scorePrefab);
			score.softCurrencyLabel = Child<UILabel>(scorePrefab);
			score.boostLabel = Child<UILabel>(scorePrefab);
			score.creditsIconController = IconButton(scorePrefab);

			GameObject root = new GameObject("MissionResults");
			root.SetActive(false);
			// An empty persistent-object list: the results scene takes no turntable.
			root.AddComponent<PersistentSceneObjects>().persistentObjects = new List<PersistentSceneObject>();
			root.AddComponent<SceneTurntableController>();
			UISceneAudioController audio = root.AddComponent<UISceneAudioController>();
			audio.AudioDatas = new AudioData[0];
			MissionCompleteSceneController results = root.AddComponent<MissionCompleteSceneController>();
			results.audioController = audio;
			results.mainTextLabel = Child<UILabel>(root);
			// The main label is the only win-or-lose widget. It takes the win colour, which the
			// test checks.
			results.winLooseWidgets = new UIWidget[] { results.mainTextLabel };
			results.winColor = Color.green;
			// One panel, the score panel, which the results place under panelRoot.
			results.panels = new ResultsPanel[] { score };
			results.panelRoot = Child(root, "panels").transform;
			results.continueButton = Child<ButtonController>(root);
			results.continueButton2 = Child<ButtonController>(root);
			results.levelupButton = Child<ButtonController>(root);
			results.buyGearButton = Child<ButtonController>(root);
			results.buyController = Child<GachaOfferBuyController>(root);
			results.eventScorePanel = Child<EventScorePanel>(root);
			results.highScorePanel = Child(root, "highScore");

			ExperiencePanel exp = Child<ExperiencePanel>(root);
			// The experience bar fills at a speed of 1.
			exp.levelUpSpeed = 1f;
			exp.boostLabel = Child<UILabel>(exp.gameObject);
			exp.barFrontground = Child<UISprite>(exp.gameObject);
			CharacterNameXpController xp = exp.characterNameXpController = Child<CharacterNameXpController>(exp.gameObject);
			xp.characterName = Child<UILabel>(xp.gameObject);
			xp.characterXp = Child<UILabel>(xp.gameObject);
			xp.characterLevel = Child<UILabel>(xp.gameObject);
			xp.characterTier = Child<UILabel>(xp.gameObject);
			xp.currentExp = Child<UISprite>(xp.gameObject);
			xp.maxExp = Child<UISprite>(xp.gameObject);
			// The bar's width of 300 gives the full experience bar a size to fill toward.
			xp.maxExp.width = 300;
			results.expPanel = exp;
			root.SetActive(true);
			return results;
		}

		[Fact]
		public void TheResultsShowTheFinishedMissionsScoreCreditsAndExperienceAndLeadToTheLevelUp() {
			using (Loopback game = new Loopback()) {
				// Mission 1 played and finished on the server: one objective met, 6 kills, 10 blue sparks.
				Done("mission start", cb => Singleton<SessionManager>.Instance.StartMission(
					new ThriftProtocol.Mission.MissionStartRequest { MissionId = 1, CharacterId = game.Profile.CurrentCharacter.InstanceId }, (e, r) => cb()));
				ThriftProtocol.Mission.MissionFinishResponse finished = null;
				// Finishing reports one objective met, 6 kills and 10 blue sparks. The response
				// gives the success flag, the level-up flag and the xp.
				Singleton<SessionManager>.Instance.FinishMission(new ThriftProtocol.Mission.MissionFinishRequest(1) {
					PlayerStats = new ThriftProtocol.Mission.PlayerMissionStats { ObjectiveComplete = true, TotalKills = 6, BlueSparks = 10, EnemiesKilled = new List<int>() } },
					(e, r) => finished = r);
				RunUntil(() => finished != null, "mission finish");

				// What the minigame scene hands to the results.
				PlayerStatTracker stats = new GameObject("stats").AddComponent<PlayerStatTracker>();
				// The score the results show is read from this tracker, so it reads "1200".
				stats.levelScore = 1200;
				MissionCompleteSceneModel model = new MissionCompleteSceneModel {
					playerStats = stats, serverResponse = finished, mission = Model.Missions[1], missionSuccessful = finished.MissionSuccess,
					characterLevelUp = finished.LevelUp, xpGained = finished.XpGained, levelUpData = new CharacterLevelupStatsModel { startLevel = 1 } };
				MissionCompleteSceneController results = null;
				// The results scene is built when its level loads, then pushed with the finished
				// model.
				BuildScenes(new Dictionary<Scene, Action> { { Scene.MissionResults, () => results = Results() } });
				SceneTransitionManager.PushToScene(Scene.MissionResults, model, false);
				// Waits for the score panel to be placed and its credits label to finish counting
				// up to 10.
				RunUntil(() => results != null && results.GetComponentInChildren<ScorePanel>() != null
					&& results.GetComponentInChildren<ScorePanel>().softCurrencyLabel.text == "10", "credits tally");

				Assert.Equal("MISSION COMPLETE!", results.mainTextLabel.text);
				Assert.Equal(Color.green, results.mainTextLabel.color);
				ScorePanel score = results.panelRoot.GetComponentInChildren<ScorePanel>();
				Assert.Equal("1200", score.scoreLabel.text);
				// 6 kills and the win give 110 xp: the scout reaches level 2, so only the level-up button shows.
				Assert.True(finished.LevelUp);
				Assert.Equal(new[] { true, false, false, false }, new[] { results.levelupButton.gameObject.activeSelf,
					results.continueButton.gameObject.activeSelf, results.continueButton2.gameObject.activeSelf, results.buyGearButton.gameObject.activeSelf });
				CharacterNameXpController xp = results.expPanel.characterNameXpController;
				// The bar ends on level 2, showing 140 XP to reach level 3.
				RunUntil(() => xp.characterLevel.text == "LV. 2" && xp.characterXp.text == "140 XP  TO 3", "experience bar");
				Assert.Equal("Scout", xp.characterName.text);
				// The mission's success is logged in the analytics event list.
				Assert.Contains("MissionSuccess:1", OtherLevelsSDK.Events);

				// The level-up button opens the level-up stats scene. It sets the model's end
				// level and where the stats screen returns afterwards.
				results.OnLevelup();
				RunUntil(() => SceneTransitionManager.GetCurrentScene() == Scene.CharacterLevelupStats, "level-up stats");
				Assert.Equal(2, model.levelUpData.endLevel);
				// After the stats, the game returns to mission select, on mission 1.
				Assert.Equal(Scene.MissionSelect, model.levelUpData.popSceneOverride);
				Assert.Equal(1, ((MissionSelectSceneModel)model.levelUpData.popSceneModelOverride).lastMissionId);
				// Waits for the stats screen's transition to finish before the test ends.
				RunUntil(() => !UICamera.IsBlockingInput(), "level-up stats shown");
			}
		}
	}
}
