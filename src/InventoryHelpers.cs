/*
 * Forwards the screens' inventory changes to one shared ClientInventory, so every screen goes
 * through the same instance. LevelUpCharacter is the exception: it calls SessionManager directly.
 * It records the character's level before the request so the analytics event has the starting
 * level, and its callback runs only after an error-free reply.
 */
using System;
using ThriftProtocol.Equipment;

/// <summary>
/// The screens' way to change the inventory on the server; each callback runs as ClientInventory
/// runs it.
/// </summary>
public static class InventoryHelpers
{
	/// <summary>
	/// A single static instance serves every call from every screen.
	/// </summary>
	private static readonly ClientInventory inventory = new ClientInventory();

	public static void SetArmor(SetEquipmentRequest request, Action cb)
	{
		inventory.SetArmor(request, cb);
	}

	public static void SetMeleeWeapon(SetEquipmentRequest request, Action cb)
	{
		inventory.SetMeleeWeapon(request, cb);
	}

	public static void SetRangedWeapon(SetEquipmentRequest request, Action cb)
	{
		inventory.SetRangedWeapon(request, cb);
	}

	public static void UpgradeGear(UpgradeGearRequest request, int upgradeCost, Action cb)
	{
		inventory.UpgradeGear(request, upgradeCost, cb);
	}

	public static void SellGear(SellGearRequest request, Action cb)
	{
		inventory.SellGear(request, cb);
	}

	public static void EvolveCharacter(EvolveCharacterRequest request, Action cb)
	{
		inventory.EvolveCharacter(request, cb);
	}

	public static void UnlockCharacter(UnlockCharacterRequest request, Action cb)
	{
		inventory.UnlockCharacter(request, cb);
	}

	public static void ConsumeCurrency(ThriftProtocol.ConsumeCurrencyRequest request, Action cb)
	{
		inventory.ConsumeCurrency(request, cb);
	}

	public static void SelectCharacter(string characterInstanceId)
	{
		inventory.SelectCharacter(characterInstanceId);
	}

	/// <summary>
	/// ClientInventory has no level-up; cb runs only on success.
	/// </summary>
	public static void LevelUpCharacter(UpgradeGearRequest request, int cost, Action cb)
	{
		// The level is read before the request is sent, while it is still the pre-upgrade level.
		int startLevel = Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter.Level;
		Singleton<SessionManager>.Instance.LevelUpCharacter(request, (err, response) => {
			// On an error neither the analytics event nor cb runs, so the caller is never told of
			// the failure.
			if (err == null) {
				Singleton<TF2Analytics>.Instance.CharacterLevelUp(startLevel, request.ItemId);
				cb();
			}
		});
	}
}
