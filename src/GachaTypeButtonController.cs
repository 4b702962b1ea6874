/*
 * Drives one gacha entry button in the store list. Init stores the gacha and its offers, wires a
 * notification badge to profile and balance updates, picks the click action and label from the
 * gacha type, and starts loading the thumbnail. The thumbnail comes from a temporary copy of
 * masterProxy that loads the gacha's asset from its bundle, hands the prefab's ThumbnailHolder
 * texture to the child UITexture and is then destroyed. Clicking either pushes the offer scene or
 * opens the buy popup for the first offer, and OnDisable undoes the subscriptions made in Init.
 */
using ThriftDataModel;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GachaTypeButtonController : MonoBehaviour
{	
	public TweenAlpha loadingIcon;
	public GameObject Notification;
	public GachaOfferBuyController BuyController;
	public UILabel	ButtonLabel;
	
	/// <summary>
	/// Defaults to GoToOfferScene in Init; CheckGachaType replaces it only for the three listed
	/// gacha types.
	/// </summary>
	Action buttonAction;
	UITexture gachaImageHolder;
	UserProfileManager.UpdatedCallback userProfileUpdate;
	MobagePurchaseManager.MobageBalanceUpdatedCallback mobageBalanceUpdate;
	
	Gacha gacha;
	List<GachaOffer> offers;
	PrefabProxy masterProxy;
	
	public void Init(Gacha gacha, List<GachaOffer> offers, PrefabProxy masterProxy)
	{
		this.gacha = gacha;
		this.offers = offers;
		this.masterProxy = masterProxy;
		// Kept in fields so OnDisable can unsubscribe the same delegate instances.
		userProfileUpdate = delegate(ThriftProtocol.UserProfile newUserProfile){
			Debug.LogWarning( "Updating Gacha Notification due to User Profile Update" );
			CheckCanBuy(gacha);
		};
		
		Singleton <UserProfileManager>.Instance.Updated += this.userProfileUpdate;
		
		mobageBalanceUpdate = delegate(int newBalance){
			Debug.LogWarning( "Updating Gacha Notification due to Mobage Balance Update" );
			CheckCanBuy(gacha);
		};
		
		Singleton<MobagePurchaseManager>.Instance.MobageBalanceUpdated += this.mobageBalanceUpdate;

		// Set before CheckGachaType so a gacha type outside the switch still gets a working
		// action; its label is then left unchanged.
		buttonAction = GoToOfferScene;
		CheckGachaType(gacha);
		
		CheckCanBuy(gacha);
		
		ShowImage(gacha);
	}
	
	#region Remote Asset Loading
	public void ShowImage(ThriftDataModel.Gacha gacha)
	{
		gachaImageHolder = GetComponentInChildren< UITexture >();
		StartCoroutine(LoadAsset(gacha.Asset, Singleton<DataModelManager>.Instance.DataModel.GetGachaBundleId(gacha), this.AfterAssetLoaded, gachaImageHolder));
	}
	
	/// <summary>
	/// Loads into a fresh instance of masterProxy, which AfterAssetLoaded later destroys; the
	/// callback runs only after ChangeAssetCoroutine has finished.
	/// </summary>
	IEnumerator LoadAsset(string asset, int bundleId,  Action<PrefabProxy, UITexture> cb, UITexture gachaImageHolder)
	{
		GameObject tmp = (GameObject)Instantiate(this.masterProxy.gameObject);
		PrefabProxy proxy =  tmp.GetComponent<PrefabProxy>();
		
		yield return StartCoroutine(proxy.ChangeAssetCoroutine(asset, bundleId, null, false)); // This will look in the bundle with the right id
	  
		if (cb != null)
	  	{
			cb(proxy, gachaImageHolder);
		}
	}
	
	void AfterAssetLoaded(PrefabProxy proxy, UITexture imageHolder)
	{
		// When no prefab was loaded the loading icon stays visible; the temporary proxy is
		// destroyed in both cases.
		GameObject weapon = proxy.Prefab;
		
		if (weapon != null)
		{
			// Get the assigned thumbnail;
			Texture thumbnailTexture = weapon.GetComponent< ThumbnailHolder >().thumbnail; 
			
			// Image is loaded so hide the loading icon
			this.loadingIcon.gameObject.SetActive(false);
			// Assign the thumbnail texture
			imageHolder.mainTexture = thumbnailTexture;
		}
		else 
		{
			Debug.LogWarning("Scene Gacha: can not load asset from asset bundle");
		}
		// remove instance object
		Destroy(proxy.gameObject);
	}
	#endregion
	
	public void OnGetButtonClick()
	{
		if (buttonAction != null)
			buttonAction();
	}
	
	/// <summary>
	/// Shows the badge only when GachaHelper reports the gacha can be bought; after Init this also
	/// runs on every profile or balance update.
	/// </summary>
	public void CheckCanBuy(Gacha gacha)
	{
		var canBuy = GachaHelper.CheckCanBuyGacha(gacha);
		
		Notification.SetActive( canBuy );
	}
	
	private void GoToOfferScene()
	{
		// Takes whatever texture the image holder has at click time, so an unfinished thumbnail
		// load passes the holder's earlier texture.
		StoreGachaOfferSceneModel sceneModel = new StoreGachaOfferSceneModel();
		
		GameObject.Find("ScrollContainer").SetActive(false);
		
		sceneModel.gacha = this.gacha;
		sceneModel.gachaTypeImage = gachaImageHolder.mainTexture;
		
		SceneTransitionManagerHelper.PushToScene(SceneRegistry.Scene.StoreGachaOffer, sceneModel, true);
	}
	
	private void CreateConfirmPopup()
	{
		// Only the first offer in the list is used; with an empty list or no BuyController nothing
		// happens.
		GachaOffer selectedOffer = null;
		
		if( this.offers.Count > 0 )
			selectedOffer = this.offers[0];
		
	   if (this.BuyController != null && selectedOffer != null)
		{
			this.BuyController.Initialize(selectedOffer);
			this.BuyController.OnShowPopup(true);
		}
	}
	
	/// <summary>
	/// Check the Gacha Type
	/// </summary>
	private void CheckGachaType(Gacha gacha)
	{
		GachaType type = (GachaType)gacha.GachaType;
		
		switch (type)
		{
		case GachaType.NormalGacha:
			buttonAction = GoToOfferScene;
			this.ButtonLabel.text = "GO";
			break;
		case GachaType.BoxGacha:
			buttonAction = GoToOfferScene;
			this.ButtonLabel.text = "GO";
			break;
		case GachaType.OneOfferGacha:
			buttonAction = CreateConfirmPopup;
			this.ButtonLabel.text = "GET";
			break;
		}	
	}
	
   /// <summary>
   /// Pairs with the subscriptions in Init; without it the singletons would keep calling
   /// CheckCanBuy on this button.
   /// </summary>
   private void OnDisable()
   {
	 Singleton <UserProfileManager>.Instance.Updated -= this.userProfileUpdate;
	 Singleton<MobagePurchaseManager>.Instance.MobageBalanceUpdated -= this.mobageBalanceUpdate;
   }
}
