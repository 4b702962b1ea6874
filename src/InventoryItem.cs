/*
 * Fills one inventory cell from a data-model item: its display name, the player's currency count
 * for that item, and an icon button whose popup shows the item description.
 */
using UnityEngine;

public class InventoryItem : MonoBehaviour 
{
	public UILabel ItemName;
	public UILabel ItemCount;
	public ItemDescriptionButtonController ItemIcon;
	
	private int itemCount;
	private string itemName;
	
	public void InitItem(ThriftDataModel.Item item)
	{
		ThriftDataModel.DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
				
		ItemName.text = item.DisplayName;
		
        int count = Singleton<UserProfileManager>.Instance.UserProfile.GetCurrencyCount(item.Name);
        // A count of zero or less hides the count label's parent object instead of showing "0";
        // nothing in this method turns it back on.
        if (count > 0)
        {
            ItemCount.text = count.ToString();
        }
        else
        {
            ItemCount.transform.parent.gameObject.SetActive(false);
        }

		string avatarBundleName = item.AssetName;
        // The bundle id comes from the data model so the icon loads from the item's asset bundle.
        var bundleId = dataModel.GetItemBundleId(item);
        ItemIcon.SetDetails(avatarBundleName, bundleId, item.DisplayName, item.Description);
	}
}
