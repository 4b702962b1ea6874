/*
 * Rebuilds a scroll list of gear buttons from the model, keeps the pressed button in selected, and
 * drives the stats panel, turntable and price labels from it. Equip, upgrade and sell each go to
 * the server through the model or InventoryHelpers. They share model.waitingForServerChangeStatus:
 * a change is refused while it is above zero. Each reply callback hides its loading popup,
 * decrements the counter and refreshes the preview or the whole list.
 */
using System.Collections.Generic;
using ThriftProtocol;
using ThriftProtocol.Equipment;
using UnityEngine;

/// <summary>
/// The gear screen: lists the player's gear of the model's kind (armour, melee or ranged), shows the
/// pressed item on the stats panel and the turntable, and equips, unequips, upgrades or sells it.
/// The kind-specific work is the model's (GearDetailSceneModel subclasses).
/// </summary>
public class GearDetailSceneController : GameSceneController<GearDetailSceneModel>
{
	/// <summary>
	/// Passing rarities 1 through 5 makes the filter keep every rarity.
	/// </summary>
	private static readonly int[] AllRarities = new int[] { 1, 2, 3, 4, 5 };

	public GearDetailStatsContainer gearStats;
	public ButtonController equipButton;
	public UILabel equipButtonText;
	public GameObject characterSpecificHolder;
	public UILabel characterSpecificText;
	public UITable gearTable;
	public GearScrollButtonController gearButtonPrefab;
	public UILabel upgradeCostLabel;
	public UILabel sellPriceLabel;

	private CharacterTurntableController turntable;
	private readonly List<GearScrollButtonController> buttons = new List<GearScrollButtonController>();
	private GearScrollButtonController selected;

	private void Start()
	{
		turntable = GetComponent<PersistentSceneObjects>().GetPersistentObjectComponent<CharacterTurntableController>();
		// Refresh needs the model, so with no model the list is never built.
		Singleton<StartupManager>.Instance.Callback(() => {
			if (model == null) {
				return;
			}
			Refresh();
		});
	}

	/// <summary>
	/// Rebuilds the list from the profile, highlighting the equipped gear.
	/// </summary>
	private void Refresh()
	{
		model.Reset();
		// Whatever highlighted id the model holds after Reset is taken as the equipped one; the
		// loop below uses the same id to find the button to preview.
		model.currentlyEquippedLocalGearId = model.currentlyHighlightedGearId;
		model.FilterRarity(AllRarities);
		model.SortByRarityThenLevel();
		// The old buttons are destroyed and selected cleared first, so the list holds no
		// duplicates and selected never points at a destroyed button.
		foreach (GearScrollButtonController old in buttons) {
			Destroy(old.gameObject);
		}
		buttons.Clear();
		selected = null;
		for (int i = 0; i < model.ScrollListCount; i++) {
			GearScrollButtonController button = (GearScrollButtonController)Instantiate(gearButtonPrefab);
			button.transform.parent = gearTable.transform;
			button.transform.localScale = Vector3.one;
			button.parentSceneController = this;
			button.target = button.gameObject;
			button.functionName = "OnGearButtonPressed";
			model.SetButtonDetails(button, i);
			buttons.Add(button);
			// If no button matches the highlighted id, selected stays null and the panel gets the
			// model's default data below.
			if (button.gearInstanceId == model.currentlyHighlightedGearId) {
				selected = button;
			}
		}
		gearTable.Reposition();
		if (selected != null) {
			OnItemPreviewButtonPressed(selected);
		} else {
			model.UpdateSceneUIWithDefaultData(gearStats, equipButton, turntable, characterSpecificHolder);
		}
	}

	public void OnItemPreviewButtonPressed(GearScrollButtonController button)
	{
		selected = button;
		model.currentlyHighlightedGearId = button.gearInstanceId;
		model.UpdateSceneUIWithData(button, gearStats, equipButton, equipButtonText, turntable, characterSpecificHolder, characterSpecificText);
		// "N0" adds group separators and drops decimals, so 12500 shows as "12,500" under an
		// English culture.
		upgradeCostLabel.text = model.UpgradeCost(button).ToString("N0");
		sellPriceLabel.text = model.SellCost(button).ToString("N0");
	}

	private void OnEquipButtonPressed()
	{
		Equip(model.currentlyHighlightedGearId);
	}

	/// <summary>
	/// Unequipping puts the character's default gear back on.
	/// </summary>
	private void OnUnequipButtonPressed()
	{
		Equip(SharedConstants.DefaultGearId);
	}

	private void Equip(string gearInstanceId)
	{
		// A pending server change blocks this one until its callback has run.
		if (model.waitingForServerChangeStatus > 0) {
			return;
		}
		model.waitingForServerChangeStatus++;
		int loadingId = LoadingPopupManager.Show(0f, string.Empty);
		string characterId = Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter.InstanceId;
		// The callback re-previews the selected button so that the equip button and panel show the
		// new equipped state.
		model.SetGearInServer(gearInstanceId, characterId, () => {
			LoadingPopupManager.Hide(loadingId);
			model.waitingForServerChangeStatus--;
			model.currentlyEquippedLocalGearId = gearInstanceId;
			model.SetTurntableAnimationFlags(turntable);
			if (selected != null) {
				OnItemPreviewButtonPressed(selected);
			}
		});
	}

	private void OnUpgradeButtonPressed()
	{
		// With no selection the cost is -1. Any negative cost, from that or from the model, stops
		// the upgrade.
		int cost = selected != null ? model.UpgradeCost(selected) : -1;
		if (cost < 0 || model.waitingForServerChangeStatus > 0) {
			return;
		}
		model.waitingForServerChangeStatus++;
		int loadingId = LoadingPopupManager.Show(0f, string.Empty);
		// The button is captured so the callback updates the item that was upgraded, even if
		// another one is pressed meanwhile.
		GearScrollButtonController button = selected;
		// The old power is kept for the tween. A change from 120 to 135 animates between those
		// values, and an unchanged power plays nothing.
		int oldPower = model.currentPower;
		UpgradeGearRequest request = new UpgradeGearRequest { ItemId = button.gearInstanceId, ItemType = model.gearType };
		InventoryHelpers.UpgradeGear(request, cost, () => {
			LoadingPopupManager.Hide(loadingId);
			model.waitingForServerChangeStatus--;
			model.SetUpgradedDetails(button);
			OnItemPreviewButtonPressed(button);
			if (model.currentPower != oldPower) {
				gearStats.StartLevelUpTween(oldPower, model.currentPower);
				model.OnUpgradeSuccessful(turntable, button.gearInstanceId);
			}
		});
	}

	/// <summary>
	/// Asks before selling; gear worn by a character cannot be sold.
	/// </summary>
	private void OnSellButtonPressed()
	{
		if (selected == null || model.waitingForServerChangeStatus > 0) {
			return;
		}
		// A non-null result means some character wears this gear.
		if (model.EquippedOnCharacterInServer(selected.gearInstanceId) != null) {
			PopupManager.Show(StandardPopupDataModel.Ok("Cannot Sell", "Unequip this gear before selling it.", StandardPopupDataModel.StandarPopupType.Normal));
			return;
		}
		// The id is captured before the popup, so confirming sells the item shown when Sell was
		// pressed.
		string gearInstanceId = selected.gearInstanceId;
		PopupManager.Show(StandardPopupDataModel.Full("SELL GEAR", "Sell this gear for " + model.SellCost(selected).ToString("N0") + "?",
			"CANCEL", null, "SELL", () => Sell(gearInstanceId), StandardPopupDataModel.StandarPopupType.Normal));
	}

	private void Sell(string gearInstanceId)
	{
		model.waitingForServerChangeStatus++;
		int loadingId = LoadingPopupManager.Show(0f, string.Empty);
		SellGearRequest request = new SellGearRequest { ItemId = gearInstanceId, ItemType = model.gearType };
		// The analytics id is taken now: once sold, the gear is no longer in the profile.
		TF2Analytics.GearAnalyticsId analyticsId = new TF2Analytics.GearAnalyticsId(gearInstanceId, model.gearType == ItemType.Armor ? TF2Analytics.GearType.Armor
			: model.gearType == ItemType.MeleeWeapon ? TF2Analytics.GearType.Melee : TF2Analytics.GearType.Ranged);
		// The price is read now, before Refresh in the callback resets selected.
		int price = (int)model.SellCost(selected);
		InventoryHelpers.SellGear(request, () => {
			LoadingPopupManager.Hide(loadingId);
			model.waitingForServerChangeStatus--;
			Refresh();
			// The sale is reported only when the rebuilt list no longer holds the gear.
			if (!buttons.Exists(b => b.gearInstanceId == gearInstanceId)) {
				Singleton<TF2Analytics>.Instance.GearSell(analyticsId, price);
			}
		});
	}
}
