/*
 * Answers store questions by reading the current store, bundle and item tables from the data model
 * and the player's profile. The questions are whether an item is unlocked, available, owned or on
 * sale, and how long its sale lasts. An item counts as available only if it is enabled, inside its
 * start/end window, unlocked, not an owned bundle, and not an expired time-limited bundle the
 * player has already seen. Seen bundles are tracked in PlayerPrefs. Every method looks items up by
 * id through the dictionary indexer, so an unknown id throws KeyNotFoundException.
 */
using System.Collections.Generic;
using System;
using ThriftDataModel.Extensions;
using ThriftProtocol;
using ThriftDataModel;
using UnityEngine;

public class StoreHelper
{
	/// <summary>
	/// Reassigned from the data model on each call that uses it, so it holds whatever table the
	/// last call read.
	/// </summary>
	public static Dictionary<int, StoreItem> storeItems;//all available store items

	/// <summary>
	/// Walks bundle items in the dictionary's enumeration order and returns the first available one
	/// whose bundle holds this character, or null. Each bundle id must exist in StoreBundles, or
	/// the indexer throws.
	/// </summary>
	public static StoreItem GetCharacterBundleStoreItemByCharacter(int characterId)
	{
		StoreItem itemDef = null;

		storeItems = Singleton<DataModelManager>.Instance.DataModel.Store;
		var storeBundles = Singleton<DataModelManager>.Instance.DataModel.StoreBundles;

		foreach (var item in storeItems.Values)
		{
			if (item.IsStoreBundleItem)
			{
				List<StoreBundleItem> StoreBundleItems = storeBundles[item.StoreBundleId];
				StoreBundleItem bundleItem = StoreBundleItems.Find(x => x.ProductType == (int)ItemType.Character && x.ProductId == characterId);

				if (bundleItem != null && StoreHelper.CheckItemAvailable(item.Id))
				{
					itemDef = item;
					Debug.LogWarning("get store item " +  itemDef.Id);
					break;
				}
			}
		}

		return itemDef;
	}

	/// <summary>
	/// UnlockedBy of 0 means no mission is needed. Otherwise any entry for that mission in
	/// MissionProgress counts as unlocked.
	/// </summary>
	static public bool CheckItemUnlocked(int itemId)
	{
		storeItems = Singleton<DataModelManager>.Instance.DataModel.Store;
		
		bool unlocked = true;
		int missionId = storeItems[itemId].UnlockedBy;
		if (missionId != 0 && !Singleton<UserProfileManager>.Instance.UserProfile.MissionProgress.ContainsKey(missionId))
		{
			unlocked = false;
		}
		
		return unlocked;
	}
	
	static public bool CheckItemAvailable(int itemId)
	{
		storeItems = Singleton<DataModelManager>.Instance.DataModel.Store;
		
		StoreItem item = storeItems[itemId];
		
		string start = item.StartAt;
		string end = item.EndAt;
		bool available = true;
		// Checks run in order and the first failure decides, so only one reason is logged.
		if (!item.IsEnabled)
		{
			Debug.Log("item " + itemId + " is not enabled");
			available = false;
		}
		else if (!TimeUtility.IsCurrentTimeWithinRange(start, end))
		{
			Debug.Log("item " + itemId + " is not within time range");
			available = false;
		}
		else if (!CheckItemUnlocked(itemId))
		{
			Debug.Log("item " + itemId + " is not unlocked");
			available = false;
		}
		else if (item.StoreBundleId != 0 && CheckItemOwn(itemId))
		{
			//It's only valid to purchase StoreBundleItems if you don't own it.
			Debug.Log("user already owns item " + itemId);
			available = false;
		}
		else if (item.IsStoreBundleItem && item.IsTimeLimited && HasSeenBundle(itemId))
		{
			if (GetStoreItemTimeLeft(itemId).TotalSeconds <= 0)
			{
				// Bundle is time limited, and user has seen the Bundle impression. So we'll hide it.
				Debug.Log("item " + itemId + " time limit expired");
				available = false;
			}
		}
		
		return available;
	}
	
	/// <summary>
	/// Returns an empty string when TimeLimit is 0 or less. StoreItemController uses that empty
	/// string to choose the non-timed layout.
	/// </summary>
	static public string GetItemTimeLeftSting(int itemId)
	{
		string timeLeftStr = string.Empty;
		int timeLimit = Singleton<DataModelManager>.Instance.DataModel.Store[itemId].TimeLimit;
		if (timeLimit > 0)
		{
			TimeSpan timeLeft = GetStoreItemTimeLeft(itemId);
			timeLeftStr = TimeUtility.FormatTimeRemaining(timeLeft);
		}
		Debug.Log(string.Format("time limit for id {0}={1}, so timeLeftStr: {2}", itemId, timeLimit, timeLeftStr));
		
		return timeLeftStr;
	}
	
	// If it's been unlocked, get's the time left before the item expires.
	static public TimeSpan GetStoreItemTimeLeft(int itemId)
	{
		storeItems = Singleton<DataModelManager>.Instance.DataModel.Store;
		
		// TimeLimit is read as hours. For example, 24 gives a 24-hour span.
		TimeSpan timeLimit = new TimeSpan(storeItems[itemId].TimeLimit, 0,0);
		
		int missionId = storeItems[itemId].UnlockedBy;
		DateTime unlockedDateTime;
		TimeSpan timeLeftTilExpires = new TimeSpan(0);
		// Has it been unlocked by a Mission yet?
		if (missionId != 0 && Singleton<UserProfileManager>.Instance.UserProfile.MissionProgress.ContainsKey(missionId))
		{
			unlockedDateTime = TimeUtility.ConvertServerTimeToDateTime(Singleton<UserProfileManager>.Instance.UserProfile.MissionProgress[missionId].FinishedAt);
			// Example: with TimeLimit 24 and a mission finished 10 hours ago by server time, the
			// result is 14 hours. Past 24 hours it turns negative.
			timeLeftTilExpires = timeLimit - (TimeUtility.ServerDateTime - unlockedDateTime);
		}
		
		// Zero when UnlockedBy is 0 or the mission has no progress entry.
		return timeLeftTilExpires;
	}
	
	private static string GetBundleImpressionKey(int bundleId)
	{
		// For example, bundle 7 gives the key "S_B_7".
		return String.Format("S_B_{0}", bundleId);
	}
	
	public static void RecordFirstBundleImpression(int bundleId)
	{
		string key = GetBundleImpressionKey(bundleId);
		
		// Only the first impression is stored, so later calls keep the earliest timestamp.
		if (!PlayerPrefs.HasKey(key))
		{
			string now = OAuth.Manager.GenerateTimeStamp();
			PlayerPrefs.SetString(key, now);
			PlayerPrefs.Save();
		}
	}
	
	public static bool HasSeenBundle(int bundleId)
	{
		string key = GetBundleImpressionKey(bundleId);
		return PlayerPrefs.HasKey(key);
	}
	
	static public int GetItemPrice(int itemId)
	{
		int itemPrice = 0;
		
		storeItems = Singleton<DataModelManager>.Instance.DataModel.Store;
		
		StoreItem item = storeItems[itemId];
		// A zero span from GetStoreItemTimeLeft still passes the >= 0 test. So a timed item with
		// no unlocking mission, or one not yet unlocked, shows Price2. Once the span turns
		// negative, Price is shown.
		if (item.IsStoreBundleItem || (item.TimeLimit > 0 && GetStoreItemTimeLeft(itemId).TotalSeconds >= 0))
		{
			// showing Price2 for Store Bundles, as well as items that are still "on sale."
			itemPrice = item.Price2;
		}
		else
		{
			itemPrice = item.Price;
		}
		
		return itemPrice;
	}
	
	/// <summary>
	/// Direct products count as owned when their currency count is above 0. Bundles count only if
	/// they contain a character, and then when the player owns that character.
	/// </summary>
	static public bool CheckItemOwn(int itemId)
	{
		DataModel dm = Singleton<DataModelManager>.Instance.DataModel;
		storeItems = dm.Store;
		var items = dm.Items;
		
		int productId = storeItems[itemId].ProductId;
		int bundleId = storeItems[itemId].StoreBundleId;
		
		bool owned = false;
		// A product id is tested before a bundle id. An item with both is judged only by its
		// product when that product is in Items.
		if (productId != 0 && items.ContainsKey(productId))
		{
			owned = Singleton<UserProfileManager>.Instance.UserProfile.GetCurrencyCount(items[productId].Name) > 0;
		}
		else if (bundleId != 0 && dm.StoreBundles.ContainsKey(bundleId))
		{
			List<StoreBundleItem> StoreBundleItems = dm.StoreBundles[bundleId];
			
			//if (there's a character in the bundle)
			StoreBundleItem characterItem = StoreBundleItems.Find(x => x.ProductType == (int)ItemType.Character);
			if (characterItem != null)
			{
				owned = CheckProductOwn(ItemType.Character, characterItem.ProductId);
			}
		}
		return owned;
	}
	
	static public bool CheckProductInStoreButNotOwn(ItemType productType, int productId)
	{
		bool productInStoreButNotOwn = CheckProductInStore(productType, productId) && !CheckProductOwn(productType, productId);
		return productInStoreButNotOwn;
	}
	
	static public bool CheckProductInStore(ItemType productType, int productId)
	{
		// Only unlocked store items are searched. Enabled state and time windows are not checked
		// here.
		bool found = false;
		
		var dataModel = Singleton<DataModelManager>.Instance.DataModel;
		storeItems = dataModel.Store;
		var items = dataModel.Items;
			
		foreach (StoreItem item in storeItems.Values)
		{
			if (CheckItemUnlocked(item.Id))
			{
				// Direct products match only when the asked type is Currency. Bundles match on
				// both type and id.
				if (item.ProductId != 0 && productType == ItemType.Currency && item.ProductId == productId)
				{
					found = true;
					break;
				}
				if (item.StoreBundleId != 0 && dataModel.StoreBundles.ContainsKey(item.StoreBundleId))
				{
					List<StoreBundleItem> StoreBundleItems = dataModel.StoreBundles[item.StoreBundleId];
					
					if (StoreBundleItems.Find(x => x.ProductType == (int)productType && x.ProductId == productId) != null)
					{
						found = true;
						break;
					}
				}
			}
		}
		
		return found;
	}
	
	static public bool CheckProductOwn(ItemType productType, int productId)
	{
		bool owned = false;
		// A product id of 0, or a type with no case here, returns false. Profile lookups return
		// "unknown" when the player has no instance of that definition.
		switch (productType)
		{
		case ItemType.Currency:
			if (productId != 0 && Singleton<DataModelManager>.Instance.DataModel.Items.ContainsKey(productId))
			{
				owned = Singleton<UserProfileManager>.Instance.UserProfile.GetCurrencyCount(Singleton<DataModelManager>.Instance.DataModel.Items[productId].Name) > 0;
			}
			break;
		case ItemType.Character:
			if (productId != 0)
			{
				owned = Singleton<UserProfileManager>.Instance.UserProfile.CharacterInstanceIdForCharachterDefinitionId(productId) != "unknown";
			}
			break;
		case ItemType.RangedWeapon:
			if (productId != 0)
			{
				owned = Singleton<UserProfileManager>.Instance.UserProfile.RangedWeaponInstanceIdForDefinitionId(productId) != "unknown";
			}
			break;
		case ItemType.MeleeWeapon:
			if (productId != 0)
			{
				owned = Singleton<UserProfileManager>.Instance.UserProfile.MeleeWeaponInstanceIdForDefinitionId(productId) != "unknown";
			}
			break;
		case ItemType.Armor:
			if (productId != 0)
			{
				owned = Singleton<UserProfileManager>.Instance.UserProfile.ArmorInstanceIdForDefinitionId(productId) != "unknown";
			}
			break;
		case ItemType.Boost:
			if (productId != 0 && Singleton<DataModelManager>.Instance.DataModel.Items.ContainsKey(productId))
			{
				owned = Singleton<UserProfileManager>.Instance.UserProfile.GetCurrencyCount(Singleton<DataModelManager>.Instance.DataModel.Items[productId].Name) > 0;
			}
			break;
		}
		
		return owned;
	}
}
