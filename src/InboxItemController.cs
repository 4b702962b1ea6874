/*
 * Fills one inbox row for a server gift and handles claiming it. Initialize stores the gift with
 * its parent table and scroll view. OnEnable then writes the title, message, icon and name, item
 * type, received age, and starts a once-a-minute expiry countdown. OnClaim blocks the claim with a
 * popup when the matching inventory is at its limit. Otherwise it disables the claim button and
 * sends a ClaimGiftRequest, and on success it records analytics and asks the parent table to
 * update its items.
 */
using System.Collections;
using System;
using UnityEngine;

public class InboxItemController : MonoBehaviour
{
	public UILabel GiftTitle;
	public UILabel GiftDescription;
	public ItemDescriptionButtonController ItemIconWidget;
	public UILabel ItemTypeDescription;
	public UILabel ItemNameQuantityLabel;
	public UILabel DateLabel;
	public UILabel ExpireLabel;
	public ButtonController ClaimButtonController;
	
	/// <summary>
	/// Null until Initialize runs, which is why OnEnable returns early for rows enabled before they
	/// get data.
	/// </summary>
	private ThriftProtocol.Gift gift;
	private UIPoolTable parentTable;
	private UIScrollView parentScrollView;

	public void Initialize(ThriftProtocol.Gift gift, UIPoolTable parentTable, UIScrollView parentScrollView)
	{
		this.gift = gift;	
		this.parentTable = parentTable;
		this.parentScrollView = parentScrollView;
		
		if(gameObject.activeSelf) // In case this was instantiated before we were ready
			OnEnable();
	}
	
	private void OnEnable()
	{
		if(gift == null)
			return;
		
		GiftTitle.text = gift.DescriptionText;
		GiftDescription.text = gift.MessageText;
		
		ThriftDataModel.DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;

        string itemName = string.Empty;
        // Fills both the icon widget and itemName through ref, so itemName is ready for the labels
        // below.
        PlayerInventory.SetItemIconAndName(gift.ItemType, gift.ItemId, ref ItemIconWidget, ref itemName);

		// Item types without a case keep whatever text the two labels had before; Boost shares the
		// Currency label, and Character shows the name with no quantity. Example: Armor named
		// Visor with Quantity 3 gives "Visor x3".
		switch(gift.ItemType)
		{
			case ThriftProtocol.ItemType.Armor:
				ItemTypeDescription.text = "Armor";
				ItemNameQuantityLabel.text = String.Format("{0} x{1}", itemName, gift.Quantity);
				break;
			case ThriftProtocol.ItemType.MeleeWeapon:
				ItemTypeDescription.text = "A Melee Weapon";
				ItemNameQuantityLabel.text = String.Format("{0} x{1}", itemName, gift.Quantity);
				break;
			case ThriftProtocol.ItemType.RangedWeapon:
				ItemTypeDescription.text = "A Ranged Weapon";
				ItemNameQuantityLabel.text = String.Format("{0} x{1}", itemName, gift.Quantity);
				break;
			case ThriftProtocol.ItemType.Currency:
			case ThriftProtocol.ItemType.Boost:
				ItemTypeDescription.text = "Currency";
				ItemNameQuantityLabel.text = String.Format("{0} x{1}", itemName, gift.Quantity);
				break;
			case ThriftProtocol.ItemType.Character:
				ItemTypeDescription.text = "A Transformer";
				ItemNameQuantityLabel.text = itemName;
				break;
		}

        // ts.Days truncates, so anything under 24 hours reads "Received Today" and 47 hours reads
        // "Received 1 days ago".
        TimeSpan ts = TimeSpan.FromMilliseconds(TimeUtility.ServerTs - gift.CreatedAt);
        if (ts.Days < 1)
        {
            DateLabel.text = "Received Today";
        }
        else
        {
            DateLabel.text = string.Format("Received {0} days ago", ts.Days);
        }
        // Initialize on an active row runs this again, so the previous countdown is stopped first;
        // Unity also stops it when the row is disabled.
        StopAllCoroutines();
        StartCoroutine(ShowExpirationDate(gift.ExpireAt));
		ClaimButtonController.Enable(true);
	}

    private IEnumerator ShowExpirationDate(long expiresAt)
    {
        while(true)
        {
            // Expired gifts give negative components (e.g. -90 minutes is 0 days, -1 hours, -30
            // minutes), which fall into the first branch. Examples: 1 h 20 m gives the "1 hour 20
            // minutes" text, 5 h 40 m gives "5 hours" with minutes dropped, 2 days 3 h gives "2
            // days".
            TimeSpan ts = TimeSpan.FromMilliseconds(expiresAt - TimeUtility.ServerTs);
            if (ts.Days < 1 && ts.Hours < 1 && ts.Minutes < 1)
            {
                ExpireLabel.text = "Expires Now!";
            }
            else if (ts.Days < 1 && ts.Hours < 1)
            {
                ExpireLabel.text = string.Format("Expires in  {0} minutes", ts.Minutes);
            }
            else if (ts.Days < 1 && ts.Hours == 1)
            {
                ExpireLabel.text = string.Format("Expires in 1 hour {0} minutes", ts.Minutes);
            }
            else if (ts.Days < 1)
            {
                ExpireLabel.text = string.Format("Expires in  {0} hours", ts.Hours);
            }
            else
            {
                ExpireLabel.text = string.Format("Expires in  {0} days", ts.Days);
            }

            // The label refreshes every 60 seconds until OnEnable stops this coroutine or the row
            // is disabled.
            yield return new WaitForSeconds(60.0f);
        }
    }
	
	public void OnClaim()
	{
		// Only Armor, MeleeWeapon and RangedWeapon have capacity checks; other types go straight
		// to the request.
		switch(gift.ItemType)
		{
			case ThriftProtocol.ItemType.Armor:
				// At or above Constants.inventoryLimit the claim is not sent and the popup title
				// shows the current count over the limit, e.g. "(N/limit)".
				if(Singleton<UserProfileManager>.Instance.UserProfile.Inventory.ArmorMap.Count >= Constants.inventoryLimit)
				{
					//trigger popup
					string what = "In order to claim this item, you must sell 1 or more Tech items.";
					string count = Singleton<UserProfileManager>.Instance.UserProfile.Inventory.ArmorMap.Count.ToString();
					StandardPopupDataModel d = StandardPopupDataModel.Ok("Inventory Full\n(" + count + "/" + Constants.inventoryLimit.ToString() + ")", what, StandardPopupDataModel.StandarPopupType.Normal);
					PopupManager.Show(d);
					return;
				}
				break;
			case ThriftProtocol.ItemType.MeleeWeapon:
				if(Singleton<UserProfileManager>.Instance.UserProfile.Inventory.MeleeWeaponMap.Count >= Constants.inventoryLimit)
				{
					//trigger popup
					string what = "In order to claim this item, you must sell 1 or more Melee items.";
					string count = Singleton<UserProfileManager>.Instance.UserProfile.Inventory.MeleeWeaponMap.Count.ToString();
					StandardPopupDataModel d = StandardPopupDataModel.Ok("Inventory Full\n(" + count + "/" + Constants.inventoryLimit.ToString() + ")", what, StandardPopupDataModel.StandarPopupType.Normal);
					PopupManager.Show(d);
					return;
				}
				break;
			case ThriftProtocol.ItemType.RangedWeapon:
				if(Singleton<UserProfileManager>.Instance.UserProfile.Inventory.RangedWeaponMap.Count >= Constants.inventoryLimit)
				{
					//trigger popup
					string what = "In order to claim this item, you must sell 1 or more Ranged items.";
					string count = Singleton<UserProfileManager>.Instance.UserProfile.Inventory.RangedWeaponMap.Count.ToString();
					StandardPopupDataModel d = StandardPopupDataModel.Ok("Inventory Full\n(" + count + "/" + Constants.inventoryLimit.ToString() + ")", what, StandardPopupDataModel.StandarPopupType.Normal);
					PopupManager.Show(d);
					return;
				}
				break;
		}
		
		// The button stays disabled while the claim request is pending.
		ClaimButtonController.Enable(false);
		ThriftProtocol.ClaimGiftRequest request = new ThriftProtocol.ClaimGiftRequest();
		request.GiftInstanceId = gift.InstanceId;
		
		Singleton<SessionManager>.Instance.ClaimGift(request, delegate(ThriftProtocol.Error error, ThriftProtocol.ClaimGiftResponse response)
		{
		    //delegate called asynchronously with the server response
			if(this == null)
				return;
            if (error == null)
            {
                Singleton<TF2Analytics>.Instance.ItemClaim(gift.ItemId, gift.ItemType, gift.Quantity);
                parentTable.UpdateItems();
            }
            else
            {
                Debug.LogError(error);
            }
		});
	}
}
