/*
 * Main store screen that groups store items into category tabs. After startup it needs the Store,
 * StoreBundles and StoreCategories tables, otherwise it shows a failure popup. InitUI shows a
 * cross-promotion interstitial, builds the tabs, and selects the first tab created. Available
 * items are grouped by SetId. Enabled categories that have items each get a tab in ascending
 * Priority order, and each tab's StoreCategoryController is handed its item list, the tag table,
 * the item scroll view and this controller. SetCurrentButton and SetCurrentItems track the
 * selected tab and the item panel on display.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

using ThriftDataModel;
using ThriftProtocol;

public class StoreSceneController : GameSceneController<StoreSceneModel> {

    public GameObject CategoryPrefab;
    public GameObject CategoryParent;

    public GameObject ItemScrollView;
    public UIScrollView CategoryScrollView;

    public Color ButtonPressedColor;
    public Color ButtonOnColor;

    private Dictionary<int, StoreItem> store;
    private Dictionary<int, List<StoreBundleItem>> storeBundles;
    /// <summary>
    /// Available items grouped by SetId; a category gets a tab only when its Id is a key here.
    /// </summary>
    private Dictionary<int, List<StoreItem>> categories;
    private Dictionary<string, StoreItemTagText> itemTags;

    private GameObject currentCategoryButton;  // the current category button being displayed scene
    private GameObject currentCategoryItems;   // the current store items being displayed in the scene
    private GameObject defaultCategory;        // default category when diplaying the scene

    public override void Awake() { 

        base.Awake();

        // Once startup has finished loading, SessionReadyCallback() will be called.
        Singleton<StartupManager>.Instance.Callback(()=>SessionReadyCallback());
    }

    protected void SessionReadyCallback() {
        // If any one of the three tables is null, no UI is built.
        if( Singleton<DataModelManager>.Instance.DataModel.Store == null ||
            Singleton<DataModelManager>.Instance.DataModel.StoreBundles == null ||
            Singleton<DataModelManager>.Instance.DataModel.StoreCategories == null ) {

            // time out 
            var popupDataModel = StandardPopupDataModel.Ok("Store loading failed", "Please retry", StandardPopupDataModel.StandarPopupType.Normal);
            PopupManager.Show(popupDataModel);
        }
        else {
            store = Singleton<DataModelManager>.Instance.DataModel.Store;
            storeBundles = Singleton<DataModelManager>.Instance.DataModel.StoreBundles;
            itemTags = Singleton<DataModelManager>.Instance.DataModel.AscBonus;

            InitUI();
        }
    }



	private void InitUI() {
        // The interstitial is requested before any tab is built.
        CrossPromotionHelper.ShowStoreLaunchInterstitial();
        CreateCategories();
        DisplayDefaultCategory();	
	}

    /// <summary>
    /// Groups the available items, then creates one tab per enabled category that has items, and
    /// records the first tab created as the default.
    /// </summary>
    private void CreateCategories() {

        // List all store items
        StoreItem[] items = store.Values.ToArray<StoreItem>();

        // List all categories
        StoreCategory[] allCategories = Singleton<DataModelManager>.Instance.DataModel.StoreCategories.Values.ToArray<StoreCategory>();

        // Sort categories by priority
        Array.Sort(allCategories, delegate(StoreCategory currentValue, StoreCategory nextValue) {
            // Ascending Priority, so the lowest value comes first and becomes the default tab if
            // it qualifies; Array.Sort is unstable for equal priorities.
            return currentValue.Priority.CompareTo(nextValue.Priority);
        });

        // Separate all store items into correspondent categories
        categories = new Dictionary<int, List<StoreItem>>();

        // Grouping example: available items with SetId 3, 3 and 5 give {3: [first, second], 5:
        // [third]}. Items whose SetId matches no category are grouped but never shown.
        for(int i = 0; i < items.Length; i++) {

            // do not display any items that are not available by time settings
            if(!StoreHelper.CheckItemAvailable(items[i].Id)) {
                continue;                
            }

            if(categories.ContainsKey(items[i].SetId)) {
                categories[items[i].SetId].Add(items[i]);
            }
            else {
                List<StoreItem> newStoreItemList = new List<StoreItem>();
                newStoreItemList.Add(items[i]);
                categories.Add(items[i].SetId, newStoreItemList);
            }
        }

        // Create each category
        for(int i = 0; i < allCategories.Length; i++) {

            // Do not show if category is disabled or if there is no items
            if(!allCategories[i].IsEnabled || !categories.ContainsKey(allCategories[i].Id)) {
                // A category that is disabled, or that has no available items, gets no tab.
                continue;
            }

            // New tabs go under CategoryParent, and the UITable repositions them once the loop
            // ends.
            GameObject categoryObj = (GameObject)Instantiate(CategoryPrefab);
            categoryObj.transform.parent = CategoryParent.transform;

            categoryObj.transform.localPosition = Vector3.zero;
            categoryObj.transform.localScale = Vector3.one;
            List<StoreItem> storeList = categories[allCategories[i].Id];

            categoryObj.GetComponent<StoreCategoryController>().CreateCategory(
                allCategories[i],
                storeList,
                itemTags,
                ItemScrollView,
                GetComponent<StoreSceneController>()
            );

            // The tab's width is anchored to the transform two levels above CategoryParent.
            ListUtil.AnchorWidth(CategoryParent.transform.parent.transform.parent, categoryObj.GetComponent<UIWidget>());

            // Dragging a tab scrolls the category list.
            categoryObj.GetComponent<UIDragScrollView>().scrollView = CategoryScrollView;
            categoryObj.GetComponent<ButtonController>().SetDisabledColor(Color.white);

            // Keeps the first tab created, which is the lowest-priority enabled category with
            // items.
            if(defaultCategory == null) {
                defaultCategory = categoryObj;
            }
        }

        // Asks the UITable to lay out all the new tabs together after the loop.
        CategoryParent.GetComponent<UITable>().repositionNow = true;
    }

    /// <summary>
    /// Selects the default tab and shows the item panel held by its category controller.
    /// </summary>
    private void DisplayDefaultCategory() {
        // Display the first created category as default
        SetCurrentButton(defaultCategory);
        SetCurrentItems(defaultCategory.GetComponent<StoreCategoryController>().ItemParent);

    }

    /** Set the current StoreCatgory button being displayed for enable/disable logic 
      * @param curButton set to current category's button */
    public void SetCurrentButton(GameObject curButton) {

        // Selecting the tab that is already current does nothing.
        if(currentCategoryButton != curButton)
        {
            if(currentCategoryButton != null)
            {
                // The previous tab is made clickable again and given the normal color.
                currentCategoryButton.GetComponentInChildren<ButtonController>().Enable(true);
                currentCategoryButton.GetComponentInChildren<UISprite>().color = ButtonOnColor;

                //analytics
                StoreCategoryController before = currentCategoryButton.GetComponent<StoreCategoryController>();
                StoreCategoryController after = curButton.GetComponent<StoreCategoryController>();
                // The tab change is reported only when a previous tab exists, so the first default
                // selection is not sent to analytics.
                Singleton<TF2Analytics>.Instance.StoreTab(before.GetCategory().Name, after.GetCategory().Name);
            }

            // The new tab is disabled and tinted as pressed so it cannot be selected again while
            // current.
            currentCategoryButton = curButton;
            currentCategoryButton.GetComponentInChildren<ButtonController>().Enable(false);
            currentCategoryButton.GetComponentInChildren<UISprite>().color = ButtonPressedColor;
        }
    }

    /** Reset the current scrollview being displayed 
      * @param curItems set to current category's items */
    public void SetCurrentItems(GameObject curItems) {

        // Switching panels resets the old panel's TweenPosition to its start and hides it before
        // showing the new one. Selecting the same panel again does nothing.
        if(currentCategoryItems != curItems)
        {
            if(currentCategoryItems != null)
            {
                currentCategoryItems.GetComponent<TweenPosition>().ResetToBeginning();
                currentCategoryItems.SetActive(false);
            }

            currentCategoryItems = curItems;
            currentCategoryItems.SetActive(true);

            // restart the timer for this item scrollview
            StoreItemController[] itemList = curItems.GetComponentsInChildren<StoreItemController>();

            // Each item's countdown timer is restarted whenever its panel becomes visible.
            foreach(StoreItemController item in itemList) { 
                item.RestartCountdownTimer();
            }
        }
    }
}
