/*
 * Builds the bank purchase popup: a row of purchasable ASC items, the user's name and bank
 * balance, a result panel and a Fyber video offer. BankPageController takes its callbacks from the
 * popup data model in Awake and waits for the startup session. It then fetches the items and
 * creates one ASCItemController per item from the prefab, and each tile downloads its own image. A
 * buy press goes from the tile through MobagePurchaseManager back to PurchaseItemCallback, which
 * either opens the success or fail panel and waits for its OK button, or on cancel reports to the
 * caller's callback at once. The Fyber section shows a spinner while video availability is checked
 * and checks again after each video closes.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Mobage;
using ThriftDataModel;
using UnityEngine;

/// <summary>
/// One tile in the bank list; it keeps the item it was built for and the purchase callback, and
/// hands both to MobagePurchaseManager when tapped.
/// </summary>
public class ASCItemController : MonoBehaviour
{
    public UILabel NameLabel;

    public UILabel PriceLabel;

    public UILabel CurrencyLabel;

    public UILabel OrginPriceLabel;

    public UILabel BonusLabel;

    public UITexture ItemImage;

    public TweenAlpha loadingIcon;

    private string displayName;

    private ItemData ascItem;

    private MobagePurchaseManager.PurchaseASCItemCallback callback;

    private BankPageController parentController;

    /// <summary>
    /// Full setup used by the bank page: fills the name, price, currency and original-price labels,
    /// keeps the parent page for loading and result display, and starts the image download.
    /// </summary>
    public void Initialize(ItemData item, StoreItemTagText tagText, MobagePurchaseManager.PurchaseASCItemCallback callback, BankPageController bankPageController)
    {
        displayName = displayName;
        ascItem = item;
        CurrencyLabel.text = item.currency;
        NameLabel.text = item.name;
        PriceLabel.text = item.price.ToString();
        OrginPriceLabel.text = item.originPriceLabel;
        this.callback = callback;
        parentController = bankPageController;
        // The bonus label's parent is switched on only when a tag exists and its DisplayFlg is
        // exactly 1; otherwise it stays as the prefab left it.
        if (tagText != null && tagText.DisplayFlg == 1)
        {
            ((Component)((Component)BonusLabel).transform.parent).gameObject.SetActive(true);
            BonusLabel.text = tagText.Text;
        }
        StartCoroutine(UpdateImage(item.imageUrl));
    }

    /// <summary>
    /// Lighter setup with no parent page, so OnBuy skips the loading and amount steps; the name,
    /// currency and bonus labels are left untouched.
    /// </summary>
    public void Initialize(ItemData item, MobagePurchaseManager.PurchaseASCItemCallback callback)
    {
        ascItem = item;
        PriceLabel.text = item.price.ToString();
        OrginPriceLabel.text = item.originPriceLabel;
        this.callback = callback;
        // Unity cannot start a coroutine on an inactive GameObject, so the image download is
        // skipped while the tile is hidden.
        if (gameObject.activeSelf)
        {
            StartCoroutine(UpdateImage(item.imageUrl));
        }
    }

    public void OnQuickPurchase()
    {
        MobagePurchaseManager.PurchaseASCItem(ascItem, callback);
    }

    /// <summary>
    /// Hides the page's front panel and writes the price into the success panel's AmountLabel
    /// before buying, so the result panel already shows the amount when PurchaseItemCallback opens
    /// it.
    /// </summary>
    public void OnBuy()
    {
        if (parentController != null)
        {
            parentController.DisplayLoading(true);
            ((Component)parentController.SuccessResult.transform.Find("AmountLabel")).GetComponent<UILabel>().text = ascItem.price.ToString();
        }
        MobagePurchaseManager.PurchaseASCItem(ascItem, callback);
    }

    /// <summary>
    /// The texture is applied and the loading icon hidden only when the request finished with no
    /// error and a texture; otherwise the icon keeps showing.
    /// </summary>
    private IEnumerator UpdateImage(string url)
    {
        WWW www =  new WWW(url);
        yield return www;
        if (www.texture != null && www.error == null && www.isDone)
        {
            ((Component)loadingIcon).gameObject.SetActive(false);
            ItemImage.mainTexture = www.texture;
        }
    }
}
public class BankPageController : PopupController
{
    public GameObject ItemPrefab;

    public GameObject ScrollView;

    public UILabel DisabledText;

    public GameObject FrontGround;

    public UILabel UserNameLabel;

    public UILabel CurrentBalanceLabel;

    public GameObject ResultPopup;

    public GameObject SuccessResult;

    public GameObject FailResult;

    public GameObject FyberAd;

    public GameObject LoadingSpinner;

    private MobagePurchaseManager.Result purchaseResult;

    private MobagePurchaseManager.ASCPurchaseCallback completeCallback;

    private MobagePurchaseManager.BankPageCloseCallback closeCallback;

    private Dictionary<string, StoreItemTagText> itemTags;

    public GameObject ScrollViewContainer;

    public UISceneAudioController audioController;

    protected BankPagePopupDataModel model;

    public Transform frameRoot;

    public UISprite overlay;

    /// <summary>
    /// OffsetScale multiplies the first item's width to give the horizontal step between tiles.
    /// </summary>
    public float OffsetScale = 1f;

    /// <summary>
    /// ContainerScale.y divides the panel height to give each tile's height.
    /// </summary>
    public Vector2 ContainerScale = new Vector2(1.67f, 2.3f);

    public float animationTime = 0.2f;

    public void Start()
    {
        model = sceneModel as BankPagePopupDataModel;
        // Every finished drag of the list forces a TimeScaler fixed update.
        ScrollView.GetComponent<UIScrollView>().onDragFinished = (UIScrollView.OnDragFinished)delegate ()
        {
            Singleton<TimeScaler>.Instance.ForceFixedUpdate();
        };
        // The overlay keeps its prefab color unless the data model supplies one.
        if (model.OverlayColor != null)
        {
            overlay.color = model.OverlayColor.Value;
        }
        // OnCloseButton removes this handler again; a new delegate instance works for removal
        // because C# delegate equality compares target and method.
        Singleton<FyberManager>.Instance.AddVideoResultCallback(new SponsorPay.BrandEngageResultHandler(OnFyberBrandEngageResultReceived));
        CheckFyberVideoAvailability();
    }

    private void OnFyberBrandEngageResultReceived(string message)
    {
        Debug.LogError(("OnFyberBrandEngageResultReceived " + message));
        // Only the two close messages start a new availability check, so the offer is refreshed
        // after a video is watched or abandoned; any other message is only logged.
        if (message == "CLOSE_FINISHED" || message == "CLOSE_ABORTED")
        {
            CheckFyberVideoAvailability();
        }
    }

    private void CheckFyberVideoAvailability()
    {
        Debug.Log("CheckFyberVideoAvailability");
        // Shows the spinner and hides the ad button until OnFyberResponse arrives.
        ShowFyberLoading(true);
        Singleton<FyberManager>.Instance.CheckVideoAvailablilityAsync(FyberManager.CurrencyType.CC, new Action<bool>(OnFyberResponse));
    }

    private void ShowFyberLoading(bool show)
    {
        Debug.Log(("ShowFyberLoading. Show? " + show));
        LoadingSpinner.SetActive(show);
        FyberAd.SetActive(!show);
    }

    /// <summary>
    /// When ready is true, the spinner is hidden and the ad is shown. When it is false, the spinner
    /// is first shown and the ad hidden, then the spinner is hidden too, leaving neither visible.
    /// </summary>
    private void OnFyberResponse(bool ready)
    {
        Debug.Log(("Fyber Response. Ready? " + ready));
        ShowFyberLoading(!ready);
        if (!ready)
        {
            LoadingSpinner.SetActive(false);
        }
    }

    private void OnEnable()
    {
        // OnDisable removes this subscription, so a disabled page receives no Mobage UI events.
        global::Mobage.Mobage.MobageUIVisible += new global::Mobage.Mobage.MobageUIVisibleNotificationDelegate(MobageUIVisibleHandler);
    }

    private void OnDisable()
    {
        global::Mobage.Mobage.MobageUIVisible -= new global::Mobage.Mobage.MobageUIVisibleNotificationDelegate(MobageUIVisibleHandler);
    }

    private void MobageUIVisibleHandler(global::Mobage.Mobage.MobageUIVisibleNotification notification)
    {
        // When Mobage's own UI is hidden again, the balance label is fetched anew.
        if (!notification.visible)
        {
            UpdateBalance();
        }
    }

    public void OnCloseButton()
    {
        Close();
        Singleton<FyberManager>.Instance.RemoveVideoResultCallback(new SponsorPay.BrandEngageResultHandler(OnFyberBrandEngageResultReceived));
        if (closeCallback != null)
        {
            closeCallback();
        }
    }

    public virtual void Update()
    {
        if (UICamera.IsBlockingInput())
        {
            return;
        }
        // Escape closes the page only when input is not blocked and this popup's model is the one
        // PopupManager reports as current, so a popup stacked above it keeps the key.
        if (Input.GetKeyDown(KeyCode.Escape) && (object)this.sceneModel == (object)PopupManager.CurrentPopupDM)
        {
            OnCloseButton();
        }
    }

    public void Awake()
    {
        base.Awake();
        // Callbacks are read here from the current popup model; Start later reads sceneModel for
        // the overlay color.
        BankPagePopupDataModel dataModel = PopupManager.CurrentPopupDM as BankPagePopupDataModel;
        if (dataModel != null)
        {
            completeCallback = dataModel.Callback;
            closeCallback = dataModel.CloseCallback;
        }
        // The item list, user name and balance are filled only once StartupManager calls back.
        Singleton<StartupManager>.Instance.Callback(delegate ()
        {
            SessionReadyCallback();
        });
    }

    protected void SessionReadyCallback()
    {
        // A missing AscBonus shows a timeout popup but the page still builds; itemTags stays null,
        // so no tile gets a bonus tag.
        if (Singleton<DataModelManager>.Instance.DataModel.AscBonus == null)
        {
            StandardPopupDataModel popup = StandardPopupDataModel.Ok("Bank page load timeout", "Please retry", StandardPopupDataModel.StandarPopupType.Normal);
            PopupManager.Show(popup);
            Debug.LogWarning("DataModel: AscBonus can not be loaded.");
        }
        else
        {
            itemTags = Singleton<DataModelManager>.Instance.DataModel.AscBonus;
        }
        UpdateUI();
    }

    private void UpdateUI()
    {
        DisplayASCItems();
        UserNameLabel.text = Singleton<UserProfileManager>.Instance.UserProfile.UserStats.UserName;
        UpdateBalance();
    }

    private void UpdateBalance()
    {
        MobagePurchaseManager.GetBankBalance(delegate (MobagePurchaseManager.Result result, int balance, string name)
        {
            if (result == MobagePurchaseManager.Result.Success)
            {
                CurrentBalanceLabel.text = ("Current Balance: " + balance);
            }
            else
            {
                // On failure the label is set to a single space.
                CurrentBalanceLabel.text = " ";
            }
        }, false);
    }

    private void DisplayASCItems()
    {
        // When the config disables the bank, only the disabled text is shown and no items are
        // requested.
        if (Singleton<DataModelManager>.Instance.DataModel.Config.DisableBank)
        {
            DisabledText.text = Singleton<DataModelManager>.Instance.DataModel.Config.DisabledBankText;
        }
        else
        {
            MobagePurchaseManager.GetASCItem(new MobagePurchaseManager.GetASCItemCallback(AfterGetASCItem));
        }
    }

    private void AfterGetASCItem(MobagePurchaseManager.Result result, List<ItemData> itemList)
    {
        // A destroyed Unity object compares equal to null, so a response that arrives after the
        // page is gone is dropped.
        if (this == null)
        {
            return;
        }
        if (result != MobagePurchaseManager.Result.Success)
        {
            Debug.LogWarning("BankPageController: Fail to get mobage asc item");
            return;
        }
        Vector3 pos =  new Vector3(0f, 0f, 0f);
        float offset = 0f;
        // Each tile's height is the panel height divided by ContainerScale.y, truncated; for
        // example, a panel 920 high with 2.3 gives 400.
        int itemHeight = (int)(((Component)this).GetComponent<UIPanel>().height / ContainerScale.y);
        ScrollViewContainer.GetComponent<UIWidget>().height = itemHeight;
        for (int i = 0; i < itemList.Count; i++)
        {
            GameObject item = NGUITools.AddChild(ScrollView, ItemPrefab);
            string itemId = itemList[i].itemId;
            // Store ids may carry a ".android" suffix; it is removed so the id matches the
            // AscBonus keys.
            itemId = itemId.Replace(".android", string.Empty);
            StoreItemTagText tagText = null;
            if (itemTags != null && itemTags.ContainsKey(itemId))
            {
                tagText = itemTags[itemId];
            }
            else
            {
                // This warning is logged for every item without a tag, including when itemTags
                // exists but lacks the id.
                Debug.LogWarning(" DataModel: AscBonus is NULL! ");
            }
            item.GetComponent<ASCItemController>().Initialize(itemList[i], tagText, new MobagePurchaseManager.PurchaseASCItemCallback(PurchaseItemCallback), ((Component)this).GetComponent<BankPageController>());
            item.GetComponent<UIWidget>().height = itemHeight;
            // Layout comes from the first item only. For example, a container 900 wide, an item
            // 300 wide and an OffsetScale of 1 give x = -300 for the first tile, then 0, 300 and
            // 600 for the next ones.
            if (i == 0)
            {
                pos.x = -((ScrollViewContainer.GetComponent<UIWidget>().width - item.GetComponent<UIWidget>().width) / 2f);
                offset = item.GetComponent<UIWidget>().width * OffsetScale;
            }
            item.transform.localPosition = pos;
            pos.x += offset;
        }
    }

    /// <summary>
    /// A cancelled purchase reports straight to completeCallback with no result panel. Any other
    /// result shows the panel, and the callback waits for OnResultPopupOkButton, which is why
    /// purchaseResult is stored.
    /// </summary>
    private void PurchaseItemCallback(MobagePurchaseManager.Result res)
    {
        DisplayLoading(false);
        purchaseResult = res;
        if (res != MobagePurchaseManager.Result.Cancelled)
        {
            DisplayResultPopup(res == MobagePurchaseManager.Result.Success);
        }
        else if (completeCallback != null)
        {
            completeCallback(purchaseResult);
        }
    }

    /// <summary>
    /// Here, loading only means hiding the front panel; it does not involve the spinner.
    /// </summary>
    public void DisplayLoading(bool isLoading)
    {
        FrontGround.SetActive(!isLoading);
    }

    private void DisplayResultPopup(bool isSuccessed)
    {
        FrontGround.SetActive(false);
        ResultPopup.SetActive(true);
        SuccessResult.SetActive(isSuccessed);
        FailResult.SetActive(!isSuccessed);
        if (isSuccessed)
        {
            // GetClip returns null for an unknown name, and PlayOneShot then plays nothing.
            audioController.PlayOneShot(audioController.GetClip("Purchase"));
        }
        else
        {
            audioController.PlayOneShot(audioController.GetClip("Error"));
        }
    }

    /// <summary>
    /// Closes the result panel, reports the stored result, and restores the front panel hidden by
    /// OnBuy and DisplayResultPopup.
    /// </summary>
    public void OnResultPopupOkButton()
    {
        ResultPopup.SetActive(false);
        if (completeCallback != null)
        {
            completeCallback(purchaseResult);
        }
        FrontGround.SetActive(true);
    }

    public void OnFyberAd()
    {
        Debug.Log("OnFyberAd ShowVideo");
        Singleton<FyberManager>.Instance.ShowVideo();
    }
}
/// <summary>
/// Data handed to PopupManager to open the bank page; every constructor argument is optional and
/// defaults to null.
/// </summary>
public class BankPagePopupDataModel : PopupController.Model
{
    public MobagePurchaseManager.ASCPurchaseCallback Callback;

    public MobagePurchaseManager.BankPageCloseCallback CloseCallback;

    public Color? OverlayColor;

    public BankPagePopupDataModel(MobagePurchaseManager.ASCPurchaseCallback callback = null, MobagePurchaseManager.BankPageCloseCallback closeCallback = null, Color? overlayColor = null)
    {
        Callback = callback;
        CloseCallback = closeCallback;
        OverlayColor = overlayColor;
    }
}
