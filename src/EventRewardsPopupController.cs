/*
 * Lists event point rewards in a pooled scrolling table. Start hides both holders and waits for
 * StartupManager. ReadyCallBack then chooses either the rewards newly earned by the latest points
 * or all rewards of the event, and sorts them by MinPoints. It builds one button per reward and
 * registers this object with the UIPoolTable as its TableItemFactory. The pool then uses GetItem
 * and ReleaseItem to move these prebuilt buttons between the scroll parent and this popup.
 */
using System;
using System.Linq;
using UnityEngine;
using ThriftDataModel;
using ThriftProtocol;

public class EventRewardsPopupController : PopupController, TableItemFactory
{
    public UILabel title;
	public UIPoolTable poolTable;
	public Transform scrollParent;
    public GameObject rewardPrefab;
    public GameObject allRewadsHolder; // Holder for achived and unachieved rewards
    public GameObject obtainedRewardsHolder; // Holder for newly obtained rewards

    /// <summary>
    /// Built once in ReadyCallBack; GetItemCount reads its length, so the pool is only given this
    /// factory after the array exists.
    /// </summary>
    private GameObject[] rewardButtons;

    private EventRewardsPopupModel currentModel;

    private void Start()
	{
        currentModel = (EventRewardsPopupModel) sceneModel;

        // Hack: To stop holders from appearing and disappearing

        allRewadsHolder.SetActive(false);
        obtainedRewardsHolder.SetActive(false);

		Singleton<StartupManager>.Instance.Callback(() => ReadyCallBack());
	}

	private void OnCloseButton()
	{
		// The model's override runs before the popup closes, not instead of closing.
		if(currentModel.onCloseOverride != null)
			currentModel.onCloseOverride();

        Close();
	}

	#region TableItemFactory Implementation
	public int GetItemCount()
	{
		return rewardButtons.Length;
	}
	
	public GameObject GetItem(int index)
	{
		rewardButtons[index].transform.parent = scrollParent;        
        // Each row is forced to the prefab's width, whatever width it had before.
        rewardButtons[index].GetComponent<UIWidget>().width = rewardPrefab.GetComponent<UIWidget>().width;
		return rewardButtons[index];
	}
	
	public int GetItemHeight(int index, int atWidth)
	{
        // Every row has the prefab's height; index and width are ignored.
        return rewardPrefab.GetComponent<UIWidget>().height;
	}
	
	public void ReleaseItem(GameObject item)
	{
        // Released rows are reparented to the popup rather than destroyed, so GetItem can hand the
        // same object out again.
        item.transform.parent = this.transform;
	}
	#endregion


    private void ReadyCallBack()
    {
        EventPointRewards[] rewards = null;

        if(currentModel.isShowingOnlyNewlyObtainedRewards)
        {
            // In this mode only the rewards unlocked by eventPointsEarned, on top of
            // totalEventPoints, are fetched for the event.
            rewards = Singleton<DataModelManager>.Instance.DataModel.RewardsForEventPointsEarned(currentModel.eventId, currentModel.totalEventPoints, currentModel.eventPointsEarned);
            title.text = "REWARDS RECEIVED";
            obtainedRewardsHolder.SetActive(true);
           
        }
        else
        {
			rewards = Singleton<DataModelManager>.Instance.DataModel.EventPointRewards[currentModel.eventId].ToArray();
            title.text = "REWARDS";
            allRewadsHolder.SetActive(true);		
        }

		// Ascending by MinPoints.
		System.Array.Sort(rewards, (x, y) => x.MinPoints.CompareTo(y.MinPoints));

		rewardButtons = new GameObject[rewards.Length];
		for(int i = 0; i < rewardButtons.Length; ++i) {

			rewardButtons[i] = (GameObject) Instantiate(rewardPrefab);
            // In newly-obtained mode the achieved flag is always false. Otherwise it compares
            // points with each threshold: 500 points marks rewards at 100 and 500 as achieved but
            // not 1000.
            rewardButtons[i].GetComponent<EventRewardScrollButton>().SetDetails(rewards[i], 
                currentModel.isShowingOnlyNewlyObtainedRewards ? false : currentModel.totalEventPoints >= rewards[i].MinPoints);

			Utilities.ReparentTransformWRT(scrollParent, rewardButtons[i].transform);
			// Rows are stacked downward by one row height, so row i sits at y = -height * i.
			rewardButtons[i].transform.localPosition = new Vector3(0, -GetItemHeight(0,0) * i, 0);
		}

		poolTable.SetItemPool(this);
    }
}
