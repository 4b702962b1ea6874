/*
 * Drives one store item widget. Initialize fills the labels from a StoreItem and picks one of
 * three price layouts: discount with timer, discount without timer, or plain cost. Start then
 * subscribes to balance and profile updates, loads icons, and starts a countdown for time-limited
 * items. Each update re-colours prices by affordability and destroys the widget once the item is
 * no longer available. OnDestroy removes the subscriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ThriftDataModel;
using ThriftDataModel.Extensions;
using ThriftProtocol;
using UnityEngine;

public class StoreItemController : MonoBehaviour
{
	public UILabel ItemName;
	public UILabel ItemAmount;
	public UILabel Cost;
	public UILabel Bonus;
	public UILabel UntimedBonus;
	public UILabel TimeLeft;
	public ItemIcon Icon;
	public GameObject LoadingSpinner;
	public GameObject CurrencyIcon;
	public ButtonController BtnController;

	public GameObject Discount;
	public UILabel Price1;
	public UILabel Price2;

	public GameObject NewIconPos;

	private StoreItem storeItem;
	private StoreItemTagText itemTag = null;

	private DataModel dataModel;

	private Countdown countdown;
	private TimeSpan countDown;
	
	/// <summary>
	/// Must run before Start, because Start reads storeItem. The UpdateUI call inside it can
	/// already destroy this widget if the item is unavailable.
	/// </summary>
	virtual public void Initialize(StoreItem item, StoreItemTagText tagText = null)
	{
		storeItem = item;
		
		ItemName.text = item.Name;
		ItemAmount.text = string.Format("{0:n0}", item.Quantity);
		Cost.text = string.Format("{0:n0}", StoreHelper.GetItemPrice(item.Id));
		
		// A quantity of 0 or 1 hides the amount row.
		if (item.Quantity <= 1)
		{
			ItemAmount.transform.parent.gameObject.SetActive(false);
		}
		
		UpdateUI();
		
		// tagText
		if (tagText != null && tagText.DisplayFlg == 1)
		{
			Bonus.transform.parent.gameObject.SetActive(true);
			Bonus.text = tagText.Text;
			UntimedBonus.text = tagText.Text;
			itemTag = tagText;
		}
		else
		{
			Bonus.gameObject.SetActive(false);
		}
		
		string timeLeftStr = StoreHelper.GetItemTimeLeftSting(item.Id);
		// If the item has a non-zero TimeLimit, show the time remaining.
		if (timeLeftStr != string.Empty)
		{
			TimeLeft.text = timeLeftStr;

			EnableDiscountText(true);
		}
		else if(item.IsStoreBundleItem)
		{
			EnableDiscountText(true, false);
		}
		else
		{
			EnableDiscountText(false);
		}
		
		GetComponent<StoreBuyController>().SetStoreItem(item, null);
	}
	
	void Start()
	{
		Singleton<MobagePurchaseManager>.Instance.MobageBalanceUpdated += MobageBalanceUpdatedHandler;
		Singleton<UserProfileManager>.Instance.Updated += UserProfileUpdatedHandler;
		
		dataModel = Singleton<DataModelManager>.Instance.DataModel;
		if (dataModel != null)
		{
			StartCoroutine(LoadImage(storeItem, Icon));
			SetItemIcon(storeItem.CostItemId, CurrencyIcon);
		}

		// A countdown starts only when the item has been unlocked by its mission and has time
		// left.
		if (StoreHelper.GetStoreItemTimeLeft(storeItem.Id).TotalSeconds > 0)
		{
			RestartCountdownTimer();
		}
	}
	
	/// <summary>
	/// Unsubscribing here stops the singletons from calling handlers on a destroyed widget,
	/// including one removed by SetUnpurchasable.
	/// </summary>
	void OnDestroy()
	{
		Singleton<MobagePurchaseManager>.Instance.MobageBalanceUpdated -= MobageBalanceUpdatedHandler;
		Singleton<UserProfileManager>.Instance.Updated -= UserProfileUpdatedHandler;
	}
	
	void MobageBalanceUpdatedHandler(int newBalance)
	{
		UpdateUI();
	}
	
	void UserProfileUpdatedHandler(UserProfile newUserProfile)
	{
		UpdateUI();
		RestartCountdownTimer();
	}
	
	public void UpdateUI()
	{
		// The price is read again here, so a sale that ends can switch the check from Price2 to
		// Price.
		if (!EnoughBalance(storeItem.CostItemId, StoreHelper.GetItemPrice(storeItem.Id)))
		{
			Cost.color = Color.red;
			Price2.color = Color.red;
		}
		else
		{
			Cost.color = Color.white;
			Price2.color = Color.green;
		}

		BtnController.RefreshOrigonalColors();
		
		if (!StoreHelper.CheckItemAvailable(storeItem.Id))
		{
			// Subclasses may override this; the base version removes the widget.
			SetUnpurchasable();
		}
	}

	virtual protected void SetUnpurchasable()
	{
		gameObject.SetActive(false);
		Destroy(gameObject);
	}

	private bool EnoughBalance(int currencyId, int cost)
	{
		int balance = 0;
		Item curItem = Singleton<DataModelManager>.Instance.DataModel.Items[currencyId];
		// Currency id 0 uses the Mobage balance. Any other id uses the profile's count for that
		// item's name. A balance equal to the cost, such as 100 against 100, counts as enough.
		if (currencyId == 0)
		{
			balance = MobagePurchaseManager.Balance;
		}
		else
		{
			balance = Singleton<UserProfileManager>.Instance.UserProfile.GetCurrencyCount(curItem.Name);
		}
		return balance >= cost;
	}
	
	private IEnumerator LoadImage(StoreItem item, ItemIcon obj)
	{
		Icon.setIcon(item.AssetName, dataModel.GetStoreItemBundleId(storeItem));
		bool done = obj.loadingCompleted;
		// Polls once per frame until the icon reports it has loaded, then hides the spinner.
		while (!done)
		{
			yield return 0;
			done = obj.loadingCompleted;
		}
		LoadingSpinner.SetActive(false);
	}
	
	public void SetItemIcon(int itemId, GameObject obj)
	{
		// Looks on the object first, then in its children.
		ItemIcon icon = obj.GetComponent<ItemIcon>();
		if (icon == null)
		{
			icon = obj.GetComponentInChildren<ItemIcon>();
		}
		Item curItem = dataModel.Items[itemId];
		icon.setIcon(curItem.AssetName, dataModel.GetItemBundleId(curItem));
	}

	/// <summary>
	/// Shows the original and sale prices side by side and moves the currency icon to NewIconPos.
	/// When enable is false, it shows the single Cost label instead, and Bonus and UntimedBonus
	/// swap visibility to match.
	/// </summary>
	protected void EnableDiscountText(bool enable, bool includeTimer = true)
	{
		Cost.gameObject.SetActive(!enable);
		Discount.SetActive(enable);
		discountEnabled = enable;
		TimeLeft.gameObject.SetActive(enable);

		if(enable && storeItem != null)
		{
			Price1.text = string.Format("{0:n0}", storeItem.Price);
			Price2.text = string.Format("{0:n0}", storeItem.Price2);
			CurrencyIcon.transform.localPosition = NewIconPos.transform.localPosition;
			TimeLeft.transform.parent.gameObject.SetActive(includeTimer);
		}
		else
		{
			Cost.text = string.Format("{0:n0}", StoreHelper.GetItemPrice(storeItem.Id));
			// With a tag set, the timer's parent is left as it is.
			if(itemTag == null)
				TimeLeft.transform.parent.gameObject.SetActive(false);
		}

		Bonus.gameObject.SetActive(enable);
		UntimedBonus.gameObject.SetActive(!enable);
	}

	private bool discountEnabled = false;

	virtual protected void OnCountdownComplete()
	{
		EnableDiscountText(false);
	}

	public void RestartCountdownTimer()
	{
		// Unity's == reports true for a destroyed object, so this returns early when a profile
		// update reaches a removed widget.
		if (this == null || storeItem == null || !gameObject.activeInHierarchy)
			return;

		if (!storeItem.IsTimeLimited)
		{
			Debug.Log(storeItem.Name + " is not time limited. refusing to RestartCountdownTimer().");
			return;
		}

		TimeSpan timeLeftTilExpires = StoreHelper.GetStoreItemTimeLeft(storeItem.Id);
		
		// Any running countdown is stopped first, so only one countdown writes to TimeLeft.
		if (countdown != null)
		{
			countdown.Stop();
			countdown = null;
		}
		
		countdown = new Countdown(timeLeftTilExpires, Countdown.Format.UseTimeUtility, this, (string time)=>
		                          {
			TimeLeft.text = time;
		}, OnCountdownComplete).Start();
			
	}
}
