using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads a prefab from an asset bundle (or a local debug prefab) and instantiates it under this
/// object. Prefab is the instance, null when the load failed. While a scene transition runs, the
/// load holds it through a WaitObject.
/// </summary>
public class PrefabProxy : MonoBehaviour
{
	public bool deactiveAllAtInstantiation;

	protected GameObject prefab;

	public GameObject Prefab {
		get { return prefab; }
	}

	public IEnumerator ChangeAssetCoroutine(string assetName, int bundleId, Transform debugPrefab = null, bool forceAsync = false)
	{
		WaitObject wait = new WaitObject();
		List<WaitObject> transitionWaits = SceneTransitionManager.GetTransitionWaitObjects();
		if (transitionWaits != null) {
			transitionWaits.Add(wait);
		}

		Object source = debugPrefab != null ? debugPrefab.gameObject : null;
		if (source == null) {
			AssetBundle bundle = null;
			bool answered = false;
			Singleton<AssetBundleManager>.Instance.GetAssetBundle(bundleId, (err, loaded, meta) => {
				bundle = err == null ? loaded : null;
				answered = true;
			});
			while (!answered) {
				yield return null;
			}
			if (bundle != null) {
				// forceAsync: never finish in the frame the load was asked for.
				if (forceAsync) {
					yield return null;
				}
				source = bundle.Load(assetName, typeof(GameObject));
			}
		}

		prefab = null;
		if (source != null) {
			prefab = (GameObject)Instantiate(source);
			Transform t = prefab.transform;
			Vector3 position = t.localPosition;
			Quaternion rotation = t.localRotation;
			Vector3 scale = t.localScale;
			t.parent = transform;
			t.localPosition = position;
			t.localRotation = rotation;
			t.localScale = scale;
			if (deactiveAllAtInstantiation) {
				prefab.SetChildrenActiveRecursively(false);
				prefab.SetActive(false);
			}
		} else {
			Log.Warning("PrefabProxy: {0} not found in bundle {1}", assetName, bundleId);
		}
		wait.Complete = true;
	}
}
