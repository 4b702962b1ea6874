/*
 * Holds the display and stat fields of one gear item, built from a data-model definition and, when
 * given, the player's owned copy. Each constructor fills the same fields from one item kind, and
 * CompareTo lets lists of gear be sorted by rarity.
 */
using UnityEngine;
using System;

public class GearObject : MonoBehaviour, IComparable {
	public	string 	gearName;
	public	string  asset;
	public	int		gearPower;
	public	int 	gearMaxLevel;
	public	int 	gearLevel;
	public 	int[] 	gearModIds;
	public	int 	rarity;
	public	int		rateOfFire;
	
	public	string	typeStr;
	public	ThriftProtocol.ItemType	typeId;
	
	public 	int		affinityId;
	
	public GearObject() {}
	
	public GearObject(ThriftDataModel.WeaponRanged gearData, ThriftProtocol.RangedWeapon gear = null)
	{
		// Without an owned copy the base minimum damage and level 1 are used; with one, its own
		// damage and level are used.
		gearPower    = gear == null ? gearData.DpMin : gear.DpRanged;
		// Only ranged gear sets rateOfFire, so melee and armor leave it at 0.
		rateOfFire    = gearData.RateOfFire;
		typeId = ThriftProtocol.ItemType.RangedWeapon;
		
		gearName     = gearData.Name;
		asset        = gearData.Asset;
		typeStr      = gearData.Type;
		gearMaxLevel = gearData.MaxLevel;
		gearLevel    = gear == null ? 1 : gear.Level;
		// Six mod slots, copied in order, in each constructor.
		gearModIds   = new int[] {
			gearData.GearMod1, gearData.GearMod2, gearData.GearMod3, 
			gearData.GearMod4, gearData.GearMod5, gearData.GearMod6
			};
		rarity = gearData.Rarity;

		affinityId = gearData.AffinityId;
	}
	
	public GearObject(ThriftDataModel.WeaponMelee gearData, ThriftProtocol.MeleeWeapon gear = null)
	{
		gearPower    = gear == null ? gearData.DpMin : gear.DpMelee;
		typeId = ThriftProtocol.ItemType.MeleeWeapon;
		
		gearName     = gearData.Name;
		asset        = gearData.Asset;
		typeStr      = gearData.Type;
		gearMaxLevel = gearData.MaxLevel;
		gearLevel    = gear == null ? 1 : gear.Level;
		gearModIds   = new int[] {
			gearData.GearMod1, gearData.GearMod2, gearData.GearMod3, 
			gearData.GearMod4, gearData.GearMod5, gearData.GearMod6
			};
		rarity = gearData.Rarity;

		affinityId = gearData.AffinityId;
	}
	
	public GearObject(ThriftDataModel.Armor gearData, ThriftProtocol.Armor gear = null)
	{
		// Armor fills gearPower from hit points rather than damage.
		gearPower = gear == null ? gearData.HpMin : gear.Hp;
		typeId = ThriftProtocol.ItemType.Armor;
		
		gearName     = gearData.Name;
		asset        = gearData.Asset;
		typeStr      = gearData.Type;
		gearMaxLevel = gearData.MaxLevel;
		gearLevel    = gear == null ? 1 : gear.Level;
		gearModIds   = new int[] {
			gearData.GearMod1, gearData.GearMod2, gearData.GearMod3, 
			gearData.GearMod4, gearData.GearMod5, gearData.GearMod6
			};
		rarity = gearData.Rarity;

		affinityId = gearData.AffinityId;
	}
	
	// ascending order, sort by rarity
	public int CompareTo(object obj)
	{
		if (obj == null)
			return 1;
		
		GearObject other = obj as GearObject;
		
		// Never returns 0: equal rarities give 1, and a null argument sorts before this object.
		return rarity < other.rarity ? -1 : 1;
	}
}
