/*
 * Confirms a store purchase. It loads the item's image behind a spinner, shows any time limit, and
 * compares the cost with the balance. When the balance is short and the currency id is 0, it
 * fetches the platform's bank items and offers the cheapest one that covers the gap. For any other
 * currency it shows a help button describing that currency item. Balance and profile events update
 * the model and refresh the view. A countdown shows the item's remaining time and updates the
 * price when it runs out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Mobage;
using ThriftDataModel;
using UnityEngine;

using ThriftProtocol;

public class StoreConfirmationPopupSceneController : ConfirmationPopupSceneController
{
    public GameObject BundleImage;
    public GameObject HelpButton;
    public GameObject HelpButtonIcon;
    public GameObject BankItem;
    public GameObject LimitedTime;
    public GameObject TopLayer;
    public UILabel TimeLeftLabel;
    public GameObject Bonus;
    public UILabel BonusTitle;
    public GameObject[] BonusItems;
    public GameObject LoadingSpinner;

    private StoreItem storeItem;
    private bool enoughBalance = false;
    /// <summary>
    /// True when the currency id is 0; that currency's balance comes from the platform's balance
    /// events.
    /// </summary>
    private bool isAsc = false;
    private List<GameObject> items = new List<GameObject>();
    private Countdown countdown;

    void Start()
    {
        base.Start();
        storeItem = model.StoreItem;

        StartCoroutine(LoadImage(storeItem,BundleImage));
        SetTimeLimit();
        UpdateUIActual();

        // Both handlers are removed in OnDestroy.
        Singleton<MobagePurchaseManager>.Instance.MobageBalanceUpdated += MobageBalanceUpdatedHandler;
        Singleton<UserProfileManager>.Instance.Updated += UserProfileUpdatedHandler;

        // The countdown starts only after startup completes, because RestartCountdownTimer needs
        // the store data.
        Singleton<StartupManager>.Instance.Callback(() =>
        {
            RestartCountdownTimer();
        });
    }

    /// <summary>
    /// The refresh used by the event handlers: it sets the balance label, runs the base refresh,
    /// and then this class's own layout; Start calls only UpdateUIActual.
    /// </summary>
    void UpdateUI()
    {
        BalanceLabel.text = model.Balance.ToString();
        base.UpdateUI();
        UpdateUIActual();
    }

    void UpdateUIActual()
    {
        BalanceLabel.text = model.Balance.ToString();
        // For example, a cost of 50 with a balance of 50 counts as enough.
        enoughBalance = model.Cost <= model.Balance;
        isAsc = (model.CurrencyId == 0);
        if (HelpButton != null)
        {
            HelpButton.SetActive(!enoughBalance && !isAsc);
        }

        // The bank offer is hidden on every refresh, and AfterGetASCItem shows it again if a
        // suitable item exists.
        BankItem.SetActive(false);
        TitleLabel.text = model.Title;

        if (enoughBalance)
        {
            closeAfterPurchase = true;
        }
        else
        {
            closeAfterPurchase = false;

            if (isAsc)
            {
                DisplayASCItem();
            }
            else
            {
                DisplayHelpButton();
            }
        }
    }

    void DisplayHelpButton()
    {
        Item item = Singleton<DataModelManager>.Instance.DataModel.Items[model.CurrencyId];
        HelpButton.GetComponentInChildren<ItemDescriptionButtonController>().SetDetails(
            item.AssetName,
            Singleton<DataModelManager>.Instance.DataModel.GetItemBundleId(item),
            item.DisplayName,
            item.Description);

        SetItemIcon(item.Id, HelpButtonIcon);
    }

    void DisplayASCItem()
    {
        MobagePurchaseManager.GetASCItem(AfterGetASCItem);
    }

    void AfterGetASCItem(MobagePurchaseManager.Result result, List<global::Mobage.ItemData> itemList)
    {
        // The destroyed-object check stops a late bank-item reply from touching a popup that has
        // closed.
        if (this == null)
        {
            return;
        }

        if (result != MobagePurchaseManager.Result.Success)
        {
            Debug.LogWarning("BankPageController: Fail to get mobage asc item");
            return;
        }

        // Sort the list based on price
        itemList.Sort((current, next) => { return current.price.CompareTo(next.price); });

        // After the ascending sort this picks the cheapest item whose price plus the balance
        // reaches the cost; for example, with a balance of 30, a cost of 100 and prices 50, 80 and
        // 120, it picks 80, and it gives null if none reaches 100.
        Mobage.ItemData itemData = itemList.Find(x => x.price + model.Balance >= model.Cost);

        if (!Singleton<DataModelManager>.Instance.DataModel.Config.DisableBank && itemData != null)
        {
            BankItem.SetActive(true);
            BankItem.GetComponent<ASCItemController>().Initialize(itemData, PurchaseItemCallback);
        }
    }

    private void PurchaseItemCallback(MobagePurchaseManager.Result res)
    {
        // Only an Error result shows a popup; any other result passes silently.
        if (res == MobagePurchaseManager.Result.Error)
        {
            StandardPopupDataModel model = StandardPopupDataModel.Ok("Error", "Purchase Failed.", StandardPopupDataModel.StandarPopupType.Error);
            PopupManager.Show(model);
        }
    }

    void OnDestroy()
    {
        Singleton<MobagePurchaseManager>.Instance.MobageBalanceUpdated -= MobageBalanceUpdatedHandler;
        Singleton<UserProfileManager>.Instance.Updated -= UserProfileUpdatedHandler;
    }

    void MobageBalanceUpdatedHandler(int newBalance)
    {
        // The platform balance only applies to currency id 0, so other currencies ignore this
        // event.
        if (model.CurrencyId != 0)
        {
            return;
        }
        model.Balance = newBalance;
        UpdateUI();
    }

    void UserProfileUpdatedHandler(global::ThriftProtocol.UserProfile newUserProfile)
    {
        if (model.CurrencyId != 0)
        {
            string currencyName = Singleton<DataModelManager>.Instance.DataModel.Items[model.CurrencyId].Name;
            model.Balance = newUserProfile.GetCurrencyCount(currencyName);
        }
        UpdateUI();

        RestartCountdownTimer();
    }

    /// <summary>
    /// Sets the icon, then checks the icon's loadingCompleted once per frame and hides the spinner
    /// when it turns true.
    /// </summary>
    IEnumerator LoadImage(StoreItem item, GameObject obj)
    {
        SetStoreItemImage(item, obj);
        bool done = obj.GetComponent<ItemIcon>().loadingCompleted;
        while (!done)
        {
            yield return (0);
            done = obj.GetComponent<ItemIcon>().loadingCompleted;
        }
        LoadingSpinner.SetActive(false);
    }

    private void SetStoreItemImage(StoreItem item, GameObject obj)
    {
        ItemIcon icon = obj.GetComponent<ItemIcon>();

        DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
        string assetName = null;
        int bundleId = 0;

            int itemId = item.Id;
            // The image is the store entry's AssetName2, looked up by the item's id.
            assetName = dataModel.Store[itemId].AssetName2;
            bundleId = dataModel.GetStoreItemBundleId(item);

        if (assetName != null)
        {
            icon.setIcon(assetName, bundleId);
        }
    }

    public void SetTimeLimit()
    {
        string time = model.TimeLeft;
        // The limited-time block appears only for a non-null, non-empty TimeLeft.
        if (time != null && time != String.Empty)
        {
            LimitedTime.SetActive(true);
            TimeLeftLabel.text = time;
        }
    }

    public void RestartCountdownTimer()
    {
        // Returns early if the popup is destroyed, has no store item yet, or is inactive.
        if (this == null || storeItem == null || !gameObject.activeInHierarchy)
        {
            return;
        }

        TimeSpan itemTimeLeft = StoreHelper.GetStoreItemTimeLeft(storeItem.Id);

        // The previous countdown is stopped so only one timer writes to the label.
        if (countdown != null)
        {
            countdown.Stop();
            countdown = null;
        }

        // Each tick writes the formatted time; when the timer ends, the item's price is fetched
        // again and the view refreshes, which can change whether the balance is enough.
        countdown = new Countdown(itemTimeLeft, Countdown.Format.UseTimeUtility, this, (time) => {
            TimeLeftLabel.text = time;
        }, () =>
        {
            model.Cost = StoreHelper.GetItemPrice(storeItem.Id);
            UpdateUI();
        }).Start();
    }
}
