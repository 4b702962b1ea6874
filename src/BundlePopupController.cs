/*
 * Shows one store bundle from the scene model as a popup, with its full and sale prices, its
 * contents text, an optional countdown and a background image that loads asynchronously. Awake
 * takes the bundle from the scene model and subscribes to user profile updates, and each update
 * restarts the countdown; OnDestroy removes that subscription. Each time the object is enabled,
 * UpdateUI refills the labels and starts the background load. The get button hands the bundle to a
 * StoreBuyController on the same object, which calls back on success or on insufficient funds, and
 * the popup closes itself when the countdown runs out.
 */
using System.Collections;

using UnityEngine;

using ThriftDataModel;

/** Controls the bundle popup */
public class BundlePopupController : PopupController
{
    public UILabel fullPriceLabel, salePriceLabel;
    public GameObject fullPriceGameObject;
    public UILabel contents;
    public GameObject countdownGameObject;
    public UILabel countdownLabel;
    public GameObject loadingThingy;
    public UITexture backgroundTexture;
    public ItemIcon background;
    /// <summary>
    /// Taken from the scene model in Awake and read by every later method; Unity runs Awake before
    /// OnEnable, so it is set before UpdateUI first reads it.
    /// </summary>
    private StoreItem bundle;
    private Countdown countdown; // Handles the countdown label during the end purchase window.

    public override void Awake()
    {
        base.Awake();
        bundle = (sceneModel as BundlePopupDataModel).bundle;
        // Subscribed once per instance here and removed in OnDestroy, so a profile change restarts
        // the countdown only while this popup exists.
        Singleton<UserProfileManager>.Instance.Updated += OnUserProfileUpdated;
    }

    void OnEnable()
    {
        UpdateUI();
    }

    void OnDestroy()
    {
        Singleton<UserProfileManager>.Instance.Updated -= OnUserProfileUpdated;
    }

    private void UpdateUI()
    {
        string storeDisplayTimeLeft = StoreHelper.GetItemTimeLeftSting(bundle.Id);
        // An empty string hides the countdown object. Otherwise the label gets the initial text at
        // once, before the countdown's first tick.
        if (storeDisplayTimeLeft != string.Empty)
        {
            countdownLabel.text = storeDisplayTimeLeft;
            RestartCountdownTimer();
            countdownGameObject.SetActive(true);
        }
        else
        {
            countdownGameObject.SetActive(false);
        }

        fullPriceGameObject.SetActive(true);
        // Price is shown as the full price and Price2 as the sale price.
        fullPriceLabel.text = bundle.Price.ToString();
        salePriceLabel.text = bundle.Price2.ToString();

        StoreBundleItems bundleItems = bundle.GetStoreBundleItems();
        contents.text = bundleItems.GetContentsText().ToUpper();

        // The spinner is turned on and the texture tinted black while the background loads;
        // LoadBackground reverses both when loading ends.
        loadingThingy.SetActive(true);
        backgroundTexture.color = Color.black;
        StartCoroutine(LoadBackground());
    }

    private IEnumerator LoadBackground()
    {
        background.setIcon(bundle.BundlePopupAsset, Singleton<DataModelManager>.Instance.DataModel.GetStoreItemBundleId(bundle));

        // Polls once per frame until the icon reports that loading has finished; until then the
        // spinner stays on.
        while (!background.loadingCompleted)
        {
            yield return 0;
        }

        loadingThingy.SetActive(false);
        backgroundTexture.color = Color.white;
    }

    public void OnGetButton()
    {
        // The StoreBuyController must sit on the same GameObject. The purchase goes ahead without
        // a confirmation step and reports back to OnPurchaseComplete or OnInsufficientFunds.
        StoreBuyController sbc = GetComponent<StoreBuyController>();
        sbc.SetStoreItem(bundle, OnPurchaseComplete);
        sbc.OnInsufficientFunds = OnInsufficientFunds;
        sbc.OnBuyWithoutConfirmation();
    }

    private void OnInsufficientFunds(StoreBuyController sbc, string currencyName, int balance, int cost)
    {
        // The confirmation popup is built from the currency name, balance and cost, with the buy
        // controller's AddASC passed as one of its actions.
        ConfirmationPopupDataModel dataModel = new ConfirmationPopupDataModel(currencyName, 0, balance, cost, null, sbc.AddASC, null);
        PopupManager.Show(dataModel);
    }

    private void OnPurchaseComplete(bool success)
    {
        // A failed purchase leaves the popup open and shows no further message.
        if (success)
        {
            Close();
            ShowSuccessPopup();
        }
    }

    private void ShowSuccessPopup()
    {
        StandardPopupDataModel dataModel = StandardPopupDataModel.One("UNLOCKED!", bundle.Name, "CONTINUE", null, StandardPopupDataModel.StandarPopupType.Normal);
        PopupManager.Show(dataModel);
    }

    public void OnBackgroundButton()
    {
        Debug.Log("clicked background -- go to store");
        Close();
        // The popup closes first, then the store scene is pushed with a fresh model.
        StoreSceneModel scene = new StoreSceneModel();
        SceneTransitionManagerHelper.PushToScene(SceneRegistry.Scene.Store, scene, true);
    }

    public void OnCloseButton()
    {
        Close();
    }

    private void OnUserProfileUpdated(ThriftProtocol.UserProfile newUserProfile)
    {
        // A profile change can alter the time left, so the countdown is rebuilt from the current
        // value.
        RestartCountdownTimer();
    }

    // trigger a countdown label to track timeLeft in seconds
    private void RestartCountdownTimer()
    {
        // Don't attempt to start the coroutine if this script
        // is no longer visible (because the scene was changed)
        if (this == null || !gameObject.activeInHierarchy)
        {
            return;
        }

        // The time left is read fresh on every restart.
        System.TimeSpan timeLeft = StoreHelper.GetStoreItemTimeLeft(bundle.Id);

        // Any running countdown is stopped first so that only one countdown writes to the label.
        if (countdown != null)
        {
            countdown.Stop();
            countdown = null;
        }

        // Runs on this component; each tick writes the formatted time followed by " left!" to the
        // label, and reaching zero closes the popup.
        countdown = new Countdown(timeLeft,
                                  Countdown.Format.UseTimeUtility,
                                  this,
                                  (string time) =>
                                  {
                                      countdownLabel.text = time + " left!";
                                  },
                                  () =>
                                  {
                                      OnCountdownTimerComplete();
                                  }).Start();

    }

    private void OnCountdownTimerComplete()
    {
        Debug.Log("bundle popup countdown complete, closing popup");
        // The daily rotated bundle timer reached the end, which means the daily rotation happened,
        // so our current bundle is out of date, so close the popup.
        Close();
    }
}
