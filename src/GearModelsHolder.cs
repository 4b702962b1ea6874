/*
 * Builds and lays out the row of gear models shown by the gacha reveal. InitList sizes
 * UnlockedGearList for every new and gifted item, resolves new item ids to definition ids through
 * the user profile, instantiates a weapon or armor template per definition and starts each asset
 * loading asynchronously while counting pending loads. The row is then sorted and chained so each
 * gear sits at the previous one's nextGearPos. Callers poll IsGearLoading to wait for the loads,
 * slide the holder with OffsetGear and call CheckForGiftsAndNotify to report items sent to the
 * inbox.
 */
using ThriftDataModel;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ThriftProtocol;

public class GearModelsHolder : MonoBehaviour {	
	public GameObject masterWeapon = null;
	public GameObject masterArmor = null;
	public Transform gearStartPos = null;
	public List<ThriftProtocol.GachaExtraItem> bonusItems = null;
	
	/// <summary>
	/// Number of asset loads started but not yet reported back; CreateProxyObject increments it and
	/// each load callback decrements it.
	/// </summary>
	private int _gearCurrentlyLoading = 0;
	private List<int> _giftedMeleeIds = null;
	private List<int> _giftedRangeIds = null;
	private List<int> _giftedTechIds = null;
	
	public GachaRevealObject[] UnlockedGearList {
		get;
		set;
	}
	
	/// <summary>
	/// True while any started load has not called back.
	/// </summary>
	public bool IsGearLoading {
		get {return (_gearCurrentlyLoading != 0);}
	}
	
	/// <summary>
	/// Null lists count as empty. The array length must equal the number of proxies
	/// CreateProxyObject fills, since each one writes its own index, and RepositionGear runs right
	/// after on the filled array.
	/// </summary>
	public void InitList(List<string> rangedIds, List<string> meleeIds, List<string> techIds, List<ThriftProtocol.GachaExtraItem> gachaExtraItems, List<int> giftedMeleeIds, List<int> giftedRangeIds, List<int> giftedTechIds)
	{
		int unlockedGearCount = (rangedIds == null?0:rangedIds.Count) + (meleeIds == null?0:meleeIds.Count) + (techIds == null?0:techIds.Count) +
			(giftedMeleeIds == null?0:giftedMeleeIds.Count) + (giftedRangeIds == null?0:giftedRangeIds.Count) + (giftedTechIds == null?0:giftedTechIds.Count);
		
		UnlockedGearList = new GachaRevealObject[unlockedGearCount];
		bonusItems = gachaExtraItems;
		
		_gearCurrentlyLoading = 0;
		_giftedMeleeIds = giftedMeleeIds;
		_giftedRangeIds = giftedRangeIds;
		_giftedTechIds = giftedTechIds;
		
		CreateProxyObjects(rangedIds, meleeIds, techIds, giftedMeleeIds, giftedRangeIds, giftedTechIds);
		RepositionGear();
	}
	
	/// <summary>
	/// Slides the whole holder so the gear at toIndex lands where gear 0 started, taking even
	/// spacing from the first gear's nextGearPos. Example: nextGearPos at local (3,0,0) and toIndex
	/// 2 give an end position of (-6,0,0). Vector3.Lerp clamps its factor, so the last frame lands
	/// exactly on the end position.
	/// </summary>
	public IEnumerator OffsetGear (int toIndex, float gearTranslateTime)
	{
		float totalTime = 0;
		Vector3 startPos = this.transform.localPosition;
		Vector3 endPos = -UnlockedGearList[0].nextGearPos.localPosition * (float) toIndex;

    	while (totalTime < gearTranslateTime)
		{
    		totalTime += Time.deltaTime;
    		this.transform.localPosition = Vector3.Lerp(startPos, endPos, totalTime / gearTranslateTime);
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Array.Sort uses the elements' own comparison, so display order comes from the gear type
	/// rather than the order of the ids. Each gear is then placed at the previous gear's
	/// nextGearPos, starting from gearStartPos.
	/// </summary>
	private void RepositionGear()
	{
		Vector3 planarPos = gearStartPos.position;
		Array.Sort(UnlockedGearList);
		
		foreach (GachaRevealObject gear in UnlockedGearList)
		{
			gear.transform.position = planarPos;
			planarPos = gear.nextGearPos.position;
		}
	}
	
	/// <summary>
	/// Counts only the gifted lists stored by InitList; any gifted item at all triggers one inbox
	/// notice.
	/// </summary>
	public void CheckForGiftsAndNotify()
	{
		int giftedCount = (_giftedMeleeIds == null?0:_giftedMeleeIds.Count) + (_giftedRangeIds == null?0:_giftedRangeIds.Count) + (_giftedTechIds == null?0:_giftedTechIds.Count);
		
		if (giftedCount > 0)
		{
			String content = "One or more items have been deposited in your inbox. Please visit your inbox to claim them now!";
			StandardPopupDataModel standardPopupDataModel = StandardPopupDataModel.Ok("Inventory Full",content,StandardPopupDataModel.StandarPopupType.Normal );
			PopupManager.Show(standardPopupDataModel);
		}
	}
	
	/// <summary>
	/// Gifted ids are already definition ids and come first in each list; new items arrive as
	/// instance ids and are resolved through the user profile. The shared counter fills
	/// UnlockedGearList in order: ranged, then melee, then armor.
	/// </summary>
	private void CreateProxyObjects(List<string> rangedIds, List<string> meleeIds, List<string> techIds, List<int> giftedMeleeIds, List<int> giftedRangeIds, List<int> giftedTechIds)
	{
		DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
		var userProfile = Singleton<UserProfileManager>.Instance.UserProfile;
		int counter = 0;
		// create prefab for weapon and add gear requirements
		
		List<int> rangedDefinitionIds = giftedRangeIds==null? new List<int>() : new List<int>(giftedRangeIds);
		if (rangedIds != null)
		{
			rangedIds.ForEach(id => rangedDefinitionIds.Add(userProfile.RangedWeaponForId(id).DefinitionId));
		}
		
		List<int> meleeDefintionIds = giftedMeleeIds==null? new List<int>() : new List<int>(giftedMeleeIds);
		if (meleeIds != null)
		{
			meleeIds.ForEach(id => meleeDefintionIds.Add(userProfile.MeleeWeaponForId(id).DefinitionId));
		}
		
		List<int> techDefinitionIds = giftedTechIds==null? new List<int>() : new List<int>(giftedTechIds);
		if (techIds != null)
		{
			techIds.ForEach(id => techDefinitionIds.Add(userProfile.ArmorForId(id).DefinitionId));
		}
		
		foreach (int id in rangedDefinitionIds)
		{
			WeaponRanged gear = dataModel.WeaponsRanged[id];
			GearObject gearObject = new GearObject(gear, (ThriftProtocol.RangedWeapon)null);
			CreateProxyObject(masterWeapon, gearObject, dataModel.GetRangedWeaponBundleId(gear), counter++, ThriftProtocol.ItemType.RangedWeapon, AfterWeaponLoaded);
		}
			
		foreach (int id in meleeDefintionIds)
		{
			WeaponMelee gear = dataModel.WeaponsMelee[id];
			GearObject gearObject = new GearObject(gear, (ThriftProtocol.MeleeWeapon)null);
			CreateProxyObject(masterWeapon, gearObject, dataModel.GetMeleeWeaponBundleId(gear), counter++, ThriftProtocol.ItemType.MeleeWeapon, AfterWeaponLoaded);
		}
		
		foreach (int id in techDefinitionIds)
		{
			ThriftDataModel.Armor gear = dataModel.Armor[id];
			GearObject gearObject = new GearObject(gear, (ThriftProtocol.Armor)null);
			CreateProxyObject(masterArmor, gearObject, dataModel.GetArmorBundleId(gear), counter++, ThriftProtocol.ItemType.Armor, AfterTechLoaded);
		}
	}
	
	/// <summary>
	/// Starts the async asset load, copies the display stats from gear onto the instance's
	/// GachaRevealObject, parents the instance under this holder at unit scale and records it at
	/// index.
	/// </summary>
	private GachaRevealObject CreateProxyObject(GameObject masterGear, GearObject gear, int bundleId, int index, ThriftProtocol.ItemType type, System.Action<HolographicPrefabProxy> callback)
	{
		GameObject instance = Instantiate(masterGear) as GameObject;
		var gearRevealObject = instance.GetComponent<GachaRevealObject>();
		
	    gearRevealObject.proxy.LoadAssetAsync (gear.asset, bundleId, callback, null, false);
		gearRevealObject.rarity = gear.rarity;
		gearRevealObject.gearLevel = gear.gearLevel;
		gearRevealObject.gearMaxLevel = gear.gearMaxLevel;
		gearRevealObject.typeId = gear.typeId;
		gearRevealObject.gearName = gear.gearName;
		gearRevealObject.gearPower = gear.gearPower;
		gearRevealObject.gearModIds = gear.gearModIds;
		gearRevealObject.rateOfFire = gear.rateOfFire;
		gearRevealObject.affinityId = gear.affinityId;
		
		instance.transform.parent = this.transform;
		instance.transform.localScale = Vector3.one;
		UnlockedGearList[index] = gearRevealObject;
		_gearCurrentlyLoading++;
		
		return gearRevealObject;
	}

	/// <summary>
	/// Armor models are used as loaded; only the pending count changes.
	/// </summary>
	private void AfterTechLoaded(HolographicPrefabProxy proxy)
	{
		_gearCurrentlyLoading--;
	}
	
	/// <summary>
	/// Strips every script from the loaded model and shifts it so the centre of its mesh bounds
	/// sits on the parent's origin. Example: a bounds centre of (0,0.5,0) moves the model to local
	/// (0,-0.5,0).
	/// </summary>
	private void AfterWeaponLoaded(HolographicPrefabProxy proxy)
	{
		// remove all scripts in gear
		MonoBehaviour[] scripts = proxy.Prefab.GetComponentsInChildren<MonoBehaviour>();
		foreach (MonoBehaviour script in scripts)
		{
			Destroy(script);
		}
		
		// now set parent object up for animation
		proxy.Prefab.transform.localPosition = -proxy.Prefab.GetComponent<MeshFilter>().mesh.bounds.center;
		_gearCurrentlyLoading--;
	}		
}
