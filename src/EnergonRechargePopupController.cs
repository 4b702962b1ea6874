/*
 * Runs the popup shown when the player is out of energon. It lets the player use a full-recharge
 * item, buy the store offer through a bank-balance confirmation, or watch a video ad. Awake defers
 * SessionReadyCallback until StartupManager reports ready. That callback either closes the popup
 * with a timeout message or calls UpdateUI, which looks up the energon items and store entry and
 * picks one of two layouts. UpdateUI and ResetEnergonTimer share the energon and showTimer fields,
 * which decide whether the EnergonTimer coroutine counts down to the next play. While the popup is
 * enabled, each profile update reruns the timer reset and the layout.
 */
using System.Collections;
using System.Collections.Generic;
using ThriftDataModel;
using ThriftProtocol;
using ThriftProtocol.Equipment;
using UnityEngine;

public class EnergonRechargePopupController : PopupController
{
    public GameObject UseButton;
    public GameObject AddButton;
    public UILabel PriceLabel;
    public UILabel ItemCountLabel;
    public UILabel Message;
    public UILabel TimeRemainLabel;
    public UISprite ItemCountBg;
    public UISceneAudioController AudioController;
    public Color Red;
    public Color Yellow;
    public GameObject VideoAdPanel;
    public GameObject LoadingSpinner;

    private float waitTime;
    /// <summary>
    /// Filled by UpdateUI from the item named "energon"; stays null until then, which Start checks
    /// before starting the countdown.
    /// </summary>
    private Item energon = null;
    private Item energonRecharge = null;
    /// <summary>
    /// The store entry at index 1, whose Price is shown on the Add layout and whose Id is sent as
    /// the purchase offer.
    /// </summary>
    private StoreItem storeEnergonItem = null;

    /// <summary>
    /// False while the player owns recharges; ResetEnergonTimer starts the countdown only when this
    /// is true.
    /// </summary>
    private bool showTimer = true;

    protected EnergonRechargePopupModel model;

    public void Start()
    {

        AudioController.PlayOneShot(AudioController.GetClip("Out_Of_Energy"));

        model = sceneModel as EnergonRechargePopupModel;

        // energon is only set by UpdateUI, so the countdown starts here only if the session
        // callback has already run before Start; otherwise an error is logged.
        if(energon != null)
            ResetEnergonTimer();
        else
            Debug.LogError("No currency found for Energon in Items");  

        // Asks asynchronously whether an energon video ad is ready; the answer arrives in
        // UpdateVideoAdPanel.
        Singleton<FyberManager>.Instance.CheckVideoAvailablilityAsync(FyberManager.CurrencyType.Energon, UpdateVideoAdPanel);
    }

    private void UpdateVideoAdPanel(bool ready)
    {
        // The spinner is hidden on either answer, and the ad panel is shown only when a video is
        // ready.
        LoadingSpinner.SetActive(false);
        VideoAdPanel.SetActive(ready);
    }

    #region ///////CALLBACKS////////

    private void OnUserProfileUpdated(UserProfile newUserProfile)
    {
        // Restarts the countdown from the new profile values, then redraws counts and buttons.
        ResetEnergonTimer();
        UpdateUI();
    }

    #endregion


    #region ////////UNITY LIFE CYCLE CALLBACKS/////////////

    private void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable limits profile callbacks to the
        // time the popup is enabled.
        Singleton<UserProfileManager>.Instance.Updated += OnUserProfileUpdated;
    }

    private void OnDisable()
    {
        Singleton<UserProfileManager>.Instance.Updated -= OnUserProfileUpdated;
    }

    public override void Awake()
    {
        base.Awake();
        Singleton<StartupManager>.Instance.Callback(() => SessionReadyCallback());
    }

    #endregion


		#region /////////PRIVATE METHODS/////////

    protected void SessionReadyCallback()
    {
        // Without the profile, the item list or the store, no count or price can be shown, so a
        // timeout popup replaces this one.
        if(Singleton<UserProfileManager>.Instance.UserProfile == null
           || Singleton<DataModelManager>.Instance.DataModel.Items == null
           || Singleton<DataModelManager>.Instance.DataModel.Store == null)
        {

            StandardPopupDataModel standardDM = null;

            standardDM = StandardPopupDataModel.Ok("Data load timeout", "Please retry", StandardPopupDataModel.StandarPopupType.Normal);

            PopupManager.Show(standardDM);

            Close();

        }
        else
        {

            UpdateUI();

        }
    }

    private void UpdateUI()
    {
        // Unity's destroyed-object check; UpdateUI is also reached from callbacks that can arrive
        // after the popup is gone.
        if(this == null) return;
        
        energon = Singleton<DataModelManager>.Instance.DataModel.ItemForName("energon");
        energonRecharge = Singleton<DataModelManager>.Instance.DataModel.ItemForName("energonFull");
        storeEnergonItem = Singleton<DataModelManager>.Instance.DataModel.Store[1];

        // The count of full-recharge items picks the layout: for example 2 shows "X2" with the Use
        // button, and 0 shows "X0" with the Add button and price.
        int count = Singleton<UserProfileManager>.Instance.UserProfile.GetCurrencyCount(energonRecharge.Name);
        ItemCountLabel.text = "X" + count;

        if(count > 0)
        {
            EnergonRechargesAvailable();
        }
        else
        {
            EnergonRechargesNotAvailable();
        }

    }

    private void EnergonRechargesNotAvailable()
    {
        ItemCountBg.color = Red;
        UseButton.SetActive(false);
        AddButton.SetActive(true);
        Message.text = "Purchase " + energonRecharge.DisplayName;
        PriceLabel.text = storeEnergonItem.Price.ToString();
        // Lets the next ResetEnergonTimer call resume the countdown, since no recharge can be used
        // now.
        showTimer = true;
    }

    private void EnergonRechargesAvailable()
    {
        
        ItemCountBg.color = Yellow;
        UseButton.SetActive(true);
        AddButton.SetActive(false);
        Message.text = energonRecharge.DisplayName;
        // A recharge can be used at once, so any running countdown is stopped and its label
        // blanked.
        StopAllCoroutines();
        TimeRemainLabel.text = "  ";
        showTimer = false;

    }

    public void RequestEnergonRefill()
    {
        // The returned id is captured so the completion callback hides this same loading popup.
        int id = LoadingPopupManager.Show(0, string.Empty);

        // Consumes one full recharge. The popup closes right away without waiting; the callback
        // only logs and hides the loading popup.
        InventoryHelpers.ConsumeCurrency( new ConsumeCurrencyRequest{ 
                                               CurrencyName = energonRecharge.Name,
                                               Amount = 1
                                               },
                                         () => { Debug.Log("Energon Recharge Successfull");
                                               LoadingPopupManager.Hide(id);
                                               });
		
		Close();
    }

    public void OnCloseButton()
    {
      
        // Cancels the pending video-availability check before closing.
        Singleton<FyberManager>.Instance.CancelCheckVideoAvailabilityAsync();

        Close();
    }

    public void OnUseButton()
    {
        RequestEnergonRefill();
    }

    public void OnAddButton()
    {
        // Fetches the bank balance first. Only on success does a confirmation popup appear, with
        // name, balance and offer price; it wires SendServerRequest and AddASC as its two actions.
        // Other results show nothing.
        MobagePurchaseManager.GetBankBalance((MobagePurchaseManager.Result result,
                                              int balance,
                                              string name) => {

            if(result == MobagePurchaseManager.Result.Success)
            {
                              
                PopupManager.Show(new ConfirmationPopupDataModel(name,
                                                                 0,
                                                                 balance,
                                                                 storeEnergonItem.Price,
                                                                 SendServerRequest,
                                                                 AddASC)
                    { scene = SceneRegistry.Scene.ConfirmationPopupScene 
                });
            }

        });
    }

    public void OnShowAdVideo()
    {  
        
        // Starts the ad video and closes the popup in the same step.
        Singleton<FyberManager>.Instance.ShowVideo();
        Close();
    }
    
    private void SendServerRequest()
    {
        int id = LoadingPopupManager.Show(0, string.Empty);

        PurchaseCurrencyRequest request = new PurchaseCurrencyRequest();
        // The purchase is identified only by the store offer id from Store[1].
        request.OfferId = storeEnergonItem.Id;

        Singleton<SessionManager>.Instance.PurchaseStoreItem(request, (Error err, PurchaseCurrencyResponse response) => {
            
            // On success only the purchase sound plays; on error the server message is logged and
            // a generic retry popup is shown. The loading popup is hidden in both cases.
            if(err == null)
            {
                AfterPurchase();
            }
            else
            {
                Debug.LogError(err.ErrorString);
                StandardPopupDataModel errorModel =
                    StandardPopupDataModel.Ok("Something went wrong!", "Please try again later.", StandardPopupDataModel.StandarPopupType.Normal);

                PopupManager.Show(errorModel);
            }

            LoadingPopupManager.Hide(id);
        });

    }

    private void AfterPurchase()
    {
        AudioController.PlayOneShot(AudioController.GetClip("Purchase"));
    }

    public void AddASC()
    {
        MobagePurchaseManager.ShowMobageBankPage();
    }

    public void ResetEnergonTimer()
    {
        if(this == null) return;

        // When the scene model asks to hide the timer, the label is blanked and no coroutine
        // starts.
        if( model.hideRechargeTimer ){
            TimeRemainLabel.text = "  ";
            return;
        }
        
        
        // Stopping first keeps a second countdown from running alongside an old one.
        StopAllCoroutines();
        if(showTimer)
            StartCoroutine(EnergonTimer());
    }

    public IEnumerator EnergonTimer()
    {
        // Missing energon times the recharge rate, minus the time since the last recharge, divided
        // by 1000 to give seconds. For example MissionEnergon 5, current 3, rate 60000 and 30000
        // elapsed give (2*60000-30000)/1000 = 90 seconds.
        float timeRemaining = (((model.MissionEnergon - Singleton<UserProfileManager>.Instance.UserProfile.CurrentEnergon(energon)) * energon.RechargeRate) - Singleton<UserProfileManager>.Instance.UserProfile.TimeDifferenceFromLastRecharge())/1000;

        if(timeRemaining > 0)
        {
            float timeGap = 1f;

            int hours = 0;
            int mins = 0;
            int sec = 0;

            // Ticks once a second until the value drops below zero; the last text shown stays on
            // the label after the loop ends.
            while (timeRemaining >= 0)
            {
                // Splits the seconds for display: 3725 gives sec 5, mins 62%60 = 2 and hours 1,
                // shown as "01:02:05".
                sec = (int) timeRemaining % 60;
                mins = (int) (timeRemaining / 60) % 60;
                hours = (int) (timeRemaining / 3600) % 60;

                TimeRemainLabel.text = "Next play in: " + hours.ToString("D2")
                                    + ":" + mins.ToString("D2")
                                    + ":" + sec.ToString("D2");
                yield return new WaitForSeconds(timeGap);
                timeRemaining -= timeGap;
            }
        }
    }


		#endregion
}
