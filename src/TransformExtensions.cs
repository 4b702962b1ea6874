/*
 * Transform helpers: a breadth-first search by name through the hierarchy, and resets of position,
 * rotation and scale in local or world space.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class TransformExtensions
{
	public static Transform FindBFS(this Transform parent, string name)
	{
		Transform target = null;
		Queue<Transform> queue = new Queue<Transform>();
	
		queue.Enqueue(parent);
		while (queue.Count > 0)
		{
			Transform cur = queue.Dequeue();
			
			// Transform.Find looks only at direct children (or a path), so each level is fully
			// checked before deeper ones; the parent itself is never matched.
			target = cur.Find(name);
			if (target != null)
				return target;
			
			foreach (Transform t in cur)
				queue.Enqueue(t);
		}
		return null;
	}
	
	public static void ResetLocal(this Transform trans)
	{
		trans.localPosition = Vector3.zero;
		trans.localScale = Vector3.one;
		trans.localRotation = Quaternion.identity;
	}
	
	public static void ResetWorld(this Transform trans)
	{
		trans.position = Vector3.zero;
		// Scale is set locally because Unity has no settable world scale.
		trans.localScale = Vector3.one;
		trans.rotation = Quaternion.identity;
	}
}
