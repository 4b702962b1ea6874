/*
 * Places a reward under a given root, shows its count (count 3 reads x3) and sets up its item
 * details.
 */
using UnityEngine;
using ThriftDataModel;

public class RewardHolder : MonoBehaviour
{
    public UILabel itemCount;
    public ItemDescriptionButtonController itemController;

    public void Initialize(Item item, int count, Transform rootObject)
    {
        Utilities.ReparentTransformWRT(rootObject, transform);
        itemCount.text = "x" + count;
        itemController.SetDetailsWithItemFirstTimeIconDisplay(item, null, null, null);
    }
}
