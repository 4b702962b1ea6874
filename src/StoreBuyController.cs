/*
 * Buys one store item, set through SetStoreItem, with or without a confirmation popup. The
 * boost-store ownership check comes first. Items priced in platform currency then fetch the bank
 * balance, while other items read the held amount from the user profile. SendServerRequest buys
 * the offer on the server and either hands the result to the caller's callback or, when none was
 * given, shows a result popup itself.
 */
using UnityEngine;
using System;
using ThriftProtocol;
using ThriftProtocol.Equipment;
using ThriftDataModel;

public class StoreBuyController : MonoBehaviour
{
    private StoreItem storeItem;
    
    private Action<bool> callback;
    /// <summary>
    /// Called on the no-confirmation path when the balance is below the price, with this
    /// controller, the currency name, the balance and the price; when unset, the bank page opens
    /// instead.
    /// </summary>
    public Action<StoreBuyController, string, int, int> OnInsufficientFunds;
    
    public void SetStoreItem(StoreItem item, Action<bool> callback = null)
    {
        storeItem = item;
        this.callback = callback;
    }
    
	public void OnBuy()
    {
        OnBuyInternal(true);
    }
    public void OnBuyWithoutConfirmation()
    {
        OnBuyInternal(false);
    }
    private void OnBuyInternal(bool confirmPurchase)
    {
        int boostStoreId = Singleton<DataModelManager>.Instance.DataModel.Config.BoostStoreId;
        // An owned item from the boost store set is refused before any loading popup opens. The
        // message comes from AscBonus keyed by SKU, with a fixed text as fallback.
        if (storeItem.SetId == boostStoreId && StoreHelper.CheckItemOwn(storeItem.Id))
        {
            ThriftDataModel.StoreItemTagText tagText;
            Singleton<DataModelManager>.Instance.DataModel.AscBonus.TryGetValue(storeItem.SKU, out tagText);
            string message; 
            if (tagText != null) {
                message = tagText.Text;
            } else {
                message = "You already own this item.";
            }
            StandardPopupDataModel warningData  = StandardPopupDataModel.Ok("Already purchased!", message, StandardPopupDataModel.StandarPopupType.Normal);
            PopupManager.Show(warningData);
            return;
        }
		
		int loadingId = LoadingPopupManager.Show(loadingDelay: 0.0f, text: string.Empty);
		
		//Since ASC isn't avaliable in all cases, we need to branch on the item's cost item type.
		//If the storeItem.CostItemId is 0, then it costs ASC.
		if (storeItem.CostItemId == 0)
		{
			MobagePurchaseManager.GetBankBalance((result, balance, name) =>
			{
				if (result == MobagePurchaseManager.Result.Success)
				{
                    // With confirmation the popup decides: SendServerRequest is its confirm action
                    // and AddASC its second action.
                    if (confirmPurchase)
                    {
				        ConfirmationPopupDataModel popupData = new ConfirmationPopupDataModel(storeItem, name, balance, SendServerRequest, AddASC);
                        popupData.scene = SceneRegistry.Scene.StoreConfirmationPopupScene;
				        PopupManager.Show(popupData);
                    }
                    else
                    {
                        int price = StoreHelper.GetItemPrice(storeItem.Id);
                        // Without confirmation the balance is compared directly. With balance 300
                        // and price 500, nothing is bought and OnInsufficientFunds gets (this,
                        // name, 300, 500); a balance of 500 buys at once.
                        if (balance >= price)
                        {
                            SendServerRequest();
                        }
                        else if (OnInsufficientFunds != null)
                        {
                            OnInsufficientFunds(this, name, balance, price);
                        }
                        else
                        {
                            AddASC();
                        }
                    }
				} 
				// Runs after every branch, including a failed balance fetch, where nothing else
				// happens.
				LoadingPopupManager.Hide(loadingId);
			}, true);
		}
		else
		{
			ThriftDataModel.Item item = Singleton<DataModelManager>.Instance.DataModel.Items[storeItem.CostItemId];
			// Items priced in another currency always get the confirmation popup, even from
			// OnBuyWithoutConfirmation.
			ConfirmationPopupDataModel popupData = new ConfirmationPopupDataModel(storeItem, item.DisplayName, Singleton<UserProfileManager>.Instance.UserProfile.GetCurrencyCount(item.Name), SendServerRequest);
            popupData.scene = SceneRegistry.Scene.StoreConfirmationPopupScene;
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
			
			// A caller-supplied callback replaces the built-in result popup rather than adding to
			// it.
			if (callback != null)
			{
				callback(succeed);
			}
            else
            {
                AfterPurchasePopup(succeed);
            }
			
			LoadingPopupManager.Hide(loadingId);
		});
	}
	
    /// <summary>
    /// A successful bundle purchase is titled "UNLOCKED!", other successes "Purchase Successful!",
    /// and failures "Purchase Failed.". The item name is the body in every case.
    /// </summary>
    private void AfterPurchasePopup(bool succceed)
    {
        string title = "Purchase Successful!";

        if (succceed)
        {
            if (storeItem.IsStoreBundleItem)
            {
                title = "UNLOCKED!";
            }
        }
        else
        {
            title = "Purchase Failed.";
        }

        StandardPopupDataModel data = StandardPopupDataModel.One(title, storeItem.Name, "CONTINUE", null, StandardPopupDataModel.StandarPopupType.Normal);
        PopupManager.Show(data);
    }
}
