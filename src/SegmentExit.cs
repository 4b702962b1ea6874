using UnityEngine;

/// <summary>
/// The end socket of a track piece: the next piece starts at its position and is linked here.
/// </summary>
public class SegmentExit : MonoBehaviour
{
	[HideInInspector]
	public Segment nextSegment;
}
