/*
 * Sets up the gacha reveal scene inside the startup manager's callback. When no model was
 * supplied, it builds one that holds the first non-default melee, ranged and armor id from the
 * player's inventory. It then enables the start phase and passes the id and bonus lists to the
 * gear models holder.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Mobage;
using ThriftProtocol;

public class GachaRevealSceneController : GameSceneController<GachaRevealSceneModel>
{	
	public MonoBehaviour startPhase;
	
	public GearModelsHolder gearModels;

	void Start()
	{
		Singleton<StartupManager>.Instance.Callback( delegate{
		
		// Fallback for entering the scene without a model; each loop keeps only the first key in
		// dictionary enumeration order that isn't the default gear, so a list stays empty when
		// only default gear is owned.
		if(model == null)
		{
			SetModel(new GachaRevealSceneModel());
			model.rangedIds = new List<string>();
            model.meleeIds = new List<string>();
            model.techIds = new List<string>();
			foreach(string id in Singleton<UserProfileManager>.Instance.UserProfile.Inventory.MeleeWeaponMap.Keys)
			{
				if(id != SharedConstants.DefaultGearId)
				{
					model.meleeIds.Add(id);
					break;
				}
			}
			foreach(string id in Singleton<UserProfileManager>.Instance.UserProfile.Inventory.RangedWeaponMap.Keys)
			{
				if(id != SharedConstants.DefaultGearId)
				{
					model.rangedIds.Add(id);
					break;
				}
			}
			// Armor ids fill techIds.
			foreach(string id in Singleton<UserProfileManager>.Instance.UserProfile.Inventory.ArmorMap.Keys)
			{
				if(id != SharedConstants.DefaultGearId)
				{
					model.techIds.Add(id);
					break;
				}
			}
		}
		GachaExtraItem bonus1 = new GachaExtraItem();
		bonus1.Amount = 10;
		bonus1.ItemId = 101;
		
		GachaExtraItem bonus2 = new GachaExtraItem();
		bonus2.Amount = 5;
		bonus2.ItemId = 103;
		
		List<GachaExtraItem> bottleBonus = new List<GachaExtraItem>();
		bottleBonus.Add(bonus1);
		bottleBonus.Add(bonus2);
		
		Debug.Log("GachaRevealSceneController test bonusItems: " + bottleBonus.Count);
		
		// Runs on every entry, whether the model was supplied or built above.
		startPhase.enabled = true;
		gearModels.InitList(model.rangedIds, model.meleeIds, model.techIds, model.bonusItems,
			model.giftedMeleeIds, model.giftedRangeIds, model.giftedTechIds);
		
		} );
	}
	
	
}
