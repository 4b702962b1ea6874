using UnityEngine;

public class SpecialBarSegmentManager : MonoBehaviour {
	
	public GameObject[] segmentGroups;

	public void CreateSegments(int count) {
		// Segment groups are indexed from zero, so a count of 1 turns on segmentGroups[0]; a count
		// of 0 or above the array length throws.
		int index = count-1;

		if(segmentGroups[index] != null) {
			//for now just turn them all on at once.
			segmentGroups[index].SetActive(true);
		}
	}
	
}
