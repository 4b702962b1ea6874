/*
 * Fills one objective row of a mission: the description, the first-time reward icon and count, and
 * a locked, active or completed look. The objective id comes from the player's profile for the
 * given mission and index. The row's state comes from comparing the mission's saved stars with
 * that index. Each call destroys the icon made by the previous call, so the same row can be
 * refilled.
 */
using UnityEngine;
using ThriftDataModel;

public class ObjectiveUI : MonoBehaviour
{
    public GameObject lockedObject;
    public GameObject activeObject;
	public GameObject completedObject;
    public Color labelColorLocked;
    public Color labelColorActive;
    public Color labelColorCompleted;
    public UILabel description;
    public ItemIcon rewardIcon;
    public ItemDescriptionButtonController rewardButtonController;
    public UILabel rewardQuantity;
	public Vector3 activeScale;
	
	private GameObject downloadedObjectiveRewardIcon = null;
	
	public void CreateObjective(Mission mission, int missionId, int objectiveIndex)
    {
        DataModel model = DataModelManager.Instance.DataModel;
		int objectiveId = UserProfileManager.Instance.UserProfile.ObjectiveForMission(mission, objectiveIndex);
        Objective objective = model.ObjectiveDefinitionForId(objectiveId);
        Item reward = objective != null ? model.Items[objective.FirstTimeRewardId] : null;

        if (downloadedObjectiveRewardIcon != null)
        {
            Destroy(downloadedObjectiveRewardIcon);
            downloadedObjectiveRewardIcon = null;
        }
		
		// Scale is reset before the early return, so a row enlarged while active does not stay
		// enlarged.
		transform.localScale = Vector3.one;

        if (objective == null)
        {
            return;
        }

        // populate states
        description.text = objective.Description;
        rewardQuantity.text = "x" + Utilities.ShrinkIntToThousands(objective.FirstTimeRewardCount, 6);
        downloadedObjectiveRewardIcon = CreateItemIcon(rewardIcon, reward);
		
		bool isCompleted = false;
		bool isActive = false;
		
		// Stars count finished objectives in order. With 2 stars, indices 0 and 1 are completed,
		// index 2 is active and higher indices are locked. With no saved progress, only index 0 is
		// active.
		if (UserProfileManager.Instance.UserProfile.MissionProgress.ContainsKey(missionId)) {
            ThriftProtocol.MissionState curState = UserProfileManager.Instance.UserProfile.MissionProgress[missionId];
            if (curState.Stars > objectiveIndex) {
                isCompleted = true;
            }
            if (curState.Stars == objectiveIndex) {
				isActive = true;
            }
        }
		else if (objectiveIndex == 0) {
			isActive = true;
		}
		
		// All three state objects are cleared first so that exactly one ends up shown.
		lockedObject.SetActive(false);
		activeObject.SetActive(false);
		completedObject.SetActive(false);
		
		if (isCompleted) {
			// Mission is completed
			completedObject.SetActive(true);
			description.color = labelColorCompleted;
		}
		else if (isActive) {
			// Objective is active
			activeObject.SetActive(true);
			description.color = labelColorActive;
			transform.localScale = activeScale;
		}
		else {
			// Mission objective is locked
			lockedObject.SetActive(true);
			description.color = labelColorLocked;
		}
    }

    /// <summary>
    /// Clones the template icon in place and gives the reward button the clone with the item's
    /// details, then hides the template again. The template is activated first so the clone starts
    /// active.
    /// </summary>
    private GameObject CreateItemIcon(ItemIcon masterIcon, Item reward)
    {
        masterIcon.gameObject.SetActive(true);
        GameObject itemIcon = GameObject.Instantiate(masterIcon.gameObject) as GameObject;
		itemIcon.transform.parent = masterIcon.transform.parent;
		itemIcon.transform.localScale = Vector3.one;
        itemIcon.transform.position = masterIcon.transform.position;
        rewardButtonController.SetDetails(reward.AssetName, DataModelManager.Instance.DataModel.GetItemBundleId(reward), reward.DisplayName, reward.Description, null, null, itemIcon.GetComponent<ItemIcon>());
        masterIcon.gameObject.SetActive(false);
        return itemIcon;
    }
}
