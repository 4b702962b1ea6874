/*
 * Holds what a purchase confirmation popup shows: currency, balance, cost, title, remaining time,
 * and the confirm, second and cancel actions. Every constructor goes through Init, which also
 * points the model at the confirmation popup scene. The store-item and gacha-offer variants then
 * replace the default title with the item or offer name and fill TimeLeft.
 */
using UnityEngine;
using System;
using ThriftDataModel;
using SharedConstants=ThriftProtocol.SharedConstants;

public class ConfirmationPopupDataModel : PopupController.Model 
{
    public string CurrencyName = string.Empty;
    public int CurrencyId ;
    public int Balance ;
    public int Cost ;
	public Action ConfirmAction ;
    public Action SecondAction ;
	public Action CancelAction;
    /// <summary>
    /// Kept only by the two currency-based constructors; the store and gacha ones overwrite it.
    /// </summary>
    public string Title = "PURCHASE CONFIRMATION";
	public GachaOffer Offer;
	public GachaBucket[] BucketItems;
    public StoreItem StoreItem;
    public string TimeLeft = string.Empty;

    public ConfirmationPopupDataModel(string currencyName, int currencyId, int balance, int cost, Action confirmAction = null, 
        Action secondAction = null, Action cancellAction = null)
    {
        Init(currencyName,currencyId,balance,cost,confirmAction, secondAction, cancellAction);
    }

    public ConfirmationPopupDataModel(Item currency,  int balance, int cost, Action confirmAction = null, 
        Action secondAction = null, Action cancellAction = null)
    {
        Init(currency.DisplayName, currency.Id, balance, cost, confirmAction, secondAction, cancellAction);
    }

    /// <summary>
    /// The currency id comes from the store item's CostItemId, and the cost comes from
    /// StoreHelper's price for its id rather than from the caller.
    /// </summary>
    public ConfirmationPopupDataModel(StoreItem storeItem, string currencyName, int balance, Action confirmAction, 
        Action secondAction = null, Action cancellAction = null)
    {
        Init(currencyName, storeItem.CostItemId, balance, StoreHelper.GetItemPrice(storeItem.Id), confirmAction, secondAction, cancellAction);
        StoreItem = storeItem;
        Title = storeItem.Name;
        TimeLeft = StoreHelper.GetItemTimeLeftSting(storeItem.Id);
    }

    /// <summary>
    /// Both actions are required here; price and currency id come from the offer, and bucketItems
    /// may stay null.
    /// </summary>
    public ConfirmationPopupDataModel(GachaOffer offer, string currencyName, int balance, Action firstAction, 
        Action secondAction, GachaBucket[] bucketItems = null, Action cancellAction = null)
    {
        Init(currencyName, offer.CurrencyId, balance, offer.Price, firstAction, secondAction, cancellAction);
        Offer = offer;
        Title = offer.Name;
        BucketItems = bucketItems;
        TimeLeft = GachaHelper.GetLimitedOfferTimeLeftSting(offer.GachaOfferId);
    }
	
	/// <summary>
	/// For currencyId 3, balance 100 and cost 20, the string ends with currencyId:3 Balance:100
	/// Cost:20.
	/// </summary>
	public override string GetAnalyticsInfo()
	{
		return "CurrencyName:" + CurrencyName + " currencyId:" + CurrencyId + " Balance:" + Balance + " Cost:" + Cost;
	}

    private void Init(string currencyName, int currencyId, int balance, int cost, Action confirmAction, 
        Action secondAction, Action cancellAction)
    {
        CurrencyName = currencyName;
        CurrencyId = currencyId;
        Balance = balance;
        Cost = cost;
        ConfirmAction = confirmAction;
        SecondAction = secondAction;
        scene = SceneRegistry.Scene.ConfirmationPopupScene;
		CancelAction = cancellAction;
    }
}
