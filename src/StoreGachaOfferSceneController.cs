/*
 * Screen for a single gacha taken from the scene model. It builds a detail panel for the gacha and
 * a scroll list of that gacha's offers. Startup must finish and the GachaExtra table must be
 * loaded first, otherwise a timeout popup is shown. UpdateUI runs SyncData before anything else,
 * because the list reads offerList and gachaExtras. Offers are sorted by DisplayOrder, and each
 * button gets a capitalized name, the description, the price, a currency icon, up to three
 * extra-item slots with a BONUS or CHANCE title, and a buy controller initialized with the offer.
 */
using System;
using System.Collections.Generic;
using ThriftDataModel;
using ThriftProtocol;
using UnityEngine;

public class StoreGachaOfferSceneController : GameSceneController<StoreGachaOfferSceneModel> {
    public GameObject gachaDetailPrefab;
    public GameObject gachaOfferPrefab;

    public UIWidget scrollViewParent;
    public GameObject scrollerItemParent;

    public GameObject detailPanelParent;

    public PrefabProxy masterProxy;

    private List<GachaOffer> offerList;
    private Dictionary<int, Item> items;
    /// <summary>
    /// Extra items keyed by gacha offer id, as looked up in DisplayGachaExtra.
    /// </summary>
    private Dictionary<int, List<GachaExtra>> gachaExtras;

    private PersistentSceneObjects persistantObjs;

    public override void Awake() {
        base.Awake();
        persistantObjs = GetComponent<PersistentSceneObjects>();
        Singleton<StartupManager>.Instance.Callback(()=>SessionReadyCallback());
    }

    protected void SessionReadyCallback() {
            // Only the GachaExtra table is checked here; a null table is reported as a loading
            // timeout.
            if(Singleton<DataModelManager>.Instance.DataModel.GachaExtra == null) {

                // time out 
                var popupDataModel = StandardPopupDataModel.Ok("Scene loading timeout", "Please retry", StandardPopupDataModel.StandarPopupType.Normal);
                PopupManager.Show(popupDataModel);
            }
            else {
                UpdateUI();
            }
        }


	// Use this for initialization
	void Start () {
        // Diagnostic logging only: the gacha id and each wallet entry are written to the log.
        Debug.Log (" gachaId  " + model.gacha.GachaId);
        List<CurrencyBalance> wallet = Singleton<UserProfileManager>.Instance.UserProfile.Wallet;
        foreach (var iter in wallet) {
            Debug.Log("user wallet " + iter);
        }
	}

    void UpdateUI() {
        // SyncData must come first: PopulateStoreList reads offerList, and DisplayGachaExtra reads
        // gachaExtras.
        SyncData();
        CreateGachaDetail(model.gacha);
        PopulateStoreList(model.gacha.GachaId);
    }

    /// <summary>
    /// Sorts offerList in place by ascending DisplayOrder, then appends one button per offer.
    /// List.Sort is unstable, so offers with equal DisplayOrder have no fixed order.
    /// </summary>
    void PopulateStoreList(int gachaId) { 

        GachaOffer offer;
        GameObject offerButton = null;

        // Sort offers by DisplayOrder
        offerList.Sort(delegate(GachaOffer currentValue, GachaOffer nextValue) {
            return currentValue.DisplayOrder.CompareTo(nextValue.DisplayOrder);
        });

        // Create buttons for all offers in offerList 
        for(int iter = 0; iter < offerList.Count; iter++)
        {
            offer = offerList[iter];
            offerButton = CreateScrollButtonWithDefaults(gachaOfferPrefab);

            UILabel[] labels = offerButton.GetComponentsInChildren<UILabel>();

            // Labels are matched by object name; labels with any other name keep their prefab
            // text.
            for (int i = 0; i < labels.Length; i++) { 
                if(labels[i].name == "NameLabel") { 
                    labels[i].text = UpperCaseEveryFirstLetter(offer.Name); 
                }
                else if (labels[i].name == "DetailLabel") {
                    labels[i].text = offer.Description;

                }
                else if (labels[i].name == "PriceLabel") {
                    labels[i].text = offer.Price.ToString();
                }
            }

            // Fills the extra-item slots, or hides the extras box when this offer has none.
            DisplayGachaExtra(offer.GachaOfferId, offerButton);

            var offerBuyControllerController = offerButton.GetComponentInChildren<GachaOfferBuyController>();
            offerBuyControllerController.Initialize(offer);

            // The currency id is looked up in the Items table by SetItemIcon, so it must also be
            // an item id there.
            SetItemIcon(offer.CurrencyId, offerButton, "CurrencyIcon");

        }
           
    }

    /* Capitalizes the first letter of each space-separated word,
     * i.e Holy Quake Gacha, Mega Holy Quake Gacha
     */
    private string UpperCaseEveryFirstLetter(string str) { 
        // Trace for "holy quake": index 0 becomes 'H', and the next space is found at 4. Index
        // moves to 5, 'q' becomes 'Q', the next search finds no space, and the loop stops. Other
        // letters keep their case, so "mega hOLY" becomes "Mega HOLY".
        var index = 0; 
        var beginIndex = 0; // begin of the index of each words 
        char[] letterList = new char[0]; 
        letterList = str.ToCharArray(); 
        char letter = ' '; 

        do
        { 
            if (letterList[index] != ' ') { 
                letter = char.ToUpper(str[index]); 
                letterList[index] = letter; 
            } 

            // Finds the next space at or after beginIndex; -1 means the last word has been
            // handled.
            beginIndex = str.IndexOf(' ', beginIndex); 

            if (beginIndex == -1) { 
                break; 
            }


            // Consecutive spaces are harmless: a space at index is skipped by the check above, and
            // the next search starts one past it. A space as the last character ends the loop
            // through the length test.
            index = beginIndex + 1; // ignore the space letter
            beginIndex++;
            // check overflow
        } while ((beginIndex < str.Length) && (beginIndex > -1)); 


        return new String(letterList); 
    }
    

    private void CreateGachaDetail(Gacha gacha) {
        // With no detail prefab assigned, nothing is built and the countdown is not shown.
        if(gachaDetailPrefab != null) {
            GameObject gachaDetailObj = (GameObject)Instantiate(gachaDetailPrefab);
            gachaDetailObj.transform.parent = detailPanelParent.transform;
            gachaDetailObj.transform.localScale = new Vector3(1, 1, 1);
            gachaDetailObj.transform.localPosition = new Vector3(0, 0, 0);

            // Display all customizable items

            var gachaLabels = gachaDetailObj.GetComponentsInChildren<UILabel>();
            var nameLabel = Array.Find(gachaLabels, x => x.name == "NameLabel");

            nameLabel.text = gacha.Name;

            var detailController = gachaDetailObj.GetComponentInChildren<GachaDetailButtonController>();

            detailController.Url = gacha.DetailsURL;

            // The countdown label is found by path under the instantiated detail object.
            DisplayCountDown(gacha, gachaDetailObj.transform.Find("GachaDetailPanel/TimeLeft").gameObject);
            detailController.masterProxy = masterProxy;
            detailController.ShowImage(model.gachaTypeImage, gacha);

        }
    }

    /// <summary>
    /// A CountDown of 0 hides the time-left object; any other value shows the remaining time
    /// computed from EndAt.
    /// </summary>
    private void DisplayCountDown(Gacha gacha, GameObject timeLeftObj) {

        if(timeLeftObj == null) {
            return;
        }

        if(gacha.CountDown == 0) {
            timeLeftObj.SetActive(false);
        }
        else {
            timeLeftObj.SetActive(true);
            timeLeftObj.GetComponentInChildren<UILabel>().text = GetTimeLeft(gacha.EndAt);
        }
    }

    /// <summary>
    /// Returns "&lt;remaining&gt; left!", or an empty string plus a warning when EndAt cannot be
    /// formatted.
    /// </summary>
    private string GetTimeLeft(string endAt) {
        var time = TimeUtility.SmartFormattedTimeRemaining(endAt);
        if (time != null) {
            return time + " left!";
        }
        else {
            Log.Warning("Gacha dates are not in right formats");
            return string.Empty;
        }
    }



    /// <summary>
    /// Fills the slots named GiftIcon1 to GiftIcon3 and GiftQuantity1 to GiftQuantity3 from the
    /// first three extras. The title reads BONUS when every extra shown has Probability of 100 or
    /// more, otherwise CHANCE. For example, probabilities 100 and 50 give CHANCE. Extras past the
    /// third do not affect the title, and an empty list gives BONUS.
    /// </summary>
    private void DisplayGachaExtra(int offerId, GameObject offerObj) {

        if (gachaExtras.ContainsKey(offerId))
        {
            List<GachaExtra> extras = gachaExtras[offerId];
			GachaExtra gachaExtra = null;
			bool allGrandPrize = true;
			var offerLabels = offerObj.GetComponentsInChildren<UILabel>();
			string giftIconName = "GiftIcon";
			string giftQuantityName = "GiftQuantity";
            for ( int index = 0; index < extras.Count; index++) {
                // only 3 Extra item is displayed
                if(index >= 3) {
                    break;
                }
                gachaExtra = extras[index];

                //set icon
                var gachaExtraIconName = giftIconName + (index+1).ToString();
                SetItemIcon(gachaExtra.ProductId, offerObj, gachaExtraIconName);

                //set quantity
                var quantity = gachaExtra.Quantity;

				var quantityObj = Array.Find(offerLabels, x => x.name == giftQuantityName + (index+1).ToString());
                if(quantityObj != null) {
                    quantityObj.text = "x" + quantity.ToString();
                }
				// Checked after the slot is filled and before the next index, so only the three
				// shown extras can clear the flag.
				if(extras[index].Probability < 100) {
					allGrandPrize = false;
				}
            }

            var giftTitleUI = Array.Find(offerLabels, x => x.name == "GiftTitle");
            if(giftTitleUI != null) {
                if(allGrandPrize) {
                    giftTitleUI.text = "BONUS";
                }
                else {
                    giftTitleUI.text = "CHANCE";
                }
            }
        }
        else {
            // The extras box is found by name under the offer button and hidden.
            var  bonusBox = offerObj.transform.Find("GachaExtraBox").gameObject;
            bonusBox.SetActive(false);
        }
    }

    /// <summary>
    /// Finds the UITexture whose object name matches iconObjName and gives its ItemIcon the item's
    /// asset name and bundle id. It only logs a warning when no such texture exists.
    /// </summary>
    private void SetItemIcon(int itemId, GameObject obj, string iconObjName) {

        var textureList = obj.GetComponentsInChildren<UITexture>();
        UITexture ico = null;
        ico = Array.Find(textureList, x => x.name == iconObjName);

        if(ico == null) {
            Debug.LogWarning("Can not find object " + iconObjName);
            return;
        }

        // load icon
        var iconTexture = ico.GetComponent<ItemIcon>();
        DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
        // The item is read with the Items table's indexer, so the id has to be present in that
        // table.
        Item thisItem = dataModel.Items[itemId];
        iconTexture.setIcon(thisItem.AssetName, dataModel.GetItemBundleId(thisItem));
    }

    /// <summary>
    /// Instantiates the prefab under the scroll item parent at unit scale and zero position, then
    /// anchors its width to the scroll view's width.
    /// </summary>
    private GameObject CreateScrollButtonWithDefaults(GameObject prefab) {
        GameObject scrollerButton = (GameObject)Instantiate(prefab);
        scrollerButton.transform.parent = scrollerItemParent.transform;
        scrollerButton.transform.localScale = Vector3.one;

        scrollerButton.transform.localPosition = Vector3.zero;

        int width = scrollViewParent.width;

        //parent (scroll view) and child (scroller item) will have same width
        ListUtil.AnchorWidth(scrollViewParent.transform, scrollerButton.GetComponent<UIWidget>());

        return scrollerButton;
    }

    /// <summary>
    /// Refreshes the cached tables and the offer list for the model's gacha; the list is sorted
    /// later by PopulateStoreList.
    /// </summary>
    private void SyncData() {

        gachaExtras = Singleton<DataModelManager>.Instance.DataModel.GachaExtra;
        items = Singleton<DataModelManager>.Instance.DataModel.Items;
        offerList = GachaHelper.GetOffers(model.gacha.GachaId);
    }
}
