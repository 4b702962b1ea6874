/*
 * Offers a revive after the player dies, paid in the currency that a store offer costs. After the
 * session is ready it picks the store offer with Id 2, shows its cost currency icon, and compares
 * the configured ContinueAscCost with the bank balance. The right button either buys the offer,
 * which closes the popup and runs the model's resumeAction, or opens the bank page and refreshes
 * the balance on success. OnCancelButton reports the death and runs the model's cancelAction.
 * isProcessingTransaction decides whether both buttons are enabled.
 */
using System.Linq;
using ThriftProtocol;
using ThriftDataModel;
using ThriftProtocol.Equipment;
using UnityEngine;

public class ContinueAfterDyingPopupController : StandardPopupController
{
    //Objects
    public GameObject CurrencyIcon;

    //Variables
    int costCurrencyRight;
    int currentCurrencyRight;
    bool isRightCurrencyAvailable;
    /// <summary>
    /// Set while a purchase or bank visit is in progress; UpdateButtonInteractability turns it into
    /// disabled buttons.
    /// </summary>
    bool isProcessingTransaction;
	ThriftDataModel.StoreItem storeReviveItem;
	
	
	public GameObject cancelButton;
	public string messagePreText;

    public override void Start ()
    {
	}
	
	public override void Awake()
	{
		base.Awake();
		Singleton<StartupManager>.Instance.Callback(() => SessionReadyCallback());
	}
	
	protected void SessionReadyCallback()
	{
		// Check for errors or weirdos first
		if (Singleton<UserProfileManager>.Instance.UserProfile == null) {
			// Show the failure popup
			StandardPopupDataModel popupDM = StandardPopupDataModel
			.Ok("Character load timeout", "Please retry", StandardPopupDataModel.StandarPopupType.Normal);
			
			PopupManager.Show(popupDM);	
		} else {
			// Picks the store entry with Id 2 from all store values; its CostItemId decides the
			// currency icon and its Id is the offer purchased later.
			storeReviveItem = Singleton<DataModelManager>.Instance.DataModel.Store.Values.ToList().Find(x => x.Id == 2);
			SetItemIcon(storeReviveItem.CostItemId, CurrencyIcon);
			this.UpdateUI();
		}
	}
	
	private void UpdateUI() {
		UnityEngine.Debug.LogWarning("ContinueAfterDying UpdateUI");
		
		
		// Matches the definition whose CharacterId equals the current character's DefinitionId, to
		// get the name shown in the message.
		ThriftDataModel.Character charData = Singleton<DataModelManager>.Instance.DataModel.Characters.Values.ToList().Find(x => x.CharacterId == Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter.DefinitionId);
		
		costCurrencyRight = Singleton<DataModelManager>.Instance.DataModel.Config.ContinueAscCost;
		rightLabel.text = currentCurrencyRight.ToString("N0") + "/" + costCurrencyRight.ToString("N0");
		
		currentCurrencyRight = MobagePurchaseManager.Balance;
		isRightCurrencyAvailable = (costCurrencyRight <= currentCurrencyRight) ? true : false;
		// A balance of 1200 and cost of 50 show "1,200/50" and set isRightCurrencyAvailable to
		// true, since equal or greater balance counts as enough.
		rightLabel.text = currentCurrencyRight.ToString("N0") + "/" + costCurrencyRight.ToString("N0"); 
		
		//message
		message.text = messagePreText + " " + charData.CharacterName + "?";
    }


	//---------------------------
	//--Interact Button Functions + view
	//---------------------------
	private void UpdateButtonInteractability() 
	{
		if (isProcessingTransaction == true) {
			DisableButtons(true);
		} else 
		{
			DisableButtons(false);
		}
	}

	private void DisableButtons(bool status)
	{
		if (status) {
			//disable
			rightButton.GetComponent<ButtonController>().Enable(false);
			cancelButton.GetComponent<ButtonController>().Enable(false);
		} else {
			rightButton.GetComponent<ButtonController>().Enable(true);
			cancelButton.GetComponent<ButtonController>().Enable(true);
		}
	}
	
	
	
	public override void OnRightButton() 
	{
		isProcessingTransaction = true;
		UpdateButtonInteractability();
		// Buttons are locked first. With enough balance the offer is bought directly; otherwise
		// the bank page opens, a successful result refreshes the balance, and the second delegate
		// clears the processing flag and unlocks the buttons.
		if (isRightCurrencyAvailable) {
			this.BuyContinueAfterDyingItem();
			
		} else {
			MobagePurchaseManager.ShowMobageBankPage(delegate (MobagePurchaseManager.Result res)
			{	if (res == MobagePurchaseManager.Result.Success)
				{
					this.RefreshASCBalance();
				}
				
			}, delegate {
				isProcessingTransaction = false;
				UpdateButtonInteractability();
			}, new Color(0f, 0f, 0f, 0.9243028f));
		}
	} 
	
	private void BuyContinueAfterDyingItem() 
	{
		// Start up the general loading popup
		int loadingPopupID = LoadingPopupManager.Show();
		
		PurchaseCurrencyRequest request = new PurchaseCurrencyRequest();
		request.OfferId = storeReviveItem.Id;
		
		Singleton<SessionManager>.Instance.PurchaseStoreItem(request, delegate(Error err, PurchaseCurrencyResponse response) {	
			if (err == null) {
				UnityEngine.Debug.LogWarning("ContinueAfterDying purchase success!");
				
				// Reports the revive as paid with the offer's price; the failure path reports -1
				// instead.
				Singleton<TF2Analytics>.Instance.ReviveEnd(true, "coinOnly", storeReviveItem.Price);
				
				this.Close();
				
				//resume game
				ResumeGame("ASC");
				
				LoadingPopupManager.Hide(loadingPopupID);
				
			} else {
				UnityEngine.Debug.LogError("ContinueAfterDying purchase failed: " + err.ErrorString);
				LoadingPopupManager.Hide(loadingPopupID);
				
				StandardPopupDataModel popup = StandardPopupDataModel.Ok("Something went wrong!", "Please try again later.", StandardPopupDataModel.StandarPopupType.Normal);
				PopupManager.Show(popup);
				
				Singleton<TF2Analytics>.Instance.ReviveEnd(true, "coinOnly", -1);
				
				// On failure the processing flag is cleared, the buttons re-enabled and the
				// balance redrawn so the player can try again.
				isProcessingTransaction = false;
				UpdateButtonInteractability();
				UpdateUI();
			}
		});
		

	}

    private void RefreshASCBalance()
    {
        MobagePurchaseManager.GetBankBalance(delegate(MobagePurchaseManager.Result result, int balance, string name)
        {
          this.currentCurrencyRight = balance;
          // Recomputes availability from the fetched balance with the same cost check as UpdateUI
          // and rewrites the label; the buttons are not touched here.
          this.isRightCurrencyAvailable = (this.costCurrencyRight <= this.currentCurrencyRight) ? true : false;

          this.rightLabel.text = this.currentCurrencyRight.ToString("N0") + "/" + this.costCurrencyRight.ToString("N0"); 
        }, false);
		
    }



	


	
	public void OnCancelButton()
	{
		// Buttons are disabled at once. The handler then resumes sound effects and time, reports
		// the death with the model's stored damage, clears the static model instance, logs a
		// declined revive and runs the model's cancelAction before closing.
		DisableButtons(true);
		
		Singleton<VolumeController>.Instance.ResumeSFXTemporary();

		ContinueAfterDyingPopupModel popupModel = (ContinueAfterDyingPopupModel)sceneModel;
		Singleton<TimeScaler>.Instance.Unpause();
		Singleton<EventObserver>.Instance.PlayerDied(popupModel.damage);
		ContinueAfterDyingPopupModel.Instance = null;
		
		Singleton<TF2Analytics>.Instance.ReviveEnd(false, string.Empty, 0);
		
		popupModel.cancelAction();
		
		Close();
	}
	
	
	/// <summary>
	/// Shared success path: runs the model's resumeAction, clears the static model instance and
	/// resumes sound effects.
	/// </summary>
	private void ResumeGame(string currency)
	{
		UnityEngine.Debug.LogWarning("Resume Game: " + currency);
		ContinueAfterDyingPopupModel popupModel = (ContinueAfterDyingPopupModel)sceneModel;
		
		popupModel.resumeAction();
		
		ContinueAfterDyingPopupModel.Instance = null;
		
        Singleton<VolumeController>.Instance.ResumeSFXTemporary();
	}
	

	
	
	public void SetItemIcon(int itemId, GameObject obj) {
      ItemIcon icon = obj.GetComponent<ItemIcon>();
      
      // Just in case the component is placed on a child object
      if (icon == null) {
        icon = obj.GetComponentInChildren<ItemIcon>();
      }
	  
      DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
      Item item = dataModel.Items[itemId];
      
	  UnityEngine.Debug.LogWarning(" -- " + item);
	  
      icon.setIcon(item.AssetName, dataModel.GetItemBundleId(item));
    }

	// Update is called once per frame
	public virtual void Update ()
	{
	}
	
}
