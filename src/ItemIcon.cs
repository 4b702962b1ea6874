/*
 * Loads an item asset through the attached PrefabProxy and shows the thumbnail it carries on the
 * UITexture. setIcon starts the load at once when the object is active in the hierarchy; otherwise
 * it stores the name and bundle id, and OnEnable starts the load later. After loading, the
 * thumbnail is taken from a ThumbnailHolder under the proxy, and the widget is resized to the
 * thumbnail's aspect ratio.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UITexture))]
[RequireComponent(typeof(PrefabProxy))]
public class ItemIcon : MonoBehaviour
{	
	public Transform debugIcon;
	
	[HideInInspector]
	public bool loadingCompleted = false;
	
	private UITexture texture;
	private PrefabProxy proxy;
	private string iconNamePending;
	private int bundleIdPending;
	
	public bool showOnLoad = false;
	
	private void Awake() 
    {
	}
	
	/// <summary>
	/// Builds a copy with the new icon under the same parent with the same position, scale and
	/// rotation, then destroys this one; callers must switch to the returned instance.
	/// </summary>
	public ItemIcon SafeChangeIcon(string iconName, int bundleId)
	{
		GameObject g = Instantiate(this.gameObject) as GameObject;
		g.GetComponent<ItemIcon>().setIcon(iconName, bundleId);
		Utilities.ReparentTransformWRT(this.gameObject.transform.parent, g.transform);
		g.transform.position = this.gameObject.transform.position;
		g.transform.localScale = this.gameObject.transform.localScale;
		g.transform.rotation = this.gameObject.transform.rotation;
		
		Destroy(this.gameObject);
		
		return g.GetComponent<ItemIcon>();
	}
	
	public void setIcon(string iconName, int bundleId)
	{
		// Components are cached here rather than in Awake, so setIconInternal depends on setIcon
		// having run first.
		texture = GetComponent<UITexture>();
		proxy = GetComponent<PrefabProxy>();
		
		if(gameObject.activeInHierarchy)
		{
			StartCoroutine(setIconInternal(iconName, bundleId));
		}
		else
		{
			iconNamePending = iconName;
			bundleIdPending = bundleId;
		}
	}
	
	public void OnEnable()
	{
		if(iconNamePending != null)
		{
			StartCoroutine(setIconInternal(iconNamePending, bundleIdPending));
			// Clearing the pending name stops later re-enables from loading the same icon again.
			iconNamePending = null;
		}
	}
		
	private IEnumerator setIconInternal(string iconName, int bundleId)
	{
		yield return StartCoroutine(proxy.ChangeAssetCoroutine(iconName, bundleId, debugIcon, false));
		
		// Set as soon as the proxy load ends, even if no thumbnail is found afterwards.
		loadingCompleted = true;
		
		ThumbnailHolder thumbnailHolder = proxy.GetComponentInChildren<ThumbnailHolder>();
	
		if(thumbnailHolder == null)
			yield break;
	
		Texture2D thumbnail = thumbnailHolder.thumbnail;
		
		if(thumbnail == null)
			yield break;
		
		texture.mainTexture = thumbnail;
		
		// Only the ThumbnailHolder component is destroyed, not its GameObject.
		Destroy(thumbnailHolder);
		
		if(showOnLoad)
			texture.alpha = 1.0f;
		
		texture.aspectRatio = (float)thumbnail.width / (float)thumbnail.height;
		// keepAspectRatio is set to Free for a moment so the new size is not pushed back by the
		// lock, then restored. Example: height 100 and a 200x100 thumbnail (aspect 2) with
		// BasedOnHeight gives width 200; otherwise width 100 gives height 50.
		if(texture.keepAspectRatio != UIWidget.AspectRatioSource.Free && texture.aspectRatio != 0)
		{
			if(texture.keepAspectRatio == UIWidget.AspectRatioSource.BasedOnHeight)
			{
				texture.keepAspectRatio = UIWidget.AspectRatioSource.Free;
				texture.width = Mathf.RoundToInt(texture.height * texture.aspectRatio);
				texture.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
			}
			else
			{
				texture.keepAspectRatio = UIWidget.AspectRatioSource.Free;
				texture.height = Mathf.RoundToInt(texture.width / texture.aspectRatio);
				texture.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
			}
		}
	}
}
