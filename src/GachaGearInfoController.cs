/*
 * Fills a gacha gear card from one GachaBucket entry by looking up the melee weapon, ranged weapon
 * or armor record for its ProductId and writing name, type, stat lines, rarity visuals, affinity
 * and thumbnail into the linked NGUI widgets. SetGearInfo stores the looked-up values in private
 * fields and then hands them to SetRarity, SetAffinity and SetGearImage. PlayAnimation,
 * ResetAnimation and SetInvisiable drive every TweenAlpha and TweenPosition under this object, so
 * the affinity fade set by SetAffinity only shows once PlayAnimation runs.
 */
using System;
using UnityEngine;
using ThriftDataModel;

/// <summary>
/// Gacha gear info controller. To setup a gear infor, just feed it the right key (ItemType, gearId)
/// </summary>

public class GachaGearInfoController : MonoBehaviour
{
	public GameObject GearItem;
	public UILabel GearName;
	
	public UILabel Rarity;					//Common, Rare, Exotic, or Legendary
	public UILabel GearType;					//Melee, Ranged, HP
	public UILabel GearInfo1;					//Melee: Damage | Ranged: Damage | HP
	public UILabel GearInfo2;					//Melee: Null | Ranged: Fire Rate | Null
	public GameObject GearInfo2Obj;
	public ItemIcon affinityLabel;
	public UITexture RarityIcon;
	public UITexture Info1Icon;
	public UITexture Backgroud;
	public Texture[] InfoIcons;

	//gear info variables.
    string gearName;
    /// <summary>
    /// Scratch values written by SetGearInfo; a ProductType outside the three handled cases leaves
    /// the values from the previous call in place.
    /// </summary>
    string gearType;
    string gearInfo1;
    string gearInfo2;
	int    rarityIndex;
	int    affinityId;

	/// <summary>
	/// One entry per rarity level, indexed by database rarity minus one; SetRarity reads icon,
	/// name, background and the name label color from it.
	/// </summary>
	[Serializable]
	public class RarityData
	{
		public string name;
		public Texture icon;
		public Texture background;
		public Color color;
	}

	ItemIcon gearIcon;

	/// <summary>
	/// Lazily fetches and caches the ItemIcon on GearItem on first access.
	/// </summary>
	public ItemIcon GearIcon {
		get {
			if(gearIcon == null) { 
				gearIcon = GearItem.GetComponent<ItemIcon>();
			} 
			return gearIcon;
		}
	}
 
	public RarityData[] RarityMap;
 
	// Use this for initialization
	void Start ()
	{ 
	}

	/// <summary>
	/// Plays all child fades and slides forward.
	/// </summary>
	public void PlayAnimation()
	{
		TweenAlpha[] tas = transform.GetComponentsInChildren<TweenAlpha>();
		TweenPosition[] tps = transform.GetComponentsInChildren<TweenPosition>();
		
		foreach (TweenAlpha ta in tas)
		{
			ta.Play();
		}
		foreach (TweenPosition tp in tps)
		{
			// Pinning from.x and to.x to the current x keeps each slide horizontal position
			// unchanged, so only the other axes animate.
			tp.from.x = tp.transform.localPosition.x;
			tp.to.x = tp.transform.localPosition.x;
			tp.Play();
		}
	}
	
	/// <summary>
	/// Mirror of PlayAnimation: same x pinning, but plays every tween in reverse to return to the
	/// start state.
	/// </summary>
	public void ResetAnimation()
	{
		TweenAlpha[] tas = transform.GetComponentsInChildren<TweenAlpha>();
		TweenPosition[] tps = transform.GetComponentsInChildren<TweenPosition>();
		
		foreach (TweenAlpha ta in tas)
		{
			ta.PlayReverse();
		}
		foreach (TweenPosition tp in tps)
		{
			tp.from.x = tp.transform.localPosition.x;
			tp.to.x = tp.transform.localPosition.x;
			tp.PlayReverse();
		}
	}
	
	/// <summary>
	/// Sets alpha directly on the UIRect of each TweenAlpha object, falling back to the first
	/// UIRect in its children, without running the tweens.
	/// </summary>
	public void SetInvisiable(float value)
	{
		TweenAlpha[] tas = transform.GetComponentsInChildren<TweenAlpha>();
		foreach (TweenAlpha ta in tas)
		{
			UIRect uir = ta.gameObject.GetComponent<UIRect>();
			if (uir == null) uir = ta.gameObject.GetComponentInChildren<UIRect>();
			uir.alpha = value;
		}
	}
 
	public void SetGearInfo(GachaBucket bucketItem)
	{
		DataModel dataModel = DataModelManager.Instance.DataModel;
		int gearId = bucketItem.ProductId;

		// Only MeleeWeapon, RangedWeapon and Armor are handled; each case reads its own data model
		// table by gearId.
		switch (bucketItem.ProductType) {
			case ThriftProtocol.ItemType.MeleeWeapon:
			{
				gearType = "Melee";
				WeaponMelee wm = dataModel.WeaponsMelee [gearId];
				gearName = wm.Name;
				gearInfo1 = wm.DpMin.ToString();
				// Melee and armor have no second stat, so a null here hides GearInfo2Obj further
				// down.
				gearInfo2 = null;
				// Example: a database rarity of 1 selects RarityMap[0].
				rarityIndex = wm.Rarity - 1; //rarity in db starts from 1, our sprites start from 0
				affinityId = wm.AffinityId;
				break;
			}
			case ThriftProtocol.ItemType.RangedWeapon:
			{
				gearType = "Ranged";
				WeaponRanged wm = dataModel.WeaponsRanged [gearId];
				gearName = wm.Name;
				gearInfo1 = wm.DpMin.ToString();
				gearInfo2 = wm.RateOfFire.ToString(); //RPM: roteOfFire
				rarityIndex = wm.Rarity - 1;
				affinityId = wm.AffinityId;
				break;
			}
			case ThriftProtocol.ItemType.Armor:
			{
				gearType = "HP";
				Armor armor = dataModel.Armor [gearId];
				gearName = armor.Name;
				gearInfo1 = armor.HpMin.ToString();
				gearInfo2 = null;
				rarityIndex = armor.Rarity - 1;
				affinityId = armor.AffinityId;
				break;
			}
		}

 
		GearName.text = gearName;
		GearType.text = gearType;
		GearInfo1.text = "+" + gearInfo1;
		
		// The enum numeric value minus one indexes InfoIcons, so an ItemType with value 1 uses
		// InfoIcons[0]; InfoIcons must be ordered by that value.
		int itemType = System.Convert.ToInt32(bucketItem.ProductType);
		Info1Icon.mainTexture = InfoIcons[itemType-1];

		if (gearInfo2 != null)
		{
			GearInfo2Obj.SetActive(true);
			GearInfo2.text = gearInfo2;
		}
		else
		{
			GearInfo2Obj.SetActive(false);
		}
		SetGearImage(bucketItem, GearItem);

		SetRarity(rarityIndex);

		SetAffinity(affinityId);
    }

	/// <summary>
	/// idx comes from SetGearInfo as rarity minus one and must be within RarityMap.
	/// </summary>
	void SetRarity(int idx)
	{
		RarityIcon.mainTexture = RarityMap [idx].icon;
		Rarity.text = RarityMap [idx].name;
		Backgroud.mainTexture = RarityMap [idx].background;
		GearName.color = RarityMap [idx].color;
	}

	void SetAffinity(int affinityId)
	{
		// The label fade target defaults to 0, so the affinity icon fades out when the gear has no
		// affinity or the lookup returns null; it is raised to 1 only when an affinity record is
		// found.
		TweenAlpha ta = affinityLabel.GetComponent<TweenAlpha>();
		ta.to = 0;
		
		if (affinityId > 0) {
			var affinity = DataModelManager.Instance.DataModel.Affinity[affinityId];
			
			if (affinity != null) {
				var dataModel = DataModelManager.Instance.DataModel;

				ta.to = 1;
				affinityLabel.setIcon(affinity.LabelAsset, dataModel.GetAffinityAssetBundleId(affinity));
			}
		}
	}

	/// <summary>
	/// Resolves the thumbnail name and asset bundle id from the same table SetGearInfo used; for
	/// any other ProductType gearImage stays null and the icon is left unchanged.
	/// </summary>
	void SetGearImage(GachaBucket bucketItem, GameObject obj)
	{
		ItemIcon itemIcon = obj.GetComponent<ItemIcon>();
		DataModel dataModel = DataModelManager.Instance.DataModel;
		string gearImage = null;
		int gearId = bucketItem.ProductId;
		int assetBundleId = 0;

		switch (bucketItem.ProductType) {
			case ThriftProtocol.ItemType.MeleeWeapon:
			{
				gearImage = dataModel.WeaponsMelee [gearId].ThumbnailAsset;
				assetBundleId = dataModel.GetMeleeWeaponBundleId(dataModel.WeaponsMelee [gearId]);
				break;
			}
			case ThriftProtocol.ItemType.RangedWeapon:
			{
				gearImage = dataModel.WeaponsRanged [gearId].ThumbnailAsset;
				assetBundleId = dataModel.GetRangedWeaponBundleId(dataModel.WeaponsRanged [gearId]);
				break;
			}
			case ThriftProtocol.ItemType.Armor:
			{
				gearImage = dataModel.Armor [gearId].ThumbnailAsset;
				assetBundleId = dataModel.GetArmorBundleId(dataModel.Armor [gearId]);
				break;
			}
		}

		if (gearImage != null) {
			itemIcon.setIcon(gearImage, assetBundleId);
		}
	}
}
