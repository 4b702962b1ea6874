using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fetches asset bundles by id from the data model's Config.AssetBundleUrl ("{url}/{id}.unity3d") and
/// keeps them. A failed download shows the connection error popup and is tried again once the popup is
/// closed, up to AppConfig.networkRetries times; then the callback gets the error text.
/// </summary>
public class AssetBundleManager : Singleton<AssetBundleManager>
{
	Dictionary<int, AssetBundle> bundles = new Dictionary<int, AssetBundle>();

	/// <summary>
	/// The callback gets (error or null, bundle, unused).
	/// </summary>
	public void GetAssetBundle(int bundleId, Action<string, AssetBundle, object> callback)
	{
		StartCoroutine(Fetch(bundleId, callback));
	}

	IEnumerator Fetch(int bundleId, Action<string, AssetBundle, object> callback)
	{
		AssetBundle bundle;
		for (int attempt = 0; !bundles.TryGetValue(bundleId, out bundle); attempt++) {
			string url = Singleton<DataModelManager>.Instance.DataModel.Config.AssetBundleUrl + "/" + bundleId + ".unity3d";
			WWW www = new WWW(url);
			yield return www;
			if (www.error == null) {
				bundles[bundleId] = www.assetBundle;
				continue;
			}
			Log.Warning("AssetBundleManager: bundle {0} failed: {1}", bundleId, www.error);
			if (attempt >= AppConfig.networkRetries) {
				callback(www.error, null, null);
				yield break;
			}
			Singleton<AssetBundleDownloadError>.Instance.ShowAssetBundleDownloadErrorPopup(AssetBundleDownloadError.ErrorCode.CONNECTION_ERROR);
			while (Singleton<AssetBundleDownloadError>.Instance.showingErrorPopup) {
				yield return new WaitForSeconds(0.25f);
			}
		}
		callback(null, bundle, null);
	}
}
