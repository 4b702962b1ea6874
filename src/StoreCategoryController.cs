/*
 * Builds one store category: a label, an icon, and a hidden container of item widgets placed under
 * a shared scroll view. CreateCategory must run first, because it stores the category, scroll view
 * and scene controller that OnButtonClick and Start use later. OnButtonClick tells the scene
 * controller which category is current, then shows the container and slides it in. Start loads the
 * category icon once a data model exists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ThriftProtocol;
using ThriftDataModel;
using ThriftDataModel.Extensions;

public class StoreCategoryController : MonoBehaviour
{
	public UILabel CategoryName;
	public GameObject ItemParentPrefab;
	public GameObject StoreItemPrefab;
	public GameObject StoreBundleItemPrefab;
	
	public ItemIcon Icon;

	private GameObject itemParent = null;
	private GameObject itemScrollView;
	private StoreSceneController sceneController;
	private DataModel dataModel;
	private StoreCategory category;
	
	public GameObject ItemParent
	{
		get
		{
			return itemParent;
		}
	}

	/// <summary>
	/// Sorts itemList in place, so the caller's list is reordered too. Every widget goes under one
	/// new container that stays hidden until this category's button is clicked.
	/// </summary>
	public void CreateCategory(StoreCategory category, List<StoreItem> itemList, Dictionary<string, StoreItemTagText> tagText, GameObject itemScrollView, StoreSceneController sceneController)
	{
		this.category = category;
		CategoryName.text = category.Name;

		// sort items by priority
		itemList.Sort((x, y) => x.Priority.CompareTo(y.Priority));

		this.itemScrollView = itemScrollView;
		this.sceneController = sceneController;

		// Create container for items
		itemParent = (GameObject)Instantiate(ItemParentPrefab);
		// Parenting under the scroll view, then resetting scale and position, keeps the container
		// aligned with the view's origin instead of keeping its prefab transform.
		itemParent.transform.parent = itemScrollView.transform;
		itemParent.transform.localScale = Vector3.one;
		itemParent.transform.localPosition = Vector3.zero;

		// Create all items that this category has
		for (int i = 0; i < itemList.Count; i++)
		{
			StoreItem item = itemList[i];

			GameObject storeItem = StoreItemPrefab;
			if (item.IsStoreBundleItem)
			{
				StoreBundleItems bundleItems = item.GetStoreBundleItems();
				// A bundle the player already owns gets no widget at all.
				if(StoreHelper.CheckItemOwn(item.Id)) continue;

				storeItem = StoreBundleItemPrefab;
			}
			GameObject obj = (GameObject)Instantiate(storeItem);
			
			//setup tags
			string sku = item.SKU;
			StoreItemTagText itemTag = null;
			// Tags are matched by SKU, and a missing entry or a null dictionary leaves itemTag
			// null, so the widget shows no bonus tag.
			if (tagText != null && tagText.ContainsKey(sku))
			{
				itemTag = tagText[sku];
				
				int boostCatId = Singleton<DataModelManager>.Instance.DataModel.Config.BoostStoreId;
				// In the boost category, an owned item gets its tag forced visible. The flag is
				// set on the object held in tagText, so the change stays on that entry.
				if (category.Id == boostCatId)
					if (StoreHelper.CheckItemOwn(item.Id))
						itemTag.DisplayFlg = 1;
			}
			
			if(item.IsStoreBundleItem)
			{
				obj.GetComponent<StoreBundleItemController>().Initialize(item, itemTag);
			}
			else
			{
				obj.GetComponent<StoreItemController>().Initialize(item, itemTag);
			}
			obj.transform.parent = itemParent.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
		}
		// The container is shown again only by OnButtonClick.
		itemParent.SetActive(false);
	}
	
	public void OnButtonClick()
	{
		// Spring is disabled before the reset, so the newly shown items start at the top of the
		// scroll view.
		itemScrollView.GetComponent<UIScrollView>().DisableSpring();
		itemScrollView.GetComponent<UIScrollView>().ResetPosition();

		sceneController.SetCurrentButton(gameObject);
		sceneController.SetCurrentItems(itemParent);

		itemParent.SetActive(true);
		itemParent.GetComponent<TweenPosition>().PlayForward();
	}
	
	void Start()
	{
		dataModel = Singleton<DataModelManager>.Instance.DataModel;
		if (dataModel != null)
		{
			LoadImage(category, Icon);
		}
	}
	
	private void LoadImage(StoreCategory cat, ItemIcon obj)
	{
		dataModel = Singleton<DataModelManager>.Instance.DataModel;
		Icon.setIcon(cat.AssetName, dataModel.GetStoreCategoryBundleId(cat));
	}
	
	public StoreCategory GetCategory()
	{
		return category;
	}
}
