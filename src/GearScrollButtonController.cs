/*
 * Drives one gear button in a scrolling list. It forwards presses to its parent scene, loads the
 * gear prefab asynchronously only to copy its thumbnail, and shows level, affinity tag and a
 * dimmed state. The loaded prefab is destroyed as soon as its thumbnail has been read and the
 * loading icon hidden. parentSceneController and gearInstanceId are hidden from the inspector and
 * are assigned by code.
 */
using UnityEngine;

public class GearScrollButtonController : ButtonController
{
	public RarityController rarity;
	public UITexture gearTexture;
	public GameObject currentlyEquipped;
	public GameObject equippedOnOther;
	public UILabel gearLevelLabel;
	public Transform sellGearSelection;
	public TweenScale tween;
	public TweenAlpha loadingIcon;
	public ItemIcon affinityTag;
	
	[HideInInspector]
	public GearDetailSceneController parentSceneController;
	[HideInInspector]
	public string gearInstanceId;	
	
	private void OnGearButtonPressed()
	{
		// The parent scene receives this button itself, so it can read gearInstanceId.
		parentSceneController.OnItemPreviewButtonPressed(this);
	}
	
	public void ShowGearImage(string asset, int bundleId)
	{
		HolographicPrefabProxy proxy = GetComponent<HolographicPrefabProxy>();
		proxy.LoadAssetAsync(asset, bundleId, AfterGearLoaded, null, false);
	}
	
	public void ShowGearLevel(int level)
	{
		gearLevelLabel.text = level.ToString ();
	}
	
	public void ShowGearAffinity(int affinity)
	{
		// Cleared first, so that an affinity of zero or less, or a missing template, leaves no tag
		// from a previous item.
		affinityTag.GetComponent<UITexture>().alpha = 0f;
		
		if(affinity > 0)
		{
			ThriftDataModel.Affinity affinityTemplate = Singleton<DataModelManager>.Instance.DataModel.Affinity[affinity];
			
			if(affinityTemplate != null)
			{
				ThriftDataModel.DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
				
				affinityTag.showOnLoad = true;
				affinityTag.setIcon(affinityTemplate.TagAsset, dataModel.GetAffinityAssetBundleId(affinityTemplate));
			}
			
		}
	}
	
	private void AfterGearLoaded (HolographicPrefabProxy proxy)
	{	
		gearTexture.mainTexture = proxy.Prefab.GetComponent<ThumbnailHolder> ().thumbnail;
		loadingIcon.gameObject.SetActive (false);
		Object.Destroy (proxy.Prefab);
	}
	
	public void EnableAlphaEffect(bool status)
	{
		if(status)
		{
			// Half alpha marks the dimmed state, and false restores full opacity.
			gameObject.GetComponent<UIWidget> ().alpha = 0.5f;
			return;
		}
		
		gameObject.GetComponent<UIWidget> ().alpha = 1f;
	}
}
