/*
 * Shows a help popup the first time each item is passed in, recording shown item names in one
 * colon-separated PlayerPrefs string. DisplayHelpPopupIfFirstTime checks the string and appends
 * the name, then starts ShowPopup. ShowPopup loads the item's asset into a temporary child object
 * and waits out any remaining delay. It then opens a textured popup with the thumbnail and
 * destroys the temporary object. ResetTutorial deletes the key, so every item shows again.
 */
using System;
using System.Collections;
using ThriftDataModel;
using UnityEngine;

public class ItemHelpCalloutSystem : Singleton<ItemHelpCalloutSystem> {
    private const char splitKey = ':';
    
    public void DisplayHelpPopupIfFirstTime(Item item, Action onShow = null, Action onClose = null, float showAfterTime = 0)
    {
	    if (!PlayerPrefs.HasKey (Constants.PlayerPrefKeys.ItemHelpCallout)) {
		    //if no prefkey exists then save an empty string
		    PlayerPrefs.SetString(Constants.PlayerPrefKeys.ItemHelpCallout, string.Empty);
	    }

	    // Each append adds a leading separator, e.g. "" then ":Sword", which splits into "" and
	    // "Sword".
	    var helpPopupShownList = PlayerPrefs.GetString (Constants.PlayerPrefKeys.ItemHelpCallout).Split(splitKey);
	    // Exact, case-sensitive name match; Find yields null when no entry matches.
	    var shouldShowPopup = Array.Find ( helpPopupShownList, x => x == item.Name ) == null;
	    
	    if (shouldShowPopup) {
		    //stop helpPopup showing again if relaunched
		    var newString = PlayerPrefs.GetString (Constants.PlayerPrefKeys.ItemHelpCallout) + splitKey + item.Name;
		    PlayerPrefs.SetString (Constants.PlayerPrefKeys.ItemHelpCallout, newString);
		    
		    StartCoroutine(ShowPopup(item, onShow, onClose, showAfterTime));
	    }
    }

    public void ResetTutorial()
    {        
	    if (PlayerPrefs.HasKey (Constants.PlayerPrefKeys.ItemHelpCallout)) {
		    PlayerPrefs.DeleteKey(Constants.PlayerPrefKeys.ItemHelpCallout);
	    }
    }
    
    private IEnumerator ShowPopup(Item item, Action onShow, Action onClose, float showAfterTime) {
	    var g = new GameObject();
	    var itemController = g.AddComponent<PrefabProxy>();
	    g.transform.parent = transform;
	    
	    if (onShow != null) {
		    onShow();	
	    }
	    
	    float startTime = RealTime.time;
	    yield return null;

	    yield return StartCoroutine(itemController.ChangeAssetCoroutine(item.AssetName, Singleton<DataModelManager>.Instance.DataModel.GetItemBundleId(item), null, false));
	    // The delay counts from before the asset load: with showAfterTime 2 and a 0.5 s load, it
	    // waits 1.5 s more; a longer load means no wait.
	    if ((RealTime.time - startTime) < showAfterTime) {
		    yield return new WaitForSeconds(showAfterTime - (RealTime.time - startTime));
	    }
	    var model = TexturedPopupSceneModel.OkWithTexture(itemController.Prefab.GetComponent<ThumbnailHolder>().thumbnail, item.DisplayName, item.Description, onClose);
	    PopupManager.Show(model);
	    
	    Destroy(g);
    }
}
