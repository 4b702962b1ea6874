using UnityEngine;
using System.Linq;
using ThriftDataModel;

/// <summary>
/// Widget controller displaying the start progress for each map and master rewards 
/// </summary>
public class StarCountViewController : MonoBehaviour
{
    /// <summary>
    /// Label displaying all the stars earned for a map
    /// </summary>
    public UILabel starCountLabel;

    /// <summary>
    /// Bottom button taking user to reward panel
    /// </summary>
    public GameObject bottomButton;

    /// <summary>
    /// Collection star and reward details for individual map
    /// </summary>
    public GameObject progressPanel;

    /// <summary>
    /// Label headling the progress panel
    /// </summary>
    public UILabel progressHeading;

    /// <summary>
    /// Description for the progress panel displaying user progress
    /// </summary>
    public UILabel progressDescription;

    /// <summary>
    /// Number of stars earned for a map
    /// </summary>
    public UILabel progressStarCount;

    /// <summary>
    /// Progress bar for collecting stars 
    /// </summary>
    public UIProgressBar starCountBar;

    /// <summary>
    /// Number of raward earned for a course or map. use to display balloon text
    /// </summary>
    public UILabel progressRewardCount;

    /// <summary>
    /// The master icon prefab for creating a duplicate icon
    /// </summary>
    public ItemIcon masterIcon;

    /// <summary>
    /// The master item descriptoin controller prefab 
    /// </summary>
    public ItemDescriptionButtonController iconController;

    /// <summary>
    /// Game Object for the duplicate icon created from master icon
    /// </summary>
    GameObject rewardIcon;

    /// <summary>
    /// The current map the view controller has been populated with
    /// </summary>
    int currentMapId;

    /// <summary>
    /// Star Map refresher to display the current star count for a map
    /// </summary>
    /// <param name="mapId">Course/Map Id for which the stars should be refreshed</param>
    public void RefreshStarCount(int mapId)
    {
        // Stored so that ShowProgressPanel knows which map to show.
        currentMapId = mapId; //user for showing progress panel

		starCountLabel.text = PlayerInventory.StarsEarnedForMap(mapId) + "/" + Singleton<DataModelManager>.Instance.DataModel.GetTotalStarsForMap(mapId);
    }

    /// <summary>
    /// Shows the progress panel displaying star collection progress and master prize for a map
    /// </summary>
    public void ShowProgressPanel()
    {
        // Throws if RefreshStarCount was never given a map id that exists in Maps.
        Map map = Singleton<DataModelManager>.Instance.DataModel.Maps[currentMapId];

        // Leaves without opening the panel when the reward item is missing or the reward count is
        // zero or less.
        if ((Singleton<DataModelManager>.Instance.DataModel.Items.ContainsKey(map.RewardId) == false) || map.RewardCount <= 0)
        {
            Debug.LogError(string.Format("Map rewards not setup for {0}", map.MapId));
            return;
        }

        progressPanel.SetActive(true);

        //show info depending on user progress
        if (PlayerInventory.StarsEarnedForMap(currentMapId) == Singleton<DataModelManager>.Instance.DataModel.GetTotalStarsForMap(currentMapId))
        {
            progressDescription.text = "All stars collected";
        }
        else
        {
            progressDescription.text = "Earn every star in this area to earn the bonus!";
        }

        //set star bar and counts
        progressHeading.text = "Star Collection Bonus";
        progressStarCount.text = PlayerInventory.StarsEarnedForMap(currentMapId) + " / " + Singleton<DataModelManager>.Instance.DataModel.GetTotalStarsForMap(currentMapId); ;
        progressRewardCount.text = map.RewardCount.ToString();
        // The float casts keep the fraction, e.g. 3 of 12 stars gives 0.25; a map with zero total
        // stars would divide by zero.
        starCountBar.value = ((float)PlayerInventory.StarsEarnedForMap(currentMapId) / (float)Singleton<DataModelManager>.Instance.DataModel.GetTotalStarsForMap(currentMapId));

        //show the reward icon
        if (rewardIcon != null)
        {
            // Only one reward icon is kept; the previous one goes when the panel is reopened.
            Destroy(rewardIcon);
        }

        rewardIcon = CreateItemIconWithHelpPopup(masterIcon, Singleton<DataModelManager>.Instance.DataModel.Items[map.RewardId]);
    }

    /// <summary>
    /// Hides the progress panel
    /// </summary>
    public void HideProgressPanel()
    {
        progressPanel.SetActive(false);
    }

    /// <summary>
    /// Creates the item icon prefab duplicate with item description 
    /// </summary>
    /// <returns>The item icon with help popup.</returns>
    /// <param name="masterIcon">The master ttem icon prefab.</param>
    /// <param name="reward">The reward item.</param>
    GameObject CreateItemIconWithHelpPopup(ItemIcon masterIcon, Item reward)
    {
        // The master is switched on so that the copy starts active, then switched back off below.
        masterIcon.gameObject.SetActive(true);
        GameObject newIcon = (GameObject)Instantiate(masterIcon.gameObject);
        newIcon.transform.parent = masterIcon.transform.parent;
        // Scale is reset because reparenting a copy can change its scale.
        newIcon.transform.localScale = Vector3.one;
        newIcon.transform.position = masterIcon.transform.position;

        iconController.SetDetails(reward.AssetName, Singleton<DataModelManager>.Instance.DataModel.GetItemBundleId(reward), reward.DisplayName, reward.Description, null, null, newIcon.GetComponent<ItemIcon>());
        masterIcon.gameObject.SetActive(false); 
        
        return newIcon;
    }
}
