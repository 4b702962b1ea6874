/*
 * Store screen that lists gachas as panels spaced left to right across a scroll view. After
 * startup it needs the Gachas table, otherwise a timeout popup is shown. Gachas are sorted by
 * DisplayOrder, and a gacha is skipped when GachaHelper marks it unavailable or it has no offers.
 * Each remaining panel gets its name, a description with its font size scaled to the panel width,
 * and a countdown. Its GachaTypeButtonController receives the gacha, its available offers and the
 * prefab proxy.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using ThriftDataModel;
using ThriftProtocol;

public class StoreGachaSceneController : GameSceneController<StoreGachaSceneModel> {
    public GameObject gachaTypePanelPrefab;

    public UIWidget scrollViewParent;
    public GameObject scrollerItemParent;
    public PrefabProxy masterProxy;

    /// <summary>
    /// Step between panels as a multiple of a panel's width: a 300-wide panel moves the next one
    /// 300 * 1.3 = 390 to the right.
    /// </summary>
    public float scrollItemOffsetScale = 1.3f;
    Vector2 buttonOffset;
    /// <summary>
    /// The description font size is the panel width divided by this value: a 300-wide panel gives
    /// (int)(300 / 21.33) = 14.
    /// </summary>
    private float fontSizeDividend = 21.33f;

    private Dictionary<int, Gacha> gachas;
    private List<GachaOffer> offers;

    public override void Awake() {
        base.Awake();
        Singleton<StartupManager>.Instance.Callback(()=>SessionReadyCallback());
    }

    protected void SessionReadyCallback() {
        if(Singleton<DataModelManager>.Instance.DataModel.Gachas == null) {

            // time out 
            var popupDataModel = StandardPopupDataModel.Ok("Gachas load timeout", "Please retry", StandardPopupDataModel.StandarPopupType.Normal);
            PopupManager.Show(popupDataModel);
        }
        else {
            UpdateUI();
        }
    }

    void UpdateUI() {
        SyncData();
        PopulateStoreList();
    }

    /// <summary>
    /// buttonPos holds the position of the next panel. Each panel is created there, and the step is
    /// then added using that panel's own width.
    /// </summary>
    void PopulateStoreList() {

        GameObject firstButton = null;
        GameObject button = null;

        // Ensure a margin of space between the gameobject and the center
        Vector3 buttonPos = Vector3.zero;

        // The sort happens before the availability checks, so skipped gachas leave no gap in the
        // row.
        var sortedGachaList = SortGachasByDisplayOrder();

        for(int i = 0 ; i < sortedGachaList.Count; i++) {

            if(!GachaHelper.CheckGachaAvailable(sortedGachaList[i])) {
                Debug.Log("gacha id " + sortedGachaList[i].GachaId + " is not available "); 
                continue;
            }

            // The offers fetched here are reused for the countdown and passed to the panel's
            // button controller.
            List<GachaOffer> availableOffers = GachaHelper.GetOffers(sortedGachaList[i].GachaId);

            // If there is not selectable gacha offer, the gacha wont be shown.
            if(availableOffers.Count <= 0) {
                Debug.Log("gacha id " + sortedGachaList[i].GachaId + " is not displaying since there is no offer to show "); 
                continue;
            }

            // The first panel is created at zero and moved right away; later panels are created
            // directly at buttonPos.
            button = CreateScrollButtonWithDefaultsAtPosition(gachaTypePanelPrefab, buttonPos);

            // Always adjust the position when the first element is available.
            if(firstButton == null) {
                // The first panel is shifted by half its size so its corner sits at the origin: a
                // 300 by 400 panel moves to (150, -200), and the next panel goes to 540.
                firstButton = button;
                // Valid for any element with a width and a height.
                buttonPos.x = button.GetComponentInChildren<UIWidget>().width/2f;
                buttonPos.y = -(button.GetComponentInChildren<UIWidget>().height/2f);

                button.transform.localPosition = buttonPos;

            }

            // Each panel's own width drives the step that follows it, so panels of different
            // widths still get proportional spacing.
            int offsetUnit = button.GetComponentInChildren<UIWidget>().width;

            buttonOffset.x = offsetUnit * scrollItemOffsetScale;
            buttonPos.x += buttonOffset.x;

            // Display all customizable items
            var labels = button.GetComponentsInChildren<UILabel>();
            for (int j = 0; j < labels.Length; j++) { 
                if(labels[j].name == "NameLabel") {
                    labels[j].text = sortedGachaList[i].Name;
                }
                else if (labels[j].name == "InfoLabel") {
                    // Only the description label is resized; the name label keeps its prefab font
                    // size.
                    labels[j].text = sortedGachaList[i].Description;

                    // The UITexture doesnt need to handled separately, which 
                    // will scale automatically when the prefab is instantiated and doesnt need the special case.
                    // (See prefab UI -> children UI layout)
                    labels[j].fontSize = (int) (button.GetComponentInChildren<UIWidget>().width/fontSizeDividend);

                }
            }

            // The time-left object is found by path inside the panel prefab.
            DisplayCountDown(sortedGachaList[i], availableOffers, button.transform.Find("GachaTypePanel01/TimeLeft").gameObject);

            var gachaTypeButtonController = button.GetComponentInChildren<GachaTypeButtonController>();
            gachaTypeButtonController.Init(sortedGachaList[i], availableOffers, masterProxy);

        }
    }

    /// <summary>
    /// Copies the gachas into a list sorted by ascending DisplayOrder. List.Sort is unstable, so
    /// equal DisplayOrder values have no fixed order.
    /// </summary>
    private List<Gacha> SortGachasByDisplayOrder() {
        List<Gacha> gachaList = new List<Gacha>(gachas.Values);
        
        // Sort it by DisplayOrder
        gachaList.Sort(delegate(Gacha currentValue, Gacha nextValue) {
            return currentValue.DisplayOrder.CompareTo(nextValue.DisplayOrder);
        });

        return gachaList;
    }

    /// <summary>
    /// A CountDown of 0 hides the label. Otherwise the gacha's end time is shown first and then
    /// replaced by the remaining time of the first offer with a positive TimeLimit, if any.
    /// </summary>
    private void DisplayCountDown(Gacha gacha, List<GachaOffer> availableOffers, GameObject timeLeftObj) {

        if(timeLeftObj == null) {
            return;
        }

        if(gacha.CountDown == 0) {
            timeLeftObj.SetActive(false);
        }
        else {
            timeLeftObj.SetActive(true);
            timeLeftObj.GetComponentInChildren<UILabel>().text = GetTimeLeft(gacha.EndAt);

            // Only the first time-limited offer in list order is shown; the break stops the search
            // there.
            foreach(GachaOffer offer in availableOffers) {
                if(offer.TimeLimit > 0) {
                    timeLeftObj.GetComponentInChildren<UILabel>().text = GachaHelper.GetLimitedOfferTimeLeftSting(offer.GachaOfferId) + " left!";
                    break;
                }
            }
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
    /// Parents the new panel under the scroll item parent at unit scale and the given position.
    /// </summary>
    private GameObject CreateScrollButtonWithDefaultsAtPosition(GameObject prefab, Vector3 localPos) {
        GameObject scrollerButton = (GameObject)Instantiate(prefab);
        scrollerButton.transform.parent = scrollerItemParent.transform;
        scrollerButton.transform.localScale = new Vector3(1,1,1);
        scrollerButton.transform.localPosition = localPos;

        // Every panel takes the scroll view's height, so the width read afterwards for spacing and
        // font size is the prefab's own width.
        scrollerButton.GetComponentInChildren<UIWidget>().height = scrollViewParent.GetComponent<UIWidget>().height;

        return scrollerButton;
    }

    /// <summary>
    /// Caches the data model's gacha table and a list copy of all gacha offers.
    /// </summary>
    private void SyncData() {

        gachas = Singleton<DataModelManager>.Instance.DataModel.Gachas;
        offers = Singleton<DataModelManager>.Instance.DataModel.GachaOffers.Values.ToList<GachaOffer>();
    }
}
