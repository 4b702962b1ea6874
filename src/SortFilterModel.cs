/*
 * Holds the state of the gear sort and filter panel: sort by rarity or power, ascending or
 * descending order, and five rarity filters. Awake restores the last sort and order from
 * PlayerPrefs by toggle name, falls back to rarity and descending, and writes the choice back.
 * ShowPanel snapshots the toggles, and HidePanel either restores that snapshot or stores the
 * chosen sort and order as the new defaults. StateChanged compares the current toggles against the
 * snapshot, so ShowPanel must run before StateChanged or HidePanel is used.
 */
using UnityEngine;

public class SortFilterModel : MonoBehaviour
{
	public UIToggle sortRarity;
	public UIToggle sortPower;
	public UIToggle orderAscending;
	public UIToggle orderDescending;
	public UIToggle filterLegendary;
	public UIToggle filterRare;
	public UIToggle filterEpic;
	public UIToggle filterCommon;
	public UIToggle filterUncommon;
	public GameObject sortPanelDisplay;
	/// <summary>
	/// Snapshot order is ascending, rarity, then the common, uncommon, rare, epic and legendary
	/// filters, and ShowPanel, StateChanged and HidePanel all index it in this same order.
	/// </summary>
	private bool[] saveStateFlags;
		
	private void Awake()
	{
		//Init this stuff so we don't run into null exceptions
		//while deciding which to display
		sortRarity.value = false;
		sortPower.value = false;
		orderAscending.value = false;
		orderDescending.value = false;
		
		// Seven flags, one for each toggle in the snapshot.
		saveStateFlags = new bool[7];

		//A different current sort has been saved, choose it as default
		if(PlayerPrefs.HasKey(Constants.PlayerPrefKeys.LastGearSortUsed))
		{
			// Saved values are the toggles' GameObject names, so renaming a toggle makes an old
			// saved value fall back to rarity.
			if(PlayerPrefs.GetString(Constants.PlayerPrefKeys.LastGearSortUsed) == sortPower.name)
			{
				sortPower.value = true;
			}
			else
			{
				//The sort key was invalid, just lets use rarity.
				sortRarity.value = true;
				PlayerPrefs.SetString(Constants.PlayerPrefKeys.LastGearSortUsed, sortRarity.name);
			}
		}
		else
		{
			sortRarity.value = true;
			PlayerPrefs.SetString(Constants.PlayerPrefKeys.LastGearSortUsed, sortRarity.name);
		}
		
		
		if(PlayerPrefs.HasKey(Constants.PlayerPrefKeys.LastGearOrderUsed))
		{
			//The ascending version has been saved, choose it as default
			if(PlayerPrefs.GetString(Constants.PlayerPrefKeys.LastGearOrderUsed) == orderAscending.name)
			{
				orderAscending.value = true;
			}
			else
			{
				orderDescending.value = true;
				PlayerPrefs.SetString(Constants.PlayerPrefKeys.LastGearOrderUsed, orderDescending.name);
			}	
		}
		else
		{
			//No order has been saved yet, use descending.
			orderDescending.value = true;
			PlayerPrefs.SetString(Constants.PlayerPrefKeys.LastGearOrderUsed, orderDescending.name);
		}
		
		PlayerPrefs.Save();
	}
	
	public void ShowPanel()
	{	
		int i = 0;
		saveStateFlags[i++] = orderAscending.value;
		saveStateFlags[i++] = sortRarity.value;
		saveStateFlags[i++] = filterCommon.value;
		saveStateFlags[i++] = filterUncommon.value;
		saveStateFlags[i++] = filterRare.value;
		saveStateFlags[i++] = filterEpic.value;
		saveStateFlags[i++] = filterLegendary.value;
		
		sortPanelDisplay.SetActive(true);		
	}
	
	public bool StateChanged
	{
		get
		{
			int i = 0;
			// Returns false only when all seven toggles still match the snapshot.
			if(saveStateFlags[i++] == orderAscending.value &&
			   saveStateFlags[i++] == sortRarity.value &&
			   saveStateFlags[i++] == filterCommon.value &&
			   saveStateFlags[i++] == filterUncommon.value &&
			   saveStateFlags[i++] == filterRare.value && 
			   saveStateFlags[i++] == filterEpic.value &&
			   saveStateFlags[i++] == filterLegendary.value)
			{
					return false;
			}
			
			return true;	
				
		}
	}
	
	public void HidePanel (bool saveState)
	{			
		int i = 0;
		if(!saveState)
		{	
			// The snapshot keeps only ascending and rarity, so a false flag selects the other
			// toggle of that pair.
			if(saveStateFlags[i++])
			{
				orderAscending.value = true;
			}
			else
			{
				orderDescending.value = true;
			}
			
			if(saveStateFlags[i++])
			{
				sortRarity.value = true;
			}
			else
			{
				sortPower.value = true;
			}
			
			filterCommon.value = saveStateFlags[i++];
			filterUncommon.value = saveStateFlags[i++];
			filterRare.value = saveStateFlags[i++];
			filterEpic.value = saveStateFlags[i++];			
			filterLegendary.value = saveStateFlags[i++];
		}
		else
		{
			//Set the new defaults for the next time you visit this menu
			if(orderAscending.value)
			{
				PlayerPrefs.SetString(Constants.PlayerPrefKeys.LastGearOrderUsed, orderAscending.name);
			}
			else
			{
				PlayerPrefs.SetString(Constants.PlayerPrefKeys.LastGearOrderUsed, orderDescending.name);
			}
			
			// Only sort and order are written here, and the filter toggles are not saved between
			// visits.
			if(sortRarity.value)
			{
				PlayerPrefs.SetString(Constants.PlayerPrefKeys.LastGearSortUsed, sortRarity.name);
			}
			else
			{
				PlayerPrefs.SetString(Constants.PlayerPrefKeys.LastGearSortUsed, sortPower.name);
			}
			
			PlayerPrefs.Save();
		}
		
		sortPanelDisplay.SetActive(false);
		
		
	}
}
