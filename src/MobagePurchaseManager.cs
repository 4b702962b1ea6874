/*
 * Wraps the Mobage bank and social calls in static methods that run coroutines on the singleton
 * instance and answer through Result callbacks. Each coroutine starts an SDK call and waits frame
 * by frame until the SDK callback sets a done flag. It then shows an error popup or passes the
 * result on. Balance requests share a leaky-bucket limit and also wait for MobageLoggedIn. The
 * fetched balance and currency name are cached in static fields, and listeners hear of changes
 * through MobageBalanceUpdated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ThriftProtocol;
using Mobage;
using ThriftDataModel;

public class MobagePurchaseManager : Singleton<MobagePurchaseManager>
{
	public enum Result : int {Success = 0, Cancelled, Error};
	
	public delegate void PurchaseItemCallback(Result result);
	public delegate void GetBankItemCallback(Result result, Mobage.ItemData item);
	public delegate void GetBankBalanceCallBack(Result result, int balance, string currencyName);
	public delegate void GetASCItemCallback(Result result, List<Mobage.ItemData> items);
	public delegate void PurchaseASCItemCallback(Result result);
	public delegate void ASCPurchaseCallback(Result result);
	public delegate void BankPageCloseCallback();
	public delegate void MobageBalanceUpdatedCallback(int newBalance);
	public event MobageBalanceUpdatedCallback MobageBalanceUpdated;
	/// <summary>
	/// Counts recent balance requests: each GetBankBalanceActual adds one, and LeakBucket removes
	/// one every 6 seconds.
	/// </summary>
	private int bucket = 0;
	private const int rateLimit = 10;

	private bool mobageLoggedIn = false;
	
	/// <summary>
	/// For example, ten requests in quick succession fill the bucket to rateLimit, so the eleventh
	/// waits until the next leak brings it down to 9.
	/// </summary>
	private bool canGetBankBalance
	{
		get
		{
			return bucket < rateLimit && mobageLoggedIn;
		}
	}
	
	/// <summary>
	/// Refreshes the balance now and again on every user profile update. LeakBucket must be
	/// running, or the bucket never drains once it reaches rateLimit.
	/// </summary>
	public void Start()
	{
		OnUpdated();
		Singleton<UserProfileManager>.Instance.Updated += delegate(UserProfile userProfile)
		{
			OnUpdated();
		};
        StartCoroutine(LeakBucket());
        Mobage.Mobage.MobageUIVisible += MobageUIVisibleHandler;
	}

	/// <summary>
	/// Clears the login flag, so later balance requests wait until MobageLoggedIn is set true
	/// again, and tells listeners the balance is 0.
	/// </summary>
	public void Reset()
	{
		mobageLoggedIn = false;
		_balance = 0;
		Utilities.SafelyExecuteMultiCastDelegateUsingReflection(this.MobageBalanceUpdated, new[]{(object)0});
	}
	
	public bool MobageLoggedIn
	{
		set
		{
			mobageLoggedIn = value;
		}
	}

    /// <summary>
    /// Refreshes the balance whenever the notification says the Mobage UI is no longer visible.
    /// </summary>
    private void MobageUIVisibleHandler(Mobage.Mobage.MobageUIVisibleNotification notification)
    {
        if (!notification.visible)
        {
            Debug.Log("Mobage UI Visible Notification");
            this.OnUpdated();
        }
    }
	
	/// <summary>
	/// Runs for the life of the instance and never takes the count below zero.
	/// </summary>
	private IEnumerator LeakBucket()
	{
		while(true)
		{
			yield return new WaitForSeconds(6.0f);
			if (bucket > 0)
			{
				bucket--;
			}	
		}
	}
	
	/// <summary>
	/// On an Error status GetBankBalance reports 0 and an empty name, so this also overwrites the
	/// cache with those values. Tagging and the event happen only when there is at least one
	/// subscriber.
	/// </summary>
	public void OnUpdated()
	{
		MobagePurchaseManager.GetBankBalance((MobagePurchaseManager.Result result, int balance, string name) =>
        {
			_balance = balance;
            _currencyName = name;
			if(this.MobageBalanceUpdated != null)
			{
				Debug.Log("Mobage Balance Updated");
				OtherLevelsSDK.SetTagValue(string.Empty, name, balance.ToString(), "numeric");
				Utilities.SafelyExecuteMultiCastDelegateUsingReflection(this.MobageBalanceUpdated, new[] {(object)balance});
			}
		});
	}

    private static string _currencyName = String.Empty;
    /// <summary>
    /// With nothing cached, this starts a balance fetch and returns at once, so the first read can
    /// be empty; the fetch fills _currencyName when it completes.
    /// </summary>
    public static string CurrencyName
    {
        get
        {
            if (_currencyName != String.Empty)
            {
                return _currencyName;
            }
            else
            {
                MobagePurchaseManager.GetBankBalance((result, balance, currencyName) =>
                {
                });
                return _currencyName;
            }
        }
    }

    private static int _balance = 0;
    public static int Balance
    {
        get { return _balance; }
    }
	
	/// <summary>
	/// The static entry points run their coroutines on the singleton instance, so that instance
	/// must exist and be active.
	/// </summary>
	public static void GetASCItem(GetASCItemCallback callback)
	{
		Singleton<MobagePurchaseManager>.Instance.StartCoroutine(Singleton<MobagePurchaseManager>.Instance.GetASCItemActual(callback));
	}
	
	private IEnumerator GetASCItemActual(GetASCItemCallback callback)
	{
		int loadingId = LoadingPopupManager.Show(loadingDelay: 0.0f, text: string.Empty);
		
		bool done = false;
		SimpleAPIStatus status = SimpleAPIStatus.SimpleAPIStatusSuccess;
		Mobage.Error error = null;
		List<Mobage.ItemData> items = null;
		// The SDK callback only records its arguments; the loop below resumes once done is set.
		Mobage.SocialService.getASCItems(delegate(SimpleAPIStatus mobageStatus, Mobage.Error mobageError, List<Mobage.ItemData> mobageItems)
			{
			  done = true;
			  status = mobageStatus;
			  error = mobageError;
				items = mobageItems;
			});
		
		while (!done)
		{
			yield return 0;
		}
		
		// Any status other than success is a failure: an error popup, loading hidden, and a null
		// item list passed to the callback.
		if (status != SimpleAPIStatus.SimpleAPIStatusSuccess)
		{
			Log.Error("GetASCItemActual failed to getASCItems: " + error.localizedDescription);
			StandardPopupDataModel popupErrorData = StandardPopupDataModel.Ok("Error", error.localizedDescription, StandardPopupDataModel.StandarPopupType.Error);
			PopupManager.Show(popupErrorData);
			LoadingPopupManager.Hide(loadingId);
			callback(Result.Error, null); //null is passed for the items list
			yield break;
		}
			
		LoadingPopupManager.Hide(loadingId);
		callback(Result.Success, items);//items is passed for the items list
	}
	
	public static void PurchaseASCItem(Mobage.ItemData theItem, PurchaseASCItemCallback callback)
	{
		Singleton<MobagePurchaseManager>.Instance.StartCoroutine(Singleton<MobagePurchaseManager>.Instance.PurchaseASCItemActual(theItem, callback));
	}
	
	private IEnumerator PurchaseASCItemActual(Mobage.ItemData theItem, PurchaseASCItemCallback callback)
	{
		int loadingId = LoadingPopupManager.Show(loadingDelay: 0.0f, text: string.Empty);
		
		bool done = false;
		CancelableAPIStatus status = CancelableAPIStatus.CancelableAPIStatusSuccess;
		Mobage.Error error = null;
		
		Mobage.SocialService.purchaseASCItem(theItem, delegate(CancelableAPIStatus mobageStatus, Mobage.Error mobageError) {
			done = true;
			status = mobageStatus;
			error = mobageError;
		});
		
		while (!done)
		{
			yield return 0;
		}
		
		// Only the Error status fails here. Cancel and success both hide loading, but only success
		// records the analytics event.
		if (status == CancelableAPIStatus.CancelableAPIStatusError)
		{
			Log.Error("PurchaseASCItemActual failed to purchaseASCItem: " + error.localizedDescription);
			StandardPopupDataModel popupErrorData = StandardPopupDataModel.Ok("Error", error.localizedDescription, StandardPopupDataModel.StandarPopupType.Error);
			PopupManager.Show(popupErrorData);
			LoadingPopupManager.Hide(loadingId);
			callback(Result.Error);
			yield break;
		}
		
		LoadingPopupManager.Hide(loadingId);
		if (status == CancelableAPIStatus.CancelableAPIStatusCancel)
		{
			callback(Result.Cancelled);
			yield break;
		} else {
			OtherLevelsSDK.RegisterEvent("PurchaseASCItem", theItem.name);
		}
		callback(Result.Success);
	}
	
	public static void ShowMobageBankPage(ASCPurchaseCallback callback = null, BankPageCloseCallback closeCallback = null, Color? overlayColor = null)
	{
        BankPagePopupDataModel popupData = new BankPagePopupDataModel(callback, closeCallback, overlayColor);
        popupData.scene = SceneRegistry.Scene.BankPage;
        PopupManager.Show(popupData);
	}
	
	/// <summary>
	/// showLoading controls only the loading popup; error popups appear either way.
	/// </summary>
	public static void GetBankBalance(GetBankBalanceCallBack callback, bool showLoading = false)
	{
		Singleton<MobagePurchaseManager>.Instance.StartCoroutine(Singleton<MobagePurchaseManager>.Instance.GetBankBalanceActual(callback, showLoading));
	}
	
	private IEnumerator GetBankBalanceActual(GetBankBalanceCallBack callback, bool showLoading)
	{
		int loadingId = -1;
		if (showLoading)
		{
			loadingId = LoadingPopupManager.Show(loadingDelay: 0.0f, text: string.Empty);
		}
		
		// Waits until the login flag is set and the bucket is below rateLimit, then counts this
		// request before the SDK call.
		while (!canGetBankBalance)
		{
			yield return null;
		}
		
		bucket++;
		
		Result result = Result.Success;
		bool done = false;
		SimpleAPIStatus status = SimpleAPIStatus.SimpleAPIStatusSuccess;
		Mobage.Error error = null;
		
		int balance = 0;
		// The callback writes the static _currencyName directly, which is how the fetch started by
		// CurrencyName fills the cache.
		Mobage.SocialService.getCurrentBalance(delegate(SimpleAPIStatus mobageStatus, Mobage.Error mobageError, string mobageCurrencyName, string currencyIconUrl, int mobageBalance) {
			status = mobageStatus;
			error = mobageError;
			balance = mobageBalance;
			_currencyName = mobageCurrencyName;
			done = true;
		});
		
		while (!done)
		{
			yield return 0;
		}

		// Only SimpleAPIStatusError is a failure; any other status reaches the success path with
		// result still Success.
		if (status == SimpleAPIStatus.SimpleAPIStatusError)
		{
			Log.Error("Check current balance failed : " + error.description);
			StandardPopupDataModel popupErrorData = StandardPopupDataModel.Ok("Error", error.localizedDescription, StandardPopupDataModel.StandarPopupType.Error);
			PopupManager.Show(popupErrorData);
			if (showLoading)
			{
				LoadingPopupManager.Hide(loadingId);
			}
			callback(Result.Error, 0, string.Empty);
			yield break;
		}
		
		if (showLoading)
		{
			LoadingPopupManager.Hide(loadingId);
		}
			
		callback(result, balance, _currencyName);
	}
	
	public static void PurchaseItem(string name, PurchaseItemCallback callback)
	{
		Singleton<MobagePurchaseManager>.Instance.StartCoroutine(Singleton<MobagePurchaseManager>.Instance.PurchaseItemActual(name, callback));
	}
	
	/// <summary>
	/// Input stays blocked until one of the two exit paths below, and both of them call
	/// StopBlockingInput.
	/// </summary>
	private IEnumerator PurchaseItemActual(string name, PurchaseItemCallback callback)
	{
		UICamera.StartBlockingInput();
		int loadingId = LoadingPopupManager.Show(loadingDelay: 0.0f, text: string.Empty);
		
		Result result = Result.Success;
		Mobage.ItemData itemData = null;
		bool done = false; 
		// Step one resolves the item by name, and any non-success result goes straight to the
		// caller.
		GetBankItem(name, delegate(Result res1, Mobage.ItemData item){
			done = true;
			result = res1;
			itemData = item;
		});
		
		while (!done)
		{
			yield return 0;
		}
		
		if (result != Result.Success)
		{
			LoadingPopupManager.Hide(loadingId);
			UICamera.StopBlockingInput();			
			callback(result);
			yield break;
		}
		
		done = false;
		// Step two debits the resolved item, passing its itemId as reportingName.
		PurchaseBankItem(itemData, itemData.itemId, delegate(Result res2){
			done = true;
			result = res2;
		});
		
		while (!done)
		{
			yield return 0;
		}
		OtherLevelsSDK.RegisterEvent("PurchaseItem", itemData.name);
		LoadingPopupManager.Hide(loadingId);
		UICamera.StopBlockingInput();
		callback(result);
	}
	
	public static void GetBankItem(string name, GetBankItemCallback callback)
	{
		Singleton<MobagePurchaseManager>.Instance.StartCoroutine(Singleton<MobagePurchaseManager>.Instance.GetBankItemActual(name, callback));
	}
	
	private IEnumerator GetBankItemActual(string name, GetBankItemCallback callback)
	{
		// The SKU is the name with ".android" appended, so "gems100" becomes "gems100.android".
		string sku = name + ".android";
		
		bool done = false;
		SimpleAPIStatus status = SimpleAPIStatus.SimpleAPIStatusSuccess;
		Mobage.Error error = null;
		Mobage.ItemData itemData = null;
		Mobage.BankInventory.getItemForId(sku, delegate(SimpleAPIStatus mobageStatus, Mobage.Error mobageError, Mobage.ItemData mobageItem)
		{
			done = true;
			status = mobageStatus;
			error = mobageError;
			itemData = mobageItem;
		});
		
		while (!done)
		{
			yield return 0;
		}
		
		// On failure the callback gets Error and a null item; this coroutine shows no loading
		// popup of its own.
		if (status != SimpleAPIStatus.SimpleAPIStatusSuccess)
		{
			Log.Error("PurchaseItem failed to getItemForId: " + error.localizedDescription);
			StandardPopupDataModel popupErrorData = StandardPopupDataModel.Ok("Error", error.localizedDescription, StandardPopupDataModel.StandarPopupType.Error);
			PopupManager.Show(popupErrorData);
			callback(Result.Error, null);
			yield break;
		}
		
		callback(Result.Success, itemData);
	}
	
	public static void PurchaseBankItem(Mobage.ItemData itemData, string reportingName, PurchaseItemCallback callback)
	{
		Singleton<MobagePurchaseManager>.Instance.StartCoroutine(Singleton<MobagePurchaseManager>.Instance.PurchaseBankItemActual(itemData, reportingName, callback));
	}
	
	private IEnumerator PurchaseBankItemActual(Mobage.ItemData itemData, string reportingName, PurchaseItemCallback callback)
	{
		int loadingId = LoadingPopupManager.Show(loadingDelay: 0.0f, text: string.Empty);
		bool done = false; 
		CancelableAPIStatus cstatus = CancelableAPIStatus.CancelableAPIStatusSuccess;
		Mobage.Error error = null;
		Mobage.Transaction transaction = null; 
		// Requests a transaction for a single unit of the item.
		Mobage.BankDebit.createTransactionForItem(itemData, 1, "A", delegate(CancelableAPIStatus mobageStatus, Mobage.Error mobageError, Mobage.Transaction mobageTransaction)
		{
			done = true;
			cstatus = mobageStatus;
			error = mobageError;
			transaction = mobageTransaction;
		});
		
		while (!done)
		{
			yield return 0;
		}

		if (cstatus == CancelableAPIStatus.CancelableAPIStatusError)
		{
			Log.Error("PurchaseItem failed to createTransactionForItem: " + error.localizedDescription);
			StandardPopupDataModel popupErrorData = StandardPopupDataModel.Ok("Error", error.localizedDescription, StandardPopupDataModel.StandarPopupType.Error);
			PopupManager.Show(popupErrorData);
			LoadingPopupManager.Hide(loadingId);
			callback(Result.Error);
			yield break;			
		}
		
		// A cancelled transaction hides loading and reports Cancelled, with no popup.
		if (cstatus == CancelableAPIStatus.CancelableAPIStatusCancel)
		{
			LoadingPopupManager.Hide(loadingId);
			callback(Result.Cancelled);
			yield break;			
		}
		
		Log.Info("TransactionId: " + transaction.transactionId);
		
		done = false;
		SimpleAPIStatus sstatus = SimpleAPIStatus.SimpleAPIStatusSuccess;
		// The SDK's returned transaction replaces the one created above, and its id is what the
		// server receives.
		Mobage.BankDebit.openTransaction(transaction, delegate(SimpleAPIStatus mobageStatus, Mobage.Error mobageError, Mobage.Transaction mobageTransaction)
		{
			done = true;
			sstatus = mobageStatus;
			error = mobageError;
			transaction = mobageTransaction;
		});
		
		while (!done)
		{
			yield return 0;
		}
		
		if (sstatus != SimpleAPIStatus.SimpleAPIStatusSuccess)
		{
			Log.Error("PurchaseItem failed to openTransaction: " + error.localizedDescription);
			StandardPopupDataModel popupErrorData = StandardPopupDataModel.Ok("Error", error.localizedDescription, StandardPopupDataModel.StandarPopupType.Error);
			PopupManager.Show(popupErrorData);
			LoadingPopupManager.Hide(loadingId);
			callback(Result.Error);
			yield break;
		}
		
		// completeIAP.
		Debug.LogWarning("TransactionId: " + transaction.transactionId);
		TransactionMessage request = new TransactionMessage();
		request.TransactionId = transaction.transactionId;
		// The server completes the purchase from the transaction id, and loading is hidden inside
		// this callback on both branches.
		Singleton<SessionManager>.Instance.CompleteIAPTransaction(request, delegate(ThriftProtocol.Error err, TransactionMessage response)
		{
			if (err != null)
			{
				Log.Error("PurchaseItem failed to CompleteIAP: " + err.ErrorString);
				StandardPopupDataModel popupErrorData = StandardPopupDataModel.Ok("Error", err.ErrorString, StandardPopupDataModel.StandarPopupType.Error);
				PopupManager.Show(popupErrorData);
				LoadingPopupManager.Hide(loadingId);
				callback(Result.Error);
				return;
			}
			
			OtherLevelsSDK.RegisterEvent("PurchaseBankItem", itemData.name);
			Debug.LogWarning("Success: " + transaction.transactionId);
			LoadingPopupManager.Hide(loadingId);
			callback(Result.Success);
			// Runs after the success callback so the cached balance and listeners catch up with
			// the debit.
			OnUpdated();
		});
	}
}
