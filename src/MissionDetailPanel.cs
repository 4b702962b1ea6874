/*
 * Shows one mission's details in a panel that starts transparent and inactive. FillMissionData
 * looks up the mission and sets its name, high score, character-specific name and icon, reward
 * icon with a help popup, each objective row and the press-to-play hint. Icons are made by cloning
 * a hidden master ItemIcon under the master's own parent. The clones are kept in two fields and
 * destroyed on the next fill, so repeated calls do not stack icons.
 */
using ThriftProtocol;
using System.Collections.Generic;
using System; 
using UnityEngine;
using ThriftDataModel;

public class MissionDetailPanel : MonoBehaviour
{
    public List<ObjectiveUI> objectiveObjects;
    public UILabel missionNameLabel;
    public UILabel characterSpecificName;
    public UILabel missionRewardCount;
    public GameObject panelObj;
    public GameObject missionRewardObject;
    public ItemIcon charSpecificIcon;
    public ItemIcon missionRewardIcon;
    public ItemDescriptionButtonController missionRewardIconController;
    public UIWidget startButtonBg;
    public PressToPlayWidget pressToPlay;
    public GameObject highScoreObject;
    public UILabel highScore;

    private GameObject downloadedCharIcon;
    private GameObject downloadedRewardIcon;

    public void Awake()
    {
        // Starts fully transparent with its content object inactive.
        GetComponent<UIPanel>().alpha = 0;
        panelObj.SetActive(false);
    }
    
    public void FillMissionData(int missionId)
    {
        var mission = Singleton<DataModelManager>.Instance.DataModel.MissionDefinitionForId(missionId);
        var DataModelManagerInstance = Singleton<DataModelManager>.Instance;
        var DataModel = DataModelManagerInstance.DataModel;

        // An unknown id returns before any cleanup, so the previous contents and cloned icons stay
        // as they were.
        if ( mission == null )
            return;

        missionNameLabel.text = mission.MissionName;
        
        // A score of zero or less counts as no high score and hides that row.
        if (Singleton<UserProfileManager>.Instance.UserProfile.ScoreForMission(missionId) > 0)
        {
            highScoreObject.SetActive(true);
            highScore.text = Singleton<UserProfileManager>.Instance.UserProfile.ScoreForMission(missionId).ToString("N0");
        }
        else
        {
            highScoreObject.SetActive(false);
        }
        

        //Clean up the icons after ourselves
        if (downloadedCharIcon != null)
        {
            Destroy(downloadedCharIcon);
            downloadedCharIcon = null;
        }
        
        if (PlayerInventory.IsCharacterSpecificMission(mission))
        {
            var charGroup = DataModel.CharacterGroupMaster[mission.CharacterGroupId];
            characterSpecificName.text = charGroup.GroupName.ToUpper();

            // For other missions no new clone is made, and the old one was already destroyed
            // above, so no character icon is left.
            downloadedCharIcon = CreateItemIcon (charSpecificIcon, charGroup.Asset,
                                                 DataModel.GetCharacterGroupBundleId(charGroup));
        }
        else
        {
            characterSpecificName.text = string.Empty;
        }
        
        if (downloadedRewardIcon != null)
        {
            Destroy(downloadedRewardIcon);
            downloadedRewardIcon = null;
        }

        if (mission.RewardCount > 0)
        {
            // RewardCount > 0 is the only check, so RewardId must then resolve in Items.
            var reward = DataModel.Items[mission.RewardId];
            missionRewardObject.SetActive(true);
            missionRewardCount.text = "x" + mission.RewardCount.ToString("N0");

            //Fill in the Item Description Panel
            downloadedRewardIcon = CreateItemIconWithHelpPopup(missionRewardIcon, reward);
        }
        else
        {
            missionRewardObject.SetActive(false);
        }
        
        // Every row in the list is filled, each passed its position as the index.
        for (int i = 0; i < objectiveObjects.Count; ++i)
        {
            objectiveObjects[i].CreateObjective(mission, missionId, i);
        }                

        if ( Singleton<UserProfileManager>.Instance.UserProfile.IsFirstMissionUnlockedWithZeroStars() )
        {
            pressToPlay.gameObject.SetActive(true);
            pressToPlay.AttachToWidget(startButtonBg);
        }
        else
        {
            pressToPlay.gameObject.SetActive(false);
        }
    }

    // Use this when some plumbing needs to be done under the icon; this is a total hack.
    private GameObject CreateItemIcon(ItemIcon masterIcon, string asset, int bundleId)
    {
        // Instantiate copies the active state, so the master is switched on to make an active
        // clone and then hidden again; only clones are ever seen.
        masterIcon.gameObject.SetActive(true);
        GameObject cloneIcon = (GameObject)GameObject.Instantiate(masterIcon.gameObject);
        ItemIcon iCloneIcon = cloneIcon.GetComponent<ItemIcon>();
        cloneIcon.transform.parent = masterIcon.transform.parent;
        // Assigning the parent keeps world scale, so local scale is reset to one afterwards.
        cloneIcon.transform.localScale = Vector3.one;
        iCloneIcon.setIcon(asset, bundleId);
        masterIcon.gameObject.SetActive(false);
        return cloneIcon;
    }
    
    private GameObject CreateItemIconWithHelpPopup(ItemIcon masterIcon, Item reward)
    {
        masterIcon.gameObject.SetActive(true);
        GameObject cloneIcon = (GameObject)GameObject.Instantiate(masterIcon.gameObject);
        cloneIcon.transform.parent = masterIcon.transform.parent;
        cloneIcon.transform.localScale = Vector3.one;
        // Unlike CreateItemIcon, this clone is also placed at the master's world position.
        cloneIcon.transform.position = masterIcon.transform.position;
        // The help-popup controller is pointed at the clone, so it describes the reward item
        // through the visible icon.
        missionRewardIconController.SetDetails(reward.AssetName, 
                                               Singleton<DataModelManager>.Instance.DataModel.GetItemBundleId(reward), 
                                               reward.DisplayName, 
                                               reward.Description, 
                                               null,
                                               null,
                                               cloneIcon.GetComponent<ItemIcon>());
        masterIcon.gameObject.SetActive(false);
        return cloneIcon;
    }
}
