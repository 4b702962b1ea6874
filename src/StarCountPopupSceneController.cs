/*
 * Shows a map's objective-completion bonus. It uses the map id from the scene model to fill in the
 * stars earned against the total, a progress bar, the reward count and the icon of the reward
 * item. If no map reward is set up, it logs an error and leaves the labels unfilled. Continuing
 * runs the model's optional close action before closing.
 */
using ThriftDataModel;
using UnityEngine;

public class StarCountPopupSceneController : PopupController
{
    public UILabel progressHeading;
    public UILabel progressStarCount;
    public UILabel progressRewardCount;
    public UILabel progressDescription;
    public UIProgressBar starCountBar;
    public ItemDescriptionButtonController iconController;

    private StarCountPopupSceneModel model;

    void Start()
    {
        model = (StarCountPopupSceneModel)sceneModel;

        // The map is read before the reward check, because the error message uses its MapId.
        Map map = Singleton<DataModelManager>.Instance.DataModel.Maps[model.mapId];

        if (!Singleton<DataModelManager>.Instance.DataModel.IsMapRewardPresentForMap(model.mapId))
        {
            Debug.LogError("Map rewards not setup for " + map.MapId);
            return;
        }

        // The completed text appears only when the earned stars equal the map's total exactly.
        if (PlayerInventory.StarsEarnedForMap(model.mapId) == Singleton<DataModelManager>.Instance.DataModel.GetTotalStarsForMap(model.mapId))
        {
            progressDescription.text = "ALL OBJECTIVES COMPLETED";
        }
        else
        {
            progressDescription.text = "COMPLETE EVERY OBJECTIVE IN THIS AREA TO EARN THE BONUS!";
        }
        
        progressHeading.text = "OBJECTIVE COMPLETION BONUS";
        progressStarCount.text = PlayerInventory.StarsEarnedForMap(model.mapId) + " / " + Singleton<DataModelManager>.Instance.DataModel.GetTotalStarsForMap(model.mapId);
        progressRewardCount.text = map.RewardCount.ToString();
        // Float division gives the bar's fill; for example, 3 of 12 stars gives 0.25.
        starCountBar.value = (float)PlayerInventory.StarsEarnedForMap(model.mapId) / (float)Singleton<DataModelManager>.Instance.DataModel.GetTotalStarsForMap(model.mapId);
        CreateItemIconWithHelpPopup(Singleton<DataModelManager>.Instance.DataModel.Items[map.RewardId]);
    }
	
    private void CreateItemIconWithHelpPopup(Item reward)
    {
        // The three trailing nulls leave the remaining detail parameters unset.
        iconController.SetDetails(reward.AssetName,
            Singleton<DataModelManager>.Instance.DataModel.GetItemBundleId(reward),
            reward.DisplayName,
            reward.Description,
            null,
            null,
            null);
    }

    private void OnContinue()
    {
        // The close action is optional and runs before the popup closes.
        if(model.closeAction != null)
        {
            model.closeAction();
        }

        Close();
    }
}
