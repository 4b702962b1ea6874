/*
 * Picks one of three result layouts once the panel is initialized, and always asks to be shown.
 */
using System.Collections;
using System.Collections.Generic;
using ThriftProtocol.Mission;
using ThriftDataModel;
using ThriftProtocol;
using UnityEngine;

/*! Used in the ResultsScreen
 */
public class MissionCompletionPanel : ResultsPanel
{
	public UILabel missionDescriptionLabel;
	public float rewardHelpPopupAfterTime;
	
	public GameObject winParent;
	public GameObject looseParent;
	public GameObject winAfterObjectives;
	
	#region UnityLifecycle
	IEnumerator Start()
	{
		while(initialized == false)
			yield return null;
				
	 	// All three layouts start hidden so that exactly one is turned on below. The win layout
	 	// with the objective description shows when the server returned an objective reward and
	 	// the mission counts toward the map reward. The after-objectives win shows for any other
	 	// success, and the loss layout shows on failure.
	 	winParent.SetActive(false);
	 	winAfterObjectives.SetActive(false);
	 	looseParent.SetActive(false);
		if (missionSuccessful)
		{
			if (serverResponse.ObjectiveReward != null && mission.IsContributingToMapReward)
			{
				winParent.SetActive(true);
				missionDescriptionLabel.text = playerStats.currentObjective.Description;
			}
			else
			{	
				winAfterObjectives.SetActive(true);
			}
		}
		else
		{
			looseParent.SetActive(true);
		}
	}
	#endregion
	
	#region ResultsPanel
	public override bool ShouldShow(PlayerStatTracker playerStats, MissionFinishResponse serverResponse)
	{
		return true; 
	}
	#endregion
}
