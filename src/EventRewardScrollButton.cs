/*
 * Fills one row of an event point-reward list: the item icon and name come from the inventory
 * helper, then the point threshold and quantity are shown, and an obtained reward is dimmed and
 * shows its completion markers.
 */
using ThriftDataModel;
using UnityEngine;

public class EventRewardScrollButton : MonoBehaviour
{

    public ItemDescriptionButtonController itemIcon;
    public UILabel itemName;
    public UILabel itemQuantity;
    public UILabel itemPointReq;
    public GameObject completedObjects;
    public UIWidget infoObjects;

    public void SetDetails(EventPointRewards reward, bool rewardObtained)
    {
        string itemNameString = string.Empty;
        PlayerInventory.SetItemIconAndName(reward.ProductType, reward.ProductId, ref itemIcon, ref itemNameString);
        itemName.text = itemNameString;
        
        // N0 groups thousands and drops decimals, e.g. 12500 reads 12,500 under a comma-grouping
        // culture.
        itemPointReq.text = reward.MinPoints.ToString("N0");
        itemQuantity.text = "QUANTITY: " + reward.Quantity;
        
        completedObjects.SetActive(rewardObtained);
        if(rewardObtained)
        {
            float scaleFactor = 0.7f; 
            // Multiplying a Color by 0.7 also scales its alpha, so alpha is set back to 1 here and
            // for every child widget.
            infoObjects.color *= scaleFactor;
            infoObjects.alpha = 1;

            UIWidget[] allWidgets = infoObjects.GetComponentsInChildren<UIWidget>();
            foreach(var widget in allWidgets)
            {
                widget.color *= scaleFactor;
                widget.alpha = 1;
            }
        }
        
        // Only the collider depth is forced to 1; width and height are kept.
        Vector3 boxColliderSize = itemIcon.GetComponent<BoxCollider>().size;
        boxColliderSize.z = 1; 
        itemIcon.GetComponent<BoxCollider>().size = boxColliderSize;
    }

}
