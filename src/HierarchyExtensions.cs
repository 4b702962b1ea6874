using UnityEngine;

/// <summary>
/// Hierarchy helpers, callable as extension methods or statically.
/// </summary>
public static class HierarchyExtensions
{
	/// <summary>
	/// The first T on this transform or one of its parents, or null.
	/// </summary>
	public static T GetComponentInParents<T>(this Transform transform) where T : Component
	{
		return Utilities.GetComponentInParents<T>(transform);
	}

	/// <summary>
	/// Attaches child at this transform's origin, keeping the child's own scale.
	/// </summary>
	public static void MakeChild(this Transform parent, Transform child)
	{
		Vector3 scale = child.localScale;
		child.parent = parent;
		child.localPosition = Vector3.zero;
		child.localRotation = Quaternion.identity;
		child.localScale = scale;
	}

	public static void SetChildrenActiveRecursively(this GameObject gameObject, bool active)
	{
		foreach (Transform child in gameObject.transform) {
			child.gameObject.SetActive(active);
			SetChildrenActiveRecursively(child.gameObject, active);
		}
	}
}
