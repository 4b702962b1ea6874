using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out track pieces of one environment: a random prefab from the list, taken from the shared
/// pool when one is free, placed at the exit it continues and linked to it.
/// </summary>
public class SegmentFactory : MonoBehaviour
{
	public List<Segment> segments = new List<Segment>();

	InstanceCache cache;

	public void SetCacheObject(InstanceCache cacheObject)
	{
		cache = cacheObject;
	}

	public Segment GetPathSegment(SegmentExit exit)
	{
		if (segments.Count == 0) {
			Debug.LogError(name + " has no segments to use!");
			return null;
		}
		GameObject prefab = segments[Random.Range(0, segments.Count)].gameObject;
		Segment segment = cache.RetrieveOrCreate<Segment>(prefab).GetComponent<Segment>();
		segment.prefab = prefab;
		segment.transform.parent = null;
		segment.transform.position = exit.transform.position;
		segment.transform.rotation = exit.transform.rotation;
		segment.exit.nextSegment = null;
		exit.nextSegment = segment;
		return segment;
	}
}
