/*
 * Forwards equipment, gear, character and currency requests to the session manager, each with a
 * caller-supplied callback, and reports successful actions to analytics. The three equip methods
 * read the slot's currently equipped instance id from the user profile before the request goes
 * out, so the GearEquip event can carry both that id and the requested item id. When the callback
 * runs differs between methods. The equip, sell and consume calls always run it, and UpgradeGear
 * runs it before checking the error. EvolveCharacter and UnlockCharacter run it only when the
 * error is null.
 */
using UnityEngine;
using System;
using ThriftProtocol.Equipment;

public class ClientInventory
{
	/// <summary>
	/// Service call to set armor
	/// </summary>
	public void SetArmor (SetEquipmentRequest request, Action cb)
	{
		// Read before the service call, so the value reflects the profile as it was when the
		// request was made; GearEquip receives it as the previous item.
		var currentEquipmentInstanceId =  Singleton<UserProfileManager>.Instance.UserProfile.ArmorInstanceIdForCharacterInstanceId (request.CharacterInstanceId);

		Singleton<SessionManager>.Instance.SetEquipment(
			"Armor",
			request,
			( ThriftProtocol.Error err, SetEquipmentResponse response ) => {
				// Only the analytics event depends on success; cb below runs whether or not an
				// error came back.
				if ( err == null ) {
					var systemInstanceId = request.ItemInstanceId;
					Singleton<TF2Analytics>.Instance.GearEquip(currentEquipmentInstanceId, systemInstanceId, TF2Analytics.GearType.Armor, request.CharacterInstanceId ); 
				}
				cb();
			});
	}

	/// <summary>
	/// Service call to set melee weapon
	/// </summary>
	public void SetMeleeWeapon(SetEquipmentRequest request, Action cb)
	{
		// Same sequence as SetArmor, for the melee slot and GearType.Melee.
		var currentEquipmentInstanceId =  Singleton<UserProfileManager>.Instance.UserProfile.MeleeWeaponInstanceIdForCharacterInstanceId (request.CharacterInstanceId);
		
		Singleton<SessionManager>.Instance.SetEquipment(
			"MeleeWeapon",
			request,
			( ThriftProtocol.Error err, SetEquipmentResponse response ) => {
				if ( err == null ) {
					var systemInstanceId = request.ItemInstanceId;
					Singleton<TF2Analytics>.Instance.GearEquip(currentEquipmentInstanceId, systemInstanceId, TF2Analytics.GearType.Melee, request.CharacterInstanceId ); 
				}
				cb();
			});
	}
		
	/// <summary>
	/// Service call to set ranged weapon
	/// </summary>
	public void SetRangedWeapon(SetEquipmentRequest request, Action cb) {
		// Same sequence as SetArmor, for the ranged slot and GearType.Ranged.
		var currentEquipmentInstanceId =  Singleton<UserProfileManager>.Instance.UserProfile.RangedWeaponInstanceIdForCharacterInstanceId (request.CharacterInstanceId);

		Singleton<SessionManager>.Instance.SetEquipment(
			"RangedWeapon",
			request,
			( ThriftProtocol.Error err, SetEquipmentResponse response ) => {
				if ( err == null ) {
					var systemInstanceId = request.ItemInstanceId;
					Singleton<TF2Analytics>.Instance.GearEquip(currentEquipmentInstanceId, systemInstanceId, TF2Analytics.GearType.Ranged, request.CharacterInstanceId ); 
				}
				cb();
			});
	}

	/// <summary>
	/// Service call to upgrade gear
	/// </summary>
	public void UpgradeGear(UpgradeGearRequest request, int upgradeCost, Action cb)
	{
		Singleton<SessionManager>.Instance.UpgradeGear(
			request,
			( ThriftProtocol.Error err, UpgradeGearResponse response ) => {
				// Called before the error check, so the caller resumes on failure too, and before
				// the upgrade event is logged.
				cb();
				if ( err == null ) {
					var itemId = request.ItemId;
					// Item types other than the three matched below stay Unknown in the event.
					var inventoryType = TF2Analytics.GearType.Unknown;
					switch(request.ItemType) {
						case ThriftProtocol.ItemType.MeleeWeapon: 
							inventoryType = TF2Analytics.GearType.Melee;
							break;
						case ThriftProtocol.ItemType.RangedWeapon: 
							inventoryType = TF2Analytics.GearType.Ranged;
							break;
						case ThriftProtocol.ItemType.Armor: 
							inventoryType = TF2Analytics.GearType.Armor;
							break;
					}
					// The cost logged is the caller's upgradeCost argument, not a value read from
					// the response.
					Singleton<TF2Analytics>.Instance.GearUpgrade( itemId, inventoryType, upgradeCost);
				}
			});
	}

	/// <summary>
	/// Service call to evolve character
	/// </summary>
	public void EvolveCharacter(EvolveCharacterRequest request, Action cb)
	{
		Singleton<SessionManager>.Instance.EvolveCharacter(
			request,
			( ThriftProtocol.Error err, EvolveCharacterResponse response ) => {				
				// On error neither the callback nor the analytics event runs.
				if ( err == null ) {
					cb();
					Singleton<TF2Analytics>.Instance.CharacterEvolve( request.CharacterId );
				}
			});

	}

	/// <summary>
	/// Service call to unlock character
	/// </summary>
	public void UnlockCharacter(UnlockCharacterRequest request, Action cb)
	{
		Singleton<SessionManager>.Instance.UnlockCharacter(
			request,
			( ThriftProtocol.Error err, UnlockCharacterResponse response ) => {
				if ( err == null ) {	
					// The request carries a character definition id, which is mapped to the
					// player's instance id for that character before selecting and logging it.
					string unlockInstanceId = Singleton<UserProfileManager>.Instance.UserProfile.CharacterInstanceIdForCharachterDefinitionId(request.CharacterId);
					// Runs before cb, so the new selection is already stored when the caller
					// continues.
					SelectCharacter(unlockInstanceId);
					Singleton<TF2Analytics>.Instance.CharacterUnlock( unlockInstanceId );
					cb();
				}
			});
	}

	/// <summary>
	/// Service call to sell gear
	/// </summary>
	public void SellGear(SellGearRequest request, Action cb)
	{
		Singleton<SessionManager>.Instance.SellGear(
			request,
			( ThriftProtocol.Error err, ThriftProtocol.UserProfileResponse response ) => {
				// The error and the returned profile are both ignored here.
				cb();
			});
	}
	
	/// <summary>
	/// Service call to consume currency
	/// </summary>
	public void ConsumeCurrency(ThriftProtocol.ConsumeCurrencyRequest request, Action cb)
	{
		Singleton<SessionManager>.Instance.ConsumeCurrency(
			request,
			( ThriftProtocol.Error err, ThriftProtocol.ConsumeCurrencyResponse response ) => {
				// Runs on success and on error alike, so callers always get control back.
				cb();
			});
	}
	
	#region Character Functions

	/// <summary>
	/// Selects the currently active character, storing this data in PlayerPrefs
	/// </summary>
	public void SelectCharacter(string characterId)
	{
		// Writes only when the id differs from the profile's current character instance id;
		// selecting the same character leaves PlayerPrefs untouched.
		if(characterId != Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter.InstanceId)
		{
			PlayerPrefs.SetString(Constants.PlayerPrefKeys.CurrentCharacter, characterId);
			// Writes the modified preferences to disk right away instead of waiting for the
			// application to quit.
			PlayerPrefs.Save();
		}
	}

	#endregion
}
