/*
 * Fills a gear detail panel from a GearObject: name, level, power, type icon, rate of fire,
 * rarity, one mod row per holder and an affinity label. The three typed UpdateContainer overloads
 * wrap protocol and template data into a GearObject and then share the same path. Mod rows are
 * read from the shared data model, and event-point mods only show while their event is running. A
 * level-up tween swaps the static level and power labels for animated ones and swaps them back
 * when the level tween reports that it has finished.
 */
using System;
using UnityEngine;
using ThriftDataModel;
using ThriftProtocol;

public class GearDetailStatsContainer : MonoBehaviour
{
	public UILabel gearName;
	public UILabel gearLevel;
	public UILabel gearMaxLevel;
	public UILabel gearPower;
	public UILabel gearType;
	public TweenStat tweenPower;
	public TweenColor tweenLevel;
	public GearDetailModHolder[] gearMods;
	public ItemIcon affinityLabel;
	public GameObject gearModsContainer;
	public RarityController rarity;
	public GameObject rateOfFireHolder;
	public UILabel rateOfFire;
	public GameObject meleeIcon;
	public GameObject rangedIcon;
	public GameObject armorIcon;
	
	
	public Color[] colors;
	
	/// <summary>
	/// Sets the type of the container.
	/// </summary>
	/// <param name='itemType'>
	/// Item type.
	/// </param>
	public void SetType(ItemType itemType)
	{
		// Every icon and the rate-of-fire row start hidden, so an item type that matches no case
		// leaves them hidden and keeps the previous type text.
		meleeIcon.SetActive(false);
		armorIcon.SetActive(false);
		rangedIcon.SetActive(false);
		rateOfFireHolder.SetActive(false);
		
		switch(itemType)
		{
		case ItemType.Armor:
			armorIcon.SetActive(true);
			gearType.text = "HP";
			break;
		case ItemType.MeleeWeapon:
			meleeIcon.SetActive(true);
			gearType.text = "MELEE";
			break;
		case ItemType.RangedWeapon:
			rangedIcon.SetActive(true);
			gearType.text = "RANGED";
			rateOfFireHolder.SetActive(true);
			break;
		}
	}
	
	public void UpdateContainer(GearObject o)
	{
		gearName.text = o.gearName;
		gearLevel.text = o.gearLevel.ToString();
		gearMaxLevel.text = "MAX: " + o.gearMaxLevel.ToString();
		// N0 adds group separators and drops decimals in the current culture, e.g. 12345 shows as
		// +12,345.
		gearPower.text = "+" + o.gearPower.ToString("N0");

		if(o.typeId == ItemType.RangedWeapon)
		{
			SetRateOfFire(o.rateOfFire);
		}
		else
		{
			HideRateOfFire();
		}
		
		UpdateGearStats(Singleton<DataModelManager>.Instance.DataModel, o.gearModIds);
		rarity.SetRarity(o.rarity);
		UpdateAffinity(o.affinityId);
	
	}
	
	public void UpdateAffinity(int affinityId)
	{ 
		// Hidden first, so that an id of zero or less, or a missing template, leaves no icon from
		// a previous item.
		affinityLabel.GetComponent<UITexture>().alpha = 0f;
		
		if(affinityId > 0)
		{
			DataModel model = Singleton<DataModelManager>.Instance.DataModel;
			Affinity affinity = model.Affinity[affinityId];

			if(affinity != null)
			{
				affinityLabel.showOnLoad = true;
				affinityLabel.setIcon(affinity.LabelAsset, model.GetAffinityAssetBundleId(affinity));
			}	
		}
	}	
		
	
	public void SetRateOfFire(int rof)
	{
		rateOfFireHolder.SetActive(true);
		rateOfFire.text = rof.ToString();
	}
	
	public void HideRateOfFire()
	{
		rateOfFireHolder.SetActive(false);
	}
	
	public void UpdateContainer(RangedWeapon gear, WeaponRanged gearData)
	{
		GearObject g = new GearObject(gearData, gear);
		UpdateContainer(g);
	}
	
	public void UpdateContainer(MeleeWeapon gear, WeaponMelee gearData)
	{
		GearObject g = new GearObject(gearData, gear);
		UpdateContainer(g);
	}
	
	public void UpdateContainer(ThriftProtocol.Armor gear, ThriftDataModel.Armor gearData)
	{
		GearObject g = new GearObject(gearData, gear);
		UpdateContainer(g);
	}
	
	private void UpdateGearStats(DataModel dataModel, int[] gearModIds)
	{	
		int startIndex = 0;
		// Each holder shows the mod at its own index, or hides when the gear has fewer mods, the
		// id is not in the data model, or an event-point mod belongs to an event that is not
		// running.
		for(int index = 0;  index < gearMods.Length; ++index)
		{	
			GearDetailModHolder gmh = gearMods[index];
			
			//Display any gear mods
				if(index < gearModIds.Length && dataModel.GearMods.ContainsKey(gearModIds[index]))
			{
				int gearId = gearModIds[index];
				
				if (dataModel.GearMods[gearModIds[index]].Type != "eventPoints")
				{
					// The affinity label sits in the first slot after the last shown mod, e.g. two
					// mods put it at holder 2.
					startIndex = index + 1;
					gearModsContainer.SetActive (true);
					gmh.SetStatDetails(dataModel.GearMods[gearId], dataModel);
					// Normal mods use colours 0 to 2 and event-point mods use colour 3, so colors
					// needs at least four entries.
					gmh.SetStatUIColor(colors[0], colors[1], colors[2]);
				}
				else if(dataModel.GearMods[gearModIds[index]].Type == "eventPoints"
					    && dataModel.CurrentlyRunningEvent != null 
					    && dataModel.CurrentlyRunningEvent.EventId == dataModel.GearMods[gearId].EventId)
				{
					startIndex = index + 1;
					gearModsContainer.SetActive (true);
					gmh.SetStatDetails(dataModel.GearMods[gearId], dataModel);
					gmh.SetStatUIColor(colors[3], colors[3], colors[3]);
				}
				else
				{
					gmh.HideStatDetails();
				}
			}
			else
			{
				gmh.HideStatDetails();
			}
		}
		
		// When every holder shows a mod, startIndex equals the holder count and the label keeps
		// its current position.
		if(startIndex < gearMods.Length)
		{
			affinityLabel.transform.localPosition = gearMods[startIndex].transform.localPosition;
		}
	}
	
	public void StartLevelUpTween(int startVal, int endVal)
	{
		// A non-null receiver marks a tween in progress, so a second call during the animation is
		// ignored until AfterLevelUpTween clears it.
		if(tweenLevel.eventReceiver != null)
			return;

		// The tween calls this method by name on eventReceiver when it finishes.
		tweenLevel.callWhenFinished = "AfterLevelUpTween";
		tweenLevel.eventReceiver = gameObject;

		tweenLevel.gameObject.SetActive(true);
		tweenPower.gameObject.SetActive(true);
	
		gearPower.gameObject.SetActive(false);
		gearLevel.gameObject.SetActive(false);

		// The animated label starts from the level text that is shown at the moment.
		tweenLevel.GetComponent<UILabel>().text = gearLevel.text;
		tweenLevel.ResetToBeginning();
		
		tweenPower.startVal = startVal;
		tweenPower.endVal = endVal;
		tweenPower.ResetToBeginning();
		
		tweenLevel.PlayForward();
		tweenPower.PlayForward();

	}

	public void AfterLevelUpTween()
	{
		tweenLevel.gameObject.SetActive(false);
		tweenPower.gameObject.SetActive(false);
		
		
		gearPower.gameObject.SetActive(true);
		gearLevel.gameObject.SetActive(true);

		// Clearing the receiver allows the next StartLevelUpTween to run.
		tweenLevel.eventReceiver = null;
	}
}
