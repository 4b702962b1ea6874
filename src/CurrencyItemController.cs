/*
 * Shows one store offer that costs either platform currency or an in-game currency item, and runs
 * its purchase. Initialize fills the labels, may start a thumbnail load through a copy of the
 * scene's proxy prefab, and sets the cost icon. OnBuy picks a confirmation popup by cost type. The
 * popup's confirm action is SendServerRequest, which asks the server to buy the offer and reports
 * success or failure to the callback given to Initialize.
 */
using UnityEngine;
using System;
using System.Collections;
using ThriftProtocol;
using ThriftProtocol.Equipment;
using ThriftDataModel;

public class CurrencyItemController : MonoBehaviour
{

	public UILabel NameLabel;
	public UILabel PriceLabel;
	public UILabel QuantityLabel;
	public UILabel BonusLabel;
	public UITexture ItemImage;
    public GameObject CurrencyIcon;
	public TweenAlpha loadingIcon;
    private GameObject masterProxy;
	
	/// <summary>
	/// Set by Initialize and read by OnBuy and SendServerRequest for its Id and CostItemId, so
	/// Initialize must run before either of them.
	/// </summary>
	private StoreItem storeItem;
	private Action<bool> callback;
	
	private StoreCurrencySceneController parentController;
	
	public void Initialize(StoreItem item, StoreItemTagText itemTag, Action<bool> callback, StoreCurrencySceneController sceneController = null)
	{
		storeItem = item;
		NameLabel.text = item.Name;
		// The "n0" format adds group separators and drops decimals, so a price of 1500 shows as
		// "1,500" under an English culture.
		PriceLabel.text = string.Format("{0:n0}", StoreHelper.GetItemPrice(item.Id));
		QuantityLabel.text = string.Format("{0:n0}", item.Quantity);
		this.callback = callback;
		this.parentController = sceneController;
		// sceneController defaults to null; without it there is no masterProxy and no thumbnail load.
		if (sceneController != null)
		{
			masterProxy = sceneController.MasterProxy;
		}
		
		// The bonus badge is switched on only for a non-null tag whose DisplayFlg is 1; otherwise
		// its active state is left as the prefab has it.
		if (itemTag != null && itemTag.DisplayFlg == 1)
		{
			BonusLabel.transform.parent.gameObject.SetActive(true);
			BonusLabel.text = itemTag.Text;
		}
		
		if (masterProxy != null)
		{
			// The thumbnail arrives over later frames, and AfterAssetLoaded swaps the texture in
			// when it does.
			StartCoroutine(LoadAsset(item.AssetName, Singleton<DataModelManager>.Instance.DataModel.GetStoreItemBundleId(item), AfterAssetLoaded, ItemImage));
		}
        SetItemIcon(storeItem.CostItemId, CurrencyIcon);
	}
	
	public void OnBuy()
	{
		int loadingId = LoadingPopupManager.Show(loadingDelay: 0.0f, text: string.Empty);

		//attempt to update the success result screen while its still buried in the scene.
		if (parentController != null) {
			// Copies the displayed quantity into the scene's success screen before buying, so that
			// screen shows this offer's amount when it appears.
			parentController.SuccessResult.transform.Find("AmountLabel").GetComponent<UILabel>().text = QuantityLabel.text;
		}

        //Since ASC isn't avaliable in all cases, we need to branch on the item's cost item type.
        //If the storeItem.CostItemId is 0, then it costs ASC.
        if (storeItem.CostItemId == 0)
        {
            // The balance fetch shows its own loading indicator. The popup opens only on Success,
            // and the outer loading popup is hidden after the callback either way.
            MobagePurchaseManager.GetBankBalance((result, balance, name) =>
            {
                if (result == MobagePurchaseManager.Result.Success)
                {
				    // The popup gets the currency name, id 0, the current balance and the price.
				    // SendServerRequest is its confirm action, and AddASC, which opens the bank
				    // page, is its second action.
				    ConfirmationPopupDataModel popupData = new ConfirmationPopupDataModel(
					    name,
					    0,
					    balance,
					    StoreHelper.GetItemPrice(storeItem.Id),
					    SendServerRequest,
					    AddASC
				    );
                    popupData.scene = SceneRegistry.Scene.ConfirmationPopupScene;
				    PopupManager.Show(popupData);
                } 
                LoadingPopupManager.Hide(loadingId);
            }, true);
        }
        else
        {
            // Other currencies are read synchronously, the definition from the data model and the
            // held amount from the user profile, so loading is hidden right after the popup opens.
            ThriftDataModel.Item iitem = Singleton<DataModelManager>.Instance.DataModel.Items[storeItem.CostItemId];
            ConfirmationPopupDataModel popupData = new ConfirmationPopupDataModel(
                iitem.DisplayName,
                iitem.Id,
                Singleton<UserProfileManager>.Instance.UserProfile.GetCurrencyCount(iitem.Name),
                StoreHelper.GetItemPrice(storeItem.Id),
                SendServerRequest
                );
            popupData.scene = SceneRegistry.Scene.ConfirmationPopupScene;
            PopupManager.Show(popupData);
            LoadingPopupManager.Hide(loadingId);
        }
	}
	
	public void AddASC()
	{
		MobagePurchaseManager.ShowMobageBankPage();
	}
	
	private void SendServerRequest()
	{
		int loadingId = LoadingPopupManager.Show(loadingDelay: 0.0f, text: string.Empty);
		PurchaseCurrencyRequest request = new PurchaseCurrencyRequest();
		request.OfferId = storeItem.Id;
        
		// The loading popup stays up until this asynchronous callback runs, and any non-null error
		// counts as failure.
		Singleton<SessionManager>.Instance.PurchaseStoreItem(request, delegate(ThriftProtocol.Error err, PurchaseCurrencyResponse response)
		{
			bool succeed = true;
			if (err != null)
			{
				succeed = false;
				Debug.LogError(err.ErrorString);
				StandardPopupDataModel popupData = StandardPopupDataModel.Ok("Something went wrong!", "Please try again later.", StandardPopupDataModel.StandarPopupType.Normal);
				PopupManager.Show(popupData);
			}
			
			if (callback != null)
			{
				callback(succeed);
			}
			
			LoadingPopupManager.Hide(loadingId);
		});
	}
	
	#region Asset loading
    /// <summary>
    /// Works on a fresh instance of masterProxy so each row loads its own asset; the callback runs
    /// only after ChangeAssetCoroutine finishes.
    /// </summary>
    private IEnumerator LoadAsset(string asset, int bundleId, Action<PrefabProxy, UITexture> cb, UITexture itemImage)
	{
		
		GameObject tmp = (GameObject)GameObject.Instantiate(masterProxy);
		PrefabProxy proxy = tmp.GetComponent<PrefabProxy>();
		yield return StartCoroutine(proxy.ChangeAssetCoroutine(asset, bundleId));
	
		if (cb != null)
		{
			cb(proxy, itemImage);
		}
	}
	
	/// <summary>
	/// The proxy copy is destroyed whether or not the prefab loaded; when it did not, the loading
	/// icon stays visible.
	/// </summary>
	private void AfterAssetLoaded(PrefabProxy proxy, UITexture imageHolder)
	{
		GameObject prefab = proxy.Prefab;
		if (prefab != null) {
			Texture preview = prefab.GetComponent<ThumbnailHolder>().thumbnail;
			loadingIcon.gameObject.SetActive(false);			
			imageHolder.mainTexture = preview;
        }
		else {
			Debug.LogWarning("CurrencyItemController: can not load asset from asset bundle");
        }
		Destroy(proxy.gameObject);
	}
	#endregion
    /// <summary>
    /// Looks for ItemIcon on the object first, then on its children, and sets it from the item
    /// definition's asset name and bundle id.
    /// </summary>
    public void SetItemIcon(int itemId, GameObject obj)
    {
        // If there's an ItemIcon attached to the supplied GameObject use it, otherwise check the children
        ItemIcon icon = obj.GetComponent<ItemIcon>();
        if (icon == null)
        {
            icon = obj.GetComponentInChildren<ItemIcon>();
        }
        DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
        ThriftDataModel.Item item = dataModel.Items[itemId];
        icon.setIcon(item.AssetName, dataModel.GetItemBundleId(item));
    }
}
