/*
 * Popup that lists the currency store items once startup has loaded, lays them out left to right
 * in a scroll view, and keeps a balance label current. Awake registers SessionReadyCallback. That
 * callback reads the store and tag tables, then UpdateUI builds the item buttons and writes the
 * starting balance. While the popup is enabled, balance events from the purchase manager rewrite
 * the label. Each item button reports its purchase outcome through PurchaseItemCallback, which
 * swaps the front ground for a success or fail panel until the OK button swaps them back.
 */
using UnityEngine;
using System.Collections.Generic;

using ThriftDataModel;
using ThriftProtocol;

public class StoreCurrencySceneController : PopupController {
    //PREFAB
    public GameObject ItemPrefab;

    //Transform Ground
    public GameObject ScrollView;  
    public GameObject FrontGround;

    //Global Label
    public UILabel CurrentBalanceLabel;

    //Result Popup
    public GameObject ResultPopup;
    public GameObject SuccessResult;
    public GameObject FailResult;

    protected StoreCurrencySceneModel             model;
    /// <summary>
    /// Filled in SessionReadyCallback from the data model's Store table; DisplayItems enumerates
    /// its values.
    /// </summary>
    private   Dictionary<int,StoreItem>           store = null;
    /// <summary>
    /// Tag texts keyed by SKU, taken from the AscBonus table; when this is null every item is built
    /// with a null tag.
    /// </summary>
    private   Dictionary<string,StoreItemTagText> storeTags = null;

    //audios
    public GameObject ScrollViewContainer;
    public UISceneAudioController AudioController;
    
    public GameObject MasterProxy;

    //init offset from center
    public float OffsetScale = 1f;
    /// <summary>
    /// Only y is read, as a divisor of the panel height: a 1000-high panel gives (int)(1000 / 2.3)
    /// = 434 for the container and every item.
    /// </summary>
    public Vector2 ContainerScale = new Vector2( 1.67f, 2.3f);


    public override void Awake() {
        base.Awake();

        // Once startup has finished loading, SessionReadyCallback() will be called.
        Singleton<StartupManager>.Instance.Callback(()=>SessionReadyCallback());
    }

    protected void SessionReadyCallback() {
        // A null Store after startup is treated as a load timeout: the popup is shown and no items
        // or balance are built.
        if(Singleton<DataModelManager>.Instance.DataModel.Store == null ) {
            // time out 
            var popupDataModel = StandardPopupDataModel.Ok("Loading timeout", "Please retry", StandardPopupDataModel.StandarPopupType.Normal);
            PopupManager.Show(popupDataModel);
        }
        else {
            storeTags = Singleton<DataModelManager>.Instance.DataModel.AscBonus;
            store = Singleton<DataModelManager>.Instance.DataModel.Store;

            UpdateUI();
        }
    }

    public void Start()
    {
        model = sceneModel as StoreCurrencySceneModel;

        // Assigning with = replaces any drag-finished handler already set on the scroll view.
        ScrollView.GetComponent<UIScrollView>().onDragFinished = delegate() {
            Singleton<TimeScaler>.Instance.ForceFixedUpdate();
        };
    }

    /** Subscribe to when balance is updated. */
    void OnEnable()
    {
        Singleton<MobagePurchaseManager>.Instance.MobageBalanceUpdated += MobageUpdateHandler;
    }

    /** Unsubscribe */
    void OnDisable()
    {
        Singleton<MobagePurchaseManager>.Instance.MobageBalanceUpdated -= MobageUpdateHandler;
    }

    /// <summary>
    /// Events carry the new balance, which is shown as given; only -1 makes UpdateBalance read the
    /// static balance instead.
    /// </summary>
    private void MobageUpdateHandler(int newBalance)
    {
        UpdateBalance(newBalance);
    }

    public void OnCloseButton()
    {
        Close();
    }

    private void UpdateUI()
    {      
        DisplayItems();

        UpdateBalance();
    }

    /// <summary>
    /// -1 is the sentinel for reading MobagePurchaseManager.Balance; any other value, including 0,
    /// is written straight to the label.
    /// </summary>
    private void UpdateBalance(int newBalance = -1)
    {
        if (newBalance == -1)
        {
            // for initialization. Balance might not have loaded yet.
            CurrentBalanceLabel.text = "Current Balance: " + MobagePurchaseManager.Balance;
        }
        else
        {
            CurrentBalanceLabel.text = "Current Balance: " + newBalance;
        }
    }

    private void DisplayItems()
    {
        List<StoreItem> itemList = new List<StoreItem>();  

        // Items are placed in the dictionary's enumeration order, because nothing here sorts them.
        foreach(StoreItem item in store.Values) { 
			//only appends item with setId 3
            if (item.SetId == 3 ) { 
                itemList.Add(item); 
            } 
        } 

        CreateItem(itemList); 
    }

    /** Creates currency item prefabs*/
    private void CreateItem(List<StoreItem> itemList)
    {
        // Unity's overloaded equality reports a destroyed component as null, so this check can be
        // true.
        if (this == null)
        {
            // deal with HOTween callbacks after the scene is destructed but callbacks are pending.
            return;
        }
        
        Vector3 currPos = new Vector3(0, 0, 0);

        float offset = 0.0f;
        bool firstPlaced = false;
		// The container and each item get the same height, so the items fill the scroll area
		// vertically.
		int containerHeight = (int)(this.GetComponent<UIPanel>().height/ContainerScale.y);
		ScrollViewContainer.GetComponent<UIWidget>().height = containerHeight;
        for (int iter = 0; iter < itemList.Count; ++iter)
        {

            // Unavailable items are skipped before any object is created and currPos does not
            // advance, so they leave no gap in the row.
            if(!StoreHelper.CheckItemAvailable(itemList[iter].Id)) {
                continue;
            }

            GameObject buttonObj = NGUITools.AddChild(ScrollView, ItemPrefab);
           

            string          sku = itemList[iter].SKU;
            StoreItemTagText tag = null;

            // The same warning is logged whether the table is null or only lacks this SKU; in both
            // cases the item gets a null tag.
            if(storeTags != null && storeTags.ContainsKey(sku)) {
                tag = storeTags[sku];
            } else {
				Debug.LogWarning(" DataModel: AscBonus is NULL! ");
            }

            // PurchaseItemCallback is handed to each item so a purchase result comes back to
            // DisplayResultPopup.
            buttonObj.GetComponent<CurrencyItemController>().Initialize(
                itemList[iter],
                tag,
                PurchaseItemCallback,
                this.GetComponent<StoreCurrencySceneController>()
            );
            
			buttonObj.GetComponent<UIWidget>().height = containerHeight;
            // The first item fixes the start x and the step: a 1000-wide container and a 300-wide
            // item give x = -350. With OffsetScale 1, items land at -350, -50, 250 and so on.
            if (!firstPlaced) {
                firstPlaced = true;
                currPos.x = -((ScrollViewContainer.GetComponent<UIWidget>().width - buttonObj.GetComponent<UIWidget>().width) / 2f);
                // The step is taken from the first item's width only, so later items are spaced as
                // if they all had that width.
                offset = buttonObj.GetComponent<UIWidget>().width * OffsetScale;
            }

            buttonObj.transform.localPosition = currPos;
            currPos.x += offset;
        }
    }

    /// <summary>
    /// The flag passed in is the purchase outcome; it goes straight to the result popup.
    /// </summary>
    private void PurchaseItemCallback(bool successed) {

        // display popup result
        DisplayResultPopup(successed);

    }

    private void DisplayResultPopup(bool isSuccessed) {

        // The front ground is hidden while the result panel shows; OnResultPopupOkButton restores
        // both.
        FrontGround.SetActive(false);
        ResultPopup.SetActive(true);

        // Exactly one of the two result panels is active, and it is paired with the Purchase or
        // the Error clip.
        SuccessResult.SetActive(isSuccessed);
        FailResult.SetActive(!isSuccessed);
        if(isSuccessed) {
            AudioController.PlayOneShot(AudioController.GetClip("Purchase"));
        } else {
            AudioController.PlayOneShot(AudioController.GetClip("Error"));
        }
    }

    public void OnResultPopupOkButton() {
        ResultPopup.SetActive(false);
        FrontGround.SetActive(true);
    }

}
