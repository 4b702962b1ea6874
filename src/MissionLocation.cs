/*
 * Spawns a hotspot object for each mission on the given map that is not a tutorial and whose
 * start/end window contains the current time. Each hotspot is anchored to the background, using
 * the mission's PosX/PosY as its relative offset. The work runs as a coroutine: hotspots are named
 * and parented first, then one frame passes so anchoring can place them. Only after that is
 * CreateHotSpot called on each one, so path endpoints use the final positions. Afterwards the
 * completed-mission PlayerPrefs key is deleted, so the unlock animation plays only on this load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ThriftDataModel;

public class MissionLocation : MonoBehaviour {
	public Transform missionParent;
	public GameObject background;
	private List<MissionHotSpot> missionHotSpots;
	
	public void CreateHotSpots(GameObject missionButtonCreatorPrefab, int mapId) {
		StartCoroutine(CreateHotSpotCoRoutine( missionButtonCreatorPrefab, mapId ));
	}

	private IEnumerator CreateHotSpotCoRoutine( GameObject missionButtonCreatorPrefab, int mapId )
	{
		missionHotSpots = new List<MissionHotSpot>();
		foreach (Mission mission in DataModelManager.Instance.DataModel.Missions.Values)
		{
			if (mission.MapId == mapId 
				&& !mission.IsTutorial
				&& TimeUtility.IsCurrentTimeWithinRange(mission.StartDate, mission.EndDate))
			{
				GameObject g = (GameObject) Instantiate(missionButtonCreatorPrefab);
				MissionHotSpot hotspot = g.GetComponent<MissionHotSpot>();
				UIAnchor anchor = hotspot.GetComponent<UIAnchor>();
				// The name is the mission id so that a later hotspot can find this one as its
				// prerequisite through GameObject.Find.
				g.name = mission.MissionId.ToString();
				anchor.container = background;
				
				hotspot.missionId = mission.MissionId;
				
				// Set the parent so it gets caught by the UIRoot to have anchor positions calculated
				g.transform.parent = missionParent;
				missionHotSpots.Add(hotspot);
				g.transform.localScale = Vector3.one;
				anchor.relativeOffset = new Vector2( (float) mission.PosX, (float) mission.PosY);
			}
		}

		// Use one cycle to create objects and wait for auto-resize to operate
		yield return null;

		// Now generate connecting paths
		foreach (MissionHotSpot mission in missionHotSpots) {
			mission.CreateHotSpot();
		}		

		if (PlayerPrefs.HasKey(Constants.PlayerPrefKeys.MissionComplete)) {
			PlayerPrefs.DeleteKey(Constants.PlayerPrefKeys.MissionComplete);	
		}
	}
}
