/*
 * Base model for the gear detail scene. It keeps the selection, equip and power state shared by
 * every gear kind and declares the hooks that subclasses override for filtering, sorting, list
 * display, equipping, upgrading and selling. Its defaults do nothing or return empty values, so a
 * gear kind behaves only as far as its subclass overrides them. The non-virtual helpers set up the
 * equip button and the character-restriction notice.
 */
using UnityEngine;
using System;
using SharedConstants=ThriftProtocol.SharedConstants;
using ThriftProtocol;
using UserProfile = ThriftProtocol.UserProfile;
using AffinityType = ThriftProtocol.AffinityType;
using CharacterStats = ThriftProtocol.CharacterStats;

public class GearDetailSceneModel : SceneModel
{
	public string currentlyHighlightedGearId;
	public string currentlyEquippedLocalGearId;
	public int waitingForServerChangeStatus;
	public ItemType gearType;
	public int currentPower;
	public bool noGearOwned = false;
	
	/// <summary>
	/// Rarity values 1 to 5, which subclasses walk when sorting by level within each rarity.
	/// </summary>
	protected readonly int[] RARITY = new int[]{ 1, 2, 3, 4, 5 };

	public GearDetailSceneModel() : base()		{
	}

	public virtual void Reset()
	{
	}
	
	public virtual void UpdateSceneUIWithDefaultData(GearDetailStatsContainer gearStats, ButtonController equipButton, CharacterTurntableController turntable, GameObject characterSpecificHolder)
	{
	}
	
	public virtual void SetButtonDetails(GearScrollButtonController button, int index)
	{
	}
	
	public virtual void SetUpgradedDetails(GearScrollButtonController button)
	{
	}

	public virtual void UpdateSceneUIWithData(GearScrollButtonController button, GearDetailStatsContainer gearStats, ButtonController equipButton, UILabel equipButtonText, CharacterTurntableController turntable, GameObject characterSpecificHolder, UILabel characterSpecificText)
	{
	}
	
	public virtual void SetGearInServer(string gearInstanceId, string characterId, Action cb)
	{
	}
	
	/// <summary>
	/// Returns -1 when a subclass gives no upgrade cost.
	/// </summary>
	public virtual int UpgradeCost(GearScrollButtonController button)
	{
		return -1;
	}

	public virtual string EquippedOnCharacterInServer(string gearInstanceId)
	{
		return null;
	}

    /// <summary>
    /// Zero entries unless a subclass supplies a list.
    /// </summary>
    public virtual int ScrollListCount
    {
		get
		{
		    return 0;
		}
    }
	
	public virtual float SellCost(GearScrollButtonController button)
	{
		return 0;
	}
	
	public virtual void SetTurntableAnimationFlags(CharacterTurntableController turntable)
	{
	}
	
	public virtual void OnUpgradeSuccessful(CharacterTurntableController turntable, string instanceId)
	{
	}
	
	
	public virtual void ReverseList()
	{
	}
    
	public virtual void SortByRarityThenLevel()
	{
	}
    
	public virtual void SortByPower()
	{
	}

	public virtual void FilterRarity(int[] rarity)
	{
	}
	
	public virtual void FilterCharacter(int id)
	{
	}
	
	/// <summary>
	/// Sets the label and functionName together so the button's text and its handler name match;
	/// MakeUnequipButtonState does the same for unequipping.
	/// </summary>
	public void MakeEquipButtonState(ButtonController button, UILabel buttonText)
	{
		button.Enable(true);
		buttonText.text = "EQUIP";
		button.functionName = "OnEquipButtonPressed";
	}

	public void MakeUnequipButtonState(ButtonController button, UILabel buttonText)
	{
		button.Enable(true);
		buttonText.text = "UNEQUIP";
		button.functionName = "OnUnequipButtonPressed";
	}

	/// <summary>
	/// For a group name G, the label reads G only, and the holder is shown.
	/// </summary>
	public void EnableCharacterSpecificText(GameObject holder, UILabel label, string characterReqName)
	{
		label.text =  characterReqName + " only";
		holder.SetActive(true);
	}

	/// <summary>
	/// The label names the character who cannot use the gear, and the holder is shown.
	/// </summary>
	public void EnableStrictFilteringText(GameObject holder, UILabel label, string characterName)
	{
		label.text =  "Not available to " + characterName;
		holder.SetActive(true);
	}
}
