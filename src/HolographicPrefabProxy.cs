/*
 * A PrefabProxy that keeps one displayed model and swaps it when an asset load finishes.
 * LoadAssetAsync creates a fresh WaitObject and starts a coroutine that runs the base
 * ChangeAssetCoroutine. It then hands the loaded prefab to UpdateModel, invokes the callback and
 * marks the WaitObject complete. UpdateModel destroys the previous model and carries its shown or
 * hidden state over to the new one.
 */
using UnityEngine;
using System;
using System.Collections;
using Flash2Unity;

public class HolographicPrefabProxy : PrefabProxy 
{
	public GameObject displayedModel;
	
	protected bool assetIsReady	= false;
	protected WaitObject loadWaitObject;
	
	public bool AssetLoaded 
	{
		get { return assetIsReady; }
	}
	
	public bool IsCurrentlyShowing
	{
		// With no model yet, visibility falls back to the inherited deactiveAllAtInstantiation
		// flag, so a proxy that hides on instantiation reports false.
		get 
		{ 
			if(displayedModel != null) 
				return displayedModel.activeSelf;
			else
				return !deactiveAllAtInstantiation;
		}
		set 
		{
			if(displayedModel != null)
				displayedModel.SetActive(value);
		}
	}
	
	public virtual void Start() 
	{		
		if(displayedModel != null)
			UpdateModel(displayedModel);
	}
	
	public virtual void UpdateModel(GameObject model)
	{
		if(displayedModel != model && displayedModel != null)
			Destroy(displayedModel);
		
		// Visibility is read after Destroy but before the swap; Unity defers destruction to the
		// end of the frame, so the old model's activeSelf is still readable and a hidden old model
		// leaves the new one SetActive(false).
		bool isShowing = IsCurrentlyShowing;
		
		displayedModel = model;
		
		IsCurrentlyShowing = isShowing;		
	}
	
	public virtual WaitObject LoadAssetAsync(string assetName, int bundleId, Action<HolographicPrefabProxy> callback, Transform debugPreb = null, bool forceAsync = false)
	{
		loadWaitObject = new WaitObject();
		
		StartCoroutine(ChangeAssetCoroutine(assetName, bundleId, callback, debugPreb, forceAsync));
		
		return loadWaitObject;
	}
	
	protected virtual IEnumerator ChangeAssetCoroutine(string assetName, int bundleId, Action<HolographicPrefabProxy> callback, Transform debugPreb = null, bool forceAsync = false)
	{
		assetIsReady = false;
		// This awaits the base overload without a callback; AssetLoaded reports false for the
		// whole load.
		yield return StartCoroutine(ChangeAssetCoroutine(assetName, bundleId, debugPreb, forceAsync));
		assetIsReady = true;
	    	
		UpdateModel(prefab);

		if(callback != null)
				callback(this);

		if(loadWaitObject != null)
        	loadWaitObject.Complete = true;
	}
}
