/*
 * Places one mission's button on the map and, when the mission is open, draws a path to it from
 * the mission that unlocks it. CreateHotSpot reads the mission from the data model and
 * instantiates a locked button under this object. It unlocks the button with the player's saved
 * stars, or with zero stars when the mission has no prerequisite or the prerequisite has at least
 * one star. RedrawPathSegments builds the path objects once into pathSegments and sets unlockRoot
 * to the first segment. The prerequisite's hotspot is found by GameObject.Find, so it must already
 * exist under its mission id name before CreateHotSpot runs.
 */
using UnityEngine;
using System.Collections.Generic;
using ThriftDataModel;
using ThriftProtocol;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public class MissionHotSpot : MonoBehaviour {
	public int missionId;
	
	private Mission mission;
	/// <summary>
	/// Progress of the prerequisite mission; stays null when there is no prerequisite or the player
	/// has no record of it.
	/// </summary>
	private MissionState prereqMissionState;
	/// <summary>
	/// Hotspot of the prerequisite mission, looked up only when it is on the same map; null means
	/// no path is drawn.
	/// </summary>
	private GameObject prevMissionObject;
    private GameObject missionButtonObj;
	
	/// <summary>
	/// First path segment, set by RedrawPathSegments; its AnimateIn chain plays the unlock
	/// animation.
	/// </summary>
	GameObject unlockRoot;
	
	public GameObject missionButtonPrefab;
	public GameObject lineSegmentPrefab;
	/// <summary>
	/// Created once, on the first unlocked redraw; holds one segment per path point.
	/// </summary>
	private List<GameObject> pathSegments;
	
	public void Awake() {
		prereqMissionState = null;
	}	
	
	public void CreateHotSpot() {
		mission = DataModelManager.Instance.DataModel.Missions[missionId];
		string invalidReason = string.Empty;
		if (DataModelManager.Instance.DataModel.IsMissionDataValid(mission, out invalidReason)) {
			bool unlocked = false;
			
			// Start a 3-star mission button
			missionButtonObj = Instantiate( missionButtonPrefab ) as GameObject;
			missionButtonObj.transform.parent		= transform;
			missionButtonObj.transform.localPosition	= Vector3.zero;
			missionButtonObj.transform.localScale		= Vector3.one;
			
			// Setup the missionButton properties
			MissionButton missionButton = missionButtonObj.GetComponent<MissionButton>();
			missionButton.missionId = missionId;
			missionButton.Lock();
			
			if (mission != null) {
				// A negative UnlockedBy means the mission has no prerequisite, so it is open from
				// the start.
				if (mission.UnlockedBy < 0) {
					unlocked = true;
				}
				else {
					// Unlock if previous mission is found
					prevMissionObject = DataModelManager.Instance.DataModel.Missions[mission.UnlockedBy].MapId == mission.MapId ? GameObject.Find(mission.UnlockedBy.ToString()) : null;
					if (UserProfileManager.Instance.UserProfile.MissionProgress.ContainsKey(mission.UnlockedBy)) {
						prereqMissionState = UserProfileManager.Instance.UserProfile.MissionProgress[mission.UnlockedBy];
						if (prereqMissionState != null && prereqMissionState.Stars > 0) {
							unlocked = true;
						}
					}
				}
				
				// A saved record wins: a mission with progress is unlocked with its stars even if
				// the prerequisite check failed.
				if (UserProfileManager.Instance.UserProfile.MissionProgress.ContainsKey(missionId)) {
					missionButton.Unlock(UserProfileManager.Instance.UserProfile.MissionProgress[missionId].Stars, mission);
				}
				else if (unlocked) {
					missionButton.Unlock(0, mission);
				}

				RedrawPathSegments(unlocked);
				// The unlock animation plays only when the mission id stored in PlayerPrefs equals
				// UnlockedBy and that mission has exactly one star. For example, finishing mission
				// 4 with one star animates the path into mission 5.
				if (unlockRoot && PlayerPrefs.HasKey(Constants.PlayerPrefKeys.MissionComplete) && PlayerPrefs.GetInt(Constants.PlayerPrefKeys.MissionComplete) == mission.UnlockedBy && prereqMissionState.Stars == 1) {
					unlockRoot.GetComponent<AnimateIn>().PrepareAnimation();
					unlockRoot.GetComponent<AnimateIn>().StartAnimating();
				}
			}
		}
		else {
			Debug.LogError(invalidReason);
		}
	}
	
	public void RedrawPathSegments( bool unlocked ) {
		if (!unlocked) {
			return;
		}
		
		// Without a prerequisite object there is nothing to connect, so nothing is built.
		if (prevMissionObject != null) {
			
			List<Vector3> points = new List<Vector3>();
			// Z is flattened to 0 so the angle and distance below are measured in the XY plane.
			points.Add(new Vector3(prevMissionObject.transform.position.x, prevMissionObject.transform.position.y, 0f));
			points.Add(new Vector3(transform.position.x, transform.position.y, 0f));

			if(pathSegments == null) {
				pathSegments = new List<GameObject>();
				// do the screen space line chunks here
				for(int a = 0; a < points.Count; a++) {
					// generate segment
					GameObject line = Instantiate(lineSegmentPrefab) as GameObject;		
					line.transform.parent = transform;
					line.transform.localScale = Vector3.one;
					
					// positioning
					line.transform.position = points[a];
					pathSegments.Add(line);
				}
				// hide the button line
				pathSegments[(pathSegments.Count-1)].SetActive(false);
			}
			
			// iterate list and do rotations and lengths
			GameObject prevLine = null;
			for(int i = 0; i < points.Count; i++) {
				GameObject curLine = pathSegments[i];	
				if (prevLine != null) {
					Vector3 v = curLine.transform.position - prevLine.transform.position;
					// Vector3.Angle only returns 0 to 180 degrees, so a downward vector is flipped
					// up, measured, then turned a further 180 degrees. For example, v = (0,-5)
					// becomes (0,5), which gives an angle of 90 and a final rotation of 270,
					// pointing down.
					if (v.y < 0) {
						v.x *= -1;
						v.y *= -1;
						prevLine.transform.rotation = Quaternion.Euler(0, 0, Vector3.Angle(Vector3.right, v)) * Quaternion.Euler(0, 0, 180);
					}
					else {
						prevLine.transform.rotation = Quaternion.Euler(0, 0, Vector3.Angle(Vector3.right, v));
					}
					
					// segment length
					var length = Vector3.Distance(curLine.transform.localPosition,prevLine.transform.localPosition);
					prevLine.GetComponent<MissionPathSegment>().SetTotalSegmentLength((int)length, true);

					prevLine.GetComponent<AnimateIn>().nextObject 				= curLine;
					
					// set the unlockRoot if not set
					if (unlockRoot == null) {
						unlockRoot = prevLine;
					}
				}
				prevLine = curLine;
			}
			// ultimately set one last nextObject target
			pathSegments[(pathSegments.Count-2)].GetComponent<AnimateIn>().nextObject = missionButtonObj;
		}
    }
}
