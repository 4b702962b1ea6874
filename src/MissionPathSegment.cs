/*
 * Keeps a path segment's full length and the length currently drawn, and every frame stretches
 * dashObject to the current length. The sprite is moved by half its width so it grows from the
 * segment origin along +X, the direction RedrawPathSegments rotates toward the next point.
 */
using UnityEngine;

public class MissionPathSegment : MonoBehaviour {
	private int segmentLength;
	private int currentLength;
	
	public int TotalSegmentLength() {
		return segmentLength;
	}
	
	public int CurrentSegmentLength() {
		return dashObject.width;
	}
	/// <summary>
	/// With trackTotal false, only the total is stored and the drawn length is left as it was.
	/// </summary>
	public void SetTotalSegmentLength(int length, bool trackTotal) {
		segmentLength = length;
		if (trackTotal) {
			SetSegmentLength(length);
		}
	}
	
	void Update() {
		dashObject.width = currentLength;
		dashObject.transform.localPosition = new Vector3(dashObject.width * 0.5f, 0, 0);
	}
	
	public void SetSegmentLength(int length) {
		currentLength = length;
	}
	
	public UISprite dashObject;
	public int dashLength;
	
}
