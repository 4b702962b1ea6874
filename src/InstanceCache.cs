/*
 * Pools inactive GameObjects under a key object so they can be reused instead of recreated. Store
 * files a component's GameObject under the key from its CacheKey, moves it under the shared holder
 * object and deactivates it. Retrieve takes the oldest entry for a key and reactivates it, and
 * RetrieveOrCreate instantiates the key object when nothing is pooled. ClearCache destroys every
 * child of the holder through TF2Memory.CleanGameObject, which also destroys their meshes, and
 * then empties the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class TF2Memory {
	public static void CleanGameObject(GameObject g) {
		// Activating the object and its children first lets GetComponentsInChildren, which skips
		// inactive objects by default, find every MeshFilter.
		g.SetActive(true);
		g.SetChildrenActiveRecursively(true);

		MeshFilter[] filters = g.GetComponentsInChildren<MeshFilter>();
		foreach(MeshFilter mF in filters){
			UnityEngine.Object.DestroyImmediate(mF.mesh);
		}
		
		filters = g.GetComponents<MeshFilter>();
		foreach(MeshFilter mF in filters){
			UnityEngine.Object.DestroyImmediate(mF.mesh);
		}

		UnityEngine.Object.DestroyImmediate(g);
	}
}

[System.Serializable]
public class InstanceCache  {
	public Dictionary<GameObject, List<GameObject>> cache;
	public GameObject inactiveObjects;

	public InstanceCache(GameObject inactivesGameObject) {
		cache = new Dictionary<GameObject, List<GameObject>>();
		inactiveObjects = inactivesGameObject;
	}

	public void ClearCache() {
		Utilities.DestroyAllChildren(inactiveObjects);
		cache.Clear();
	}

	public void Store<T>(T component) where T:Component, ICacheable {
		GameObject key = component.CacheKey();
		if(!cache.ContainsKey(key)) {
			cache[key] = new List<GameObject>();
		}

		// The scan compares by reference, so storing the same GameObject again returns early and
		// does not add a second entry or reparent it.
		foreach(var x in cache[key]) {
			if(x == component.gameObject) {
				return;
			}
		}

		cache[key].Add(component.gameObject);
		component.gameObject.transform.parent = inactiveObjects.transform;
		component.gameObject.SetActive(false);
	}

	public GameObject Retrieve<T>(GameObject obj) where T:Component, ICacheable {
		GameObject key = obj;
		if(!cache.ContainsKey(key)) {
			return null;
		}

		List<GameObject> list= cache[key];
		if(list == null || list.Count == 0) {
			return null;
		}

		// Entries come out in the order they were stored, oldest first, and the emptied list stays
		// in the dictionary.
		GameObject toReturn = list[0];
		list.RemoveAt(0);
		toReturn.SetActive(true);

		return toReturn;
	}

	public GameObject RetrieveOrCreate<T>(GameObject obj) where T:Component, ICacheable {
		GameObject objInst = null;

		if(obj != null) { objInst = Retrieve<T>(obj); }
		else { Debug.LogError("InstanceCache.RetrieveOrCreate: parameter 'obj' cannot be null"); }

		// Nothing is pooled for this key, so a fresh copy of the key object is made.
		if(objInst == null) { objInst = UnityEngine.Object.Instantiate(obj) as GameObject; }
		return objInst;
	}
}
