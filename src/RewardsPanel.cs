/*
 * Results panel that, once the base ResultsPanel is initialized, shows up to two rewards from the
 * finish response: the mission reward and the objective reward. Each one is a RewardPrefab
 * instance placed on an attach point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ThriftDataModel;
using ThriftProtocol.Mission;

public class RewardsPanel : ResultsPanel
{
    public Transform rewardAttachPoint1;
    public Transform rewardAttachPoint2;
    public GameObject RewardPrefab;
    public float rewardHelpPopupAfterTime;

    private IEnumerator Start()
    {
        // GetComponent may return this very component, since this class derives from ResultsPanel.
        ResultsPanel results = GetComponent<ResultsPanel>();
        //wait until résults panel start has been called
        while(!results.initialized)
            yield return null;
        
        int rewardCounter = 0;
        Transform currentRewardAttachPoint = rewardAttachPoint1;
        ObjectiveReward currentReward = results.serverResponse.MissionReward;
        if (currentReward != null)
        {
            rewardCounter ++;
            DisplayReward(currentReward, currentRewardAttachPoint);
        }
        // If the mission reward was shown, the objective reward moves to the second point;
        // otherwise it takes the first. Example: no mission reward and one objective reward puts
        // the objective reward on rewardAttachPoint1.
        if (rewardCounter == 1)
            currentRewardAttachPoint = rewardAttachPoint2;

        currentReward = results.serverResponse.ObjectiveReward;
        if (currentReward != null)
        {
            rewardCounter ++;
            DisplayReward(currentReward, currentRewardAttachPoint);
        }
    }
    
    private void DisplayReward(ObjectiveReward reward, Transform attachPoint)
    {
        DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
        // The item id from the server must exist in Items.
        Item item = dataModel.Items[reward.ItemId];
        GameObject rewardObject = (GameObject) Instantiate(RewardPrefab);
        RewardHolder rewardHolder = rewardObject.GetComponent<RewardHolder>();
        rewardHolder.Initialize(item, reward.Amount, attachPoint);
    }
    
    public override bool ShouldShow (PlayerStatTracker playerStats, ThriftProtocol.Mission.MissionFinishResponse serverResponse)
    {
        //show only if there is an item to show...
        return (serverResponse.MissionReward != null || serverResponse.ObjectiveReward != null);
    }
}
