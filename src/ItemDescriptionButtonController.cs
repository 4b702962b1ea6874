/*
 * A button that shows an item's icon and, when pressed, a popup with that icon's texture, a title
 * and a message. SetDetails points the inherited target and functionName at ShowPopup and starts
 * loading the icon. The first-time variant also remembers the item and shows a help marker.
 * ShowPopup then records the item as visited in ItemVisitedTracker and hides the marker.
 */
using UnityEngine;
using System;

public class ItemDescriptionButtonController : ButtonController
{
	public ItemIcon itemIcon;
    public GameObject firstTimeHelpIcon;

	private string message;
	private string title;
	private Action onBegin;
	private Action onEnd;
    private ThriftDataModel.Item currentItem;

    /// <summary>
    /// currentItem is only set by SetDetailsWithItemFirstTimeIconDisplay, so if Awake runs before
    /// that call the marker starts hidden.
    /// </summary>
    private void Awake()
    {
        if (firstTimeHelpIcon != null)
        {
            if (currentItem != null && !Singleton<ItemVisitedTracker>.Instance.IsVisited(currentItem))
            {
                firstTimeHelpIcon.SetActive(true);
            }
            else
            {
                firstTimeHelpIcon.SetActive(false);
            }
        }
    }
	
	public void SetDetails(string asset, int bundleId, string popupTitle, string popupMessage, Action onShow = null, Action onClose = null, ItemIcon icon = null)
	{
		// An explicit icon wins; otherwise an already assigned itemIcon is kept, and only when
		// none is set is one looked up on this object.
		if (icon != null)
		{
			itemIcon = icon;
		}
		else if (itemIcon == null)
		{
			itemIcon = GetComponent<ItemIcon>();
		}

		// Pointing target and functionName at this object makes the base button invoke ShowPopup
		// by name.
		target = gameObject;
		functionName = "ShowPopup";
		message = popupMessage;
		title = popupTitle;

		itemIcon.setIcon(asset, bundleId);
		onBegin = onShow;
		onEnd = onClose;
	}

    public void SetDetails(ThriftDataModel.Item item, Action onShow = null, Action onClose = null, ItemIcon icon = null)
    {
        SetDetails(item.AssetName, Singleton<DataModelManager>.Instance.DataModel.GetItemBundleId(item), item.DisplayName, item.Description, onShow, onClose, icon);
    }
	
    public void SetDetailsWithItemFirstTimeIconDisplay(ThriftDataModel.Item item, Action onShow = null, Action onClose = null, ItemIcon icon = null)
    {
        SetDetails(item, onShow, onClose, icon);
        currentItem = item;

        // This only switches the marker on; for visited items it stays in whatever state Awake or
        // an earlier call left.
        if (firstTimeHelpIcon != null && !Singleton<ItemVisitedTracker>.Instance.IsVisited(item))
        {
            firstTimeHelpIcon.SetActive(true);
        }
    }
    
	public void ShowPopup()
	{
		// No popup appears until the icon texture has loaded and SetDetails has supplied a
		// message.
		if(itemIcon.GetComponent<UITexture>().mainTexture == null || message == null)
			return;
		
		if(onBegin != null)
			onBegin();

        if (firstTimeHelpIcon != null && currentItem != null)
        {
            Singleton<ItemVisitedTracker>.Instance.VisitItem(currentItem);
            firstTimeHelpIcon.SetActive(false);
        }
		
		TexturedPopupSceneModel popup = TexturedPopupSceneModel.OkWithTexture(itemIcon.GetComponent<UITexture>().mainTexture, title, message, onEnd);
		PopupManager.Show(popup);
	}
}
