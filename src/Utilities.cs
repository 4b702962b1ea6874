/*
 * Static helpers for scene objects: reparenting with a reset local transform, wrapping indices,
 * filtering objects by tag components, weighted random choice, searching parents for a component,
 * replaying tweens, short number text and destroying children. The two tag filters work in
 * opposite directions. GetObjectsWithTags keeps objects whose tags include every requested tag,
 * while GetWeightedObjectsWithTags keeps objects whose tags all appear among the requested ones.
 * InstanceCache.ClearCache uses DestroyAllChildren to empty its holder.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class WeightedObject {
	public GameObject gameObject;
	public float weight;
	public float penaltyCount;
	public float penaltyTimer;
	public float penaltyDecayTime;
	public float originalWeight;
}

public class Utilities : MonoBehaviour {
	public static void ReparentTransformWRT(Transform parentObj, Transform childObj) {
		childObj.parent = parentObj;
		// Local values are reset after reparenting, so the child sits exactly on the parent's
		// pivot with unit local scale.
		childObj.localScale = Vector3.one;
		childObj.localPosition = Vector3.zero;
		childObj.localRotation = Quaternion.identity;
	}

	public static int NextCircularIndex(int currIndex, int offset, int length) {
		// For length 5, index 1 and offset -7, the offset becomes -2, the index -1, then 4. With
		// currIndex already in 0..length-1, the result stays in that range.
		offset %= length;
		currIndex += offset;
		if(currIndex < 0) currIndex += length;
		return currIndex % length;
	}

	public static List<GameObject> GetObjectsWithTags<T, U>(List<GameObject> objects, List<T> tags) where T:struct where U:Component, ITaggable<T> {
		List<GameObject> toReturn = new List<GameObject>();
		for(int i=0;i<objects.Count;i++) {
			GameObject curObject = objects[i];
			U taggable = curObject.GetComponent<U>();
			// Objects without a U component are skipped.
			if(!taggable) continue;

			List<T> tags2 = taggable.GetTags();
			int j;
			// j reaches tags.Count only if every requested tag was found in tags2, so an empty
			// tags list keeps every object that has a U component.
			for(j=0;j<tags.Count;j++) {
				int k;
				for(k=0;k<tags2.Count;k++) {
					if(tags[j].Equals(tags2[k])) {
						break;
					}
				}

				// k ran past the end, so this requested tag is missing and the object fails.
				if(k >= tags2.Count) {
					break;
				}
			}

			if(j >= tags.Count) {
				toReturn.Add(objects[i]);
			}
		}

		return toReturn;
	}

	public static void SafelyExecuteMultiCastDelegateUsingReflection(Delegate delegates, params object[] inputParams) {
		if (delegates == null) return;
		
		Delegate[] sub_Delegates = delegates.GetInvocationList();
		// Each handler runs on its own, so when one throws, its exception is logged and the rest
		// still run.
		foreach (Delegate t in sub_Delegates) {
			try { t.DynamicInvoke(inputParams); }
			catch (Exception ex) { Debug.LogException(ex); }
		}
	}

	public static List<WeightedObject> GetWeightedObjectsWithTags<T, U>(List<WeightedObject> objects, List<T> tags) where T:struct where U:Component, ITaggable<T> {
		List<WeightedObject> toReturn = new List<WeightedObject>();

		for(int i=0;i<objects.Count;i++) {
			GameObject curObject = objects[i].gameObject;
			// A null entry is logged and the editor is asked to pause.
			if (curObject == null) {
				Debug.LogError("Object at index " + i + " is null!");
				Debug.Break();
			}

			U taggable = curObject.GetComponent<U>();

			if(taggable == null) {
				Debug.LogError("Could not find component " + typeof(U) + " in object " + curObject.name);
				Debug.Break();
			}

			List<T> tags2 = taggable.GetTags();
			bool hasElem = true;

			// An object with an empty tag list passes, since none of its tags can be missing from
			// tags.
			for(int j=0;j<tags2.Count;j++) {
				if(!tags.Contains(tags2[j])) {
					hasElem = false;
					break;
				} 
			}

			if(hasElem) {
				toReturn.Add(objects[i]);
			}
		}

		return toReturn;
	}

	public static WeightedObject GetRandomWeightedObject(List<WeightedObject> objects) {
		float totalWeight = 0f;
		for(int i=0;i<objects.Count;i++) {
			totalWeight += objects[i].weight;
		}

		// Each object owns a slice of 0..totalWeight as wide as its weight. For weights 1 and 3
		// and a draw of 2.5, the remainder goes to 1.5, then -1.5, so the second object is
		// returned.
		float randomWeight = UnityEngine.Random.Range(0f, totalWeight);
		for(int i=0;i<objects.Count;i++) {
			randomWeight -= objects[i].weight;

			if(randomWeight <= 0f) {
				return objects[i];
			}
		}

		// The last entry is the fallback when the subtraction never reaches zero.
		return objects[objects.Count-1];
	}

	public static T GetComponentInParents<T>(Transform toUse) where T:Component {
		T toReturn = toUse.GetComponent<T>();

		// Climbs one parent at a time, starting with toUse itself, and returns null once the root
		// also lacks T.
		while(!toReturn && toUse.parent != null) {
			toUse = toUse.parent;
			toReturn = toUse.GetComponent<T>();
		}

		return toReturn;
	}

	public static void FireAllNGUITweens(GameObject element) {
		UITweener[] tweens = element.GetComponents<UITweener>();
		foreach(UITweener tween in tweens) {
			// Rewinding before PlayForward makes each tween replay from its start even if it has
			// already run.
			tween.ResetToBeginning();
			tween.PlayForward();
		}
	}

	public static void FireAllNGUITweensInChildren(GameObject element) {
		// Unlike FireAllNGUITweens, this also covers children, though only active ones by default.
		UITweener[] tweens = element.GetComponentsInChildren<UITweener>();
		foreach(UITweener tween in tweens) {
			tween.ResetToBeginning();
			tween.PlayForward();
		}
	}

	public static string ShrinkIntToThousands(int val, int originalPreserveLength=1) {
		// Integer division truncates, so 1999 gives "1k" and 12500 gives "12k". A value whose
		// text, minus sign included, is no longer than originalPreserveLength keeps its full
		// grouped form, as does any value under 1000.
		int before = val / 1000;

		int length = val.ToString().Length;

		string normalizedVal = val.ToString("N0");

		string newStr = before == 0 ? normalizedVal : before.ToString("N0") + "k";
		return length > originalPreserveLength ? newStr : normalizedVal;
	}

	public static void DestroyAllChildren(GameObject g) {
		// Children are walked from last to first, so the indexes still to visit stay valid as each
		// child is destroyed immediately.
		for(int i=g.transform.childCount-1;i>=0;i--) {
			TF2Memory.CleanGameObject(g.transform.GetChild(i).gameObject);
		}
	}
}
