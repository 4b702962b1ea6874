using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One piece of track. Its origin is placed at the previous piece's exit; obstacle groups carrying
/// obstacleTags are put at each obstacle slot, and enemy spawn points are its children.
/// </summary>
public class Segment : MonoBehaviour, ICacheable
{
	public SegmentExit exit;
	public List<Transform> obstacleSlots = new List<Transform>();
	public List<TF2Environment.ObstacleTag> obstacleTags = new List<TF2Environment.ObstacleTag>();

	/// <summary>
	/// The prefab this piece was made from, set by the factory; the pool key.
	/// </summary>
	[HideInInspector]
	public GameObject prefab;

	public GameObject CacheKey()
	{
		return prefab;
	}
}
