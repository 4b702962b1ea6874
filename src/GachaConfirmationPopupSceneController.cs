/*
 * Drives a gacha purchase confirmation popup that shows the balance and title, offers a top-up
 * when the balance is short, shows the offer's bonus extras and runs a looping carousel of the
 * offer's bucket gear. Start wires it up once; balance events from the purchase manager and the
 * user profile flow back through UpdateUI, and OnDestroy removes those handlers. Update drives the
 * carousel each frame through MoveItems, while coroutines keep it paused between slides and wait
 * for gear icons to finish loading before each move.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Mobage;
using ThriftDataModel;
using ThriftProtocol;

public class GachaConfirmationPopupSceneController : ConfirmationPopupSceneController
{
	public GameObject GearItemParent;
	public GameObject GearItemPrefab;
	public GameObject[] Points;
	public GameObject HelpButton;
	public GameObject HelpButtonIcon;
	public GameObject BankItem;
	public GameObject LimitedOffer;
	public GameObject TopLayer;
	public UILabel TimeLeftLabel;
	public GameObject Bonus;
	public UILabel BonusTitle;
	public GameObject[] BonusItems;
	public GameObject LoadingSpinner;
	
	public Color NormalOfferBgColor;
	public Color LimitedOfferBgColor;
	
	List<GameObject> items = new List<GameObject>();
	
	private GachaBucket[] bucketItems;
	/// <summary>
	/// Slide speed in local units per second; with journeyLength it sets how long one slide takes,
	/// e.g. a 400 unit gap takes 0.2 seconds.
	/// </summary>
	private float speed = 2000.0f;
	private float startTime;
	private float journeyLength;
	/// <summary>
	/// Index of the item that slides to Points[0]; starting at -1 leaves that slot empty on the
	/// first slide because negative indices are skipped, and once it wraps it cycles from 0 to
	/// items.Count - 1.
	/// </summary>
	private int indexOffset = -1;
	private bool paused;
	
	/// <summary>
	/// Seconds an item rests at its stop, playing its animation, before the next slide.
	/// </summary>
	private float pauseTime = 5.0f;
	
	private bool showCarousel = false;
	
	private bool enoughBalance = false;
	private bool isAsc = false;
	
	private Color bgColor;
	
	void Start()
	{
		base.Start();
		
		bucketItems = model.BucketItems;
		bgColor = NormalOfferBgColor;
		// With fewer than three bucket items no gear items are created and Update never moves
		// anything.
		showCarousel = (bucketItems.Length >= 3);
		if(!showCarousel)
		{
			Debug.LogError("Gacha offer #" + model.Offer.GachaOfferId + " gears carousel is not showing because your bucket items are " + bucketItems.Length + ", this is less than 3 in totall! Please fix the gacha data.");
		}
		
		// Runs before DisplayGachaExtra because it may switch bgColor, which the bonus background
		// then uses.
		SetLimitedOffer();
		UpdateUIActual();
		
		DisplayGachaExtra(model.Offer.GachaOfferId, Bonus);
		
		// OnDestroy removes both handlers, so the singletons stop calling into a destroyed popup.
		Singleton<MobagePurchaseManager>.Instance.MobageBalanceUpdated += MobageBalanceUpdatedHandler;
		Singleton<UserProfileManager>.Instance.Updated += UserProfileUpdatedHandler;	
		
		if(showCarousel)
		{
			LoadImages();
			
			// Only the first gap sets the slide duration; items between other stops still finish
			// at the same moment whatever their gap.
			journeyLength = Vector3.Distance(Points[0].transform.localPosition, Points[1].transform.localPosition);
			
			for(int i = 0; i < items.Count; i++)
			{
				items[i].GetComponent<GachaGearInfoController>().SetInvisiable(0.0f);
			}
			
			// Keeps the carousel paused until the first item's icon has loaded.
			StartCoroutine(WaitForStart(0.5f));
		}
	}
	
	public override void Update()
	{
		base.Update();
		
		if(showCarousel)
		{
			MoveItems();
		}
	}
	
	IEnumerator WaitForStart(float waitTime)
	{
		// Read once before the delay, then polled once per frame until the icon reports it has
		// loaded.
		bool done = items[0].GetComponent<GachaGearInfoController>().GearIcon.loadingCompleted;
		paused = true;
		yield return new WaitForSeconds(waitTime);
		
		while(!done)
		{
			yield return 0;
		    done = items[0].GetComponent<GachaGearInfoController>().GearIcon.loadingCompleted;
		}
		
		LoadingSpinner.SetActive(false);
		paused = false;
		// Resetting startTime makes the first slide start from fraction zero now rather than from
		// scene start.
		startTime = Time.time;
	}
	
	/// <summary>
	/// Called by both event handlers after model.Balance changes; it refreshes the base popup and
	/// then recomputes the shortfall state.
	/// </summary>
	private void UpdateUI()
	{
		BalanceLabel.text = model.Balance.ToString();
		base.UpdateUI();
		UpdateUIActual();
	}
	
	private void UpdateUIActual()
	{
		BalanceLabel.text = model.Balance.ToString();
		// Example: cost 100 with balance 30 is short, so closeAfterPurchase becomes false and a
		// top-up option is shown instead.
		enoughBalance = (model.Cost <= model.Balance);
		// The balance for currency 0 comes from MobageBalanceUpdated; being short of it offers a
		// bank item, while being short of any other currency shows the help button.
		isAsc = (model.CurrencyId == 0);
		if(HelpButton != null)
		{
			HelpButton.SetActive(!enoughBalance && !isAsc);
		}
		// Hidden on every refresh; AfterGetASCItem shows it again only when it finds a fitting
		// item.
		BankItem.SetActive(false);
		
		TitleLabel.text = model.Title;
		
		if(enoughBalance)
		{
			closeAfterPurchase = true;
		}
		else
		{
			closeAfterPurchase = false;
			
			if(isAsc)
			{
				DisplayASCItem();
			}
			else
			{
				DisplayHelpButton();
			}
		}
	}

	private void DisplayHelpButton()
	{
		Item targetItem = Singleton<DataModelManager>.Instance.DataModel.Items[model.CurrencyId];
		HelpButton.GetComponentInChildren<ItemDescriptionButtonController>().SetDetails(
					targetItem.AssetName,
					Singleton<DataModelManager>.Instance.DataModel.GetItemBundleId(targetItem),
					targetItem.DisplayName,
					targetItem.Description);
		
		SetItemIcon(targetItem.Id, HelpButtonIcon);
	}
	
	private void DisplayASCItem()
	{
		// When config disables the bank, no item is fetched and BankItem stays hidden.
		if(!Singleton<DataModelManager>.Instance.DataModel.Config.DisableBank)
		{
			MobagePurchaseManager.GetASCItem(AfterGetASCItem);
		}
	}
	
	private void AfterGetASCItem(MobagePurchaseManager.Result result, List<ItemData> itemList)
	{
		// Unity's overloaded equality makes a destroyed component compare equal to null, so a
		// reply that arrives after the popup has closed is dropped.
		if(this == null)
        {
            return;
        }
		
		if(result != MobagePurchaseManager.Result.Success)
		{
			Debug.LogWarning("BankPageController: Fail to get mobage asc item");
			return;
		}
		
		// Sorting by ascending price makes Find return the cheapest item that covers the
		// shortfall, e.g. balance 30, cost 100 and prices 50, 80, 120 pick 80; if none covers it,
		// nothing is shown.
		itemList.Sort((ItemData current, ItemData next) => current.price.CompareTo(next.price));
		ItemData targetItem = itemList.Find(x=> x.price + model.Balance >= model.Cost);
		
		if(targetItem != null)
		{
			BankItem.SetActive(true);
			BankItem.GetComponent<ASCItemController>().Initialize(targetItem, PurchaseItemCallback);
		}
	}
	private void PurchaseItemCallback(MobagePurchaseManager.Result res)
	{
		// Only Result.Error produces a popup; other results pass without any message.
		if(res == MobagePurchaseManager.Result.Error)
		{
			StandardPopupDataModel popupDataModel = StandardPopupDataModel.Ok(  "Error", "Purchase Failed.", StandardPopupDataModel.StandarPopupType.Error );
            PopupManager.Show(popupDataModel);
		}
	}
	
	private void OnDestroy()
	{
		Singleton<MobagePurchaseManager>.Instance.MobageBalanceUpdated -= MobageBalanceUpdatedHandler;
		Singleton<UserProfileManager>.Instance.Updated -= UserProfileUpdatedHandler;	
	}
	
	private void MobageBalanceUpdatedHandler(int newBalance)
	{
		// This event carries only the currency-0 balance; other currencies are refreshed through
		// UserProfileUpdatedHandler.
		if(model.CurrencyId != 0)
		{
			return;
		}
		model.Balance = newBalance;
		UpdateUI();
	}
	
	private void UserProfileUpdatedHandler(UserProfile newUserProfile)
	{
		// For currency 0 the balance is left as it is, but the UI still refreshes.
		if(model.CurrencyId != 0)
		{
			string currencyName = Singleton<DataModelManager>.Instance.DataModel.Items[model.CurrencyId].Name;
			model.Balance = newUserProfile.GetCurrencyCount(currencyName);
		}
		UpdateUI();
	}
	
	private void LoadImages()
	{
		// Controllers are stored in item order, so LoadImagesIcons can pair each one with its
		// bucket entry by index.
		GachaGearInfoController[] instObjs = new GachaGearInfoController[bucketItems.Length];
		
		for(int i = 0; i < bucketItems.Length; i++)
		{
			GameObject newItem = (GameObject)Instantiate(GearItemPrefab);
			instObjs[i] = newItem.GetComponent<GachaGearInfoController>();
			newItem.transform.parent = GearItemParent.transform;
			newItem.transform.localScale = Vector3.one;
			// Each item's background is stretched to the panel width, and the item starts one
			// panel width left of the parent's origin until MoveItems places it.
			int increasedX = System.Convert.ToInt32(GearItemParent.GetComponent<UIPanel>().width);
			
			GameObject bg = newItem.transform.FindChild("Background").gameObject;
			UIWidget widget = bg.GetComponent<UIWidget>() as UIWidget;
			widget.width = increasedX;
			
			newItem.transform.localPosition = new Vector3(-increasedX, 0, 0);
			items.Add(newItem);
		}
		
		StartCoroutine(LoadImagesIcons(instObjs, bucketItems));
	}
	
	IEnumerator LoadImagesIcons(GachaGearInfoController[] gearInfoControllers, GachaBucket[] bucketItems)
	{
		if(gearInfoControllers.Length <= 0 || bucketItems.Length <= 0 || gearInfoControllers.Length != bucketItems.Length)
		{
			yield break;
		}
		
		// The first icon starts a frame ahead of the rest; WaitForStart watches only that one
		// before the carousel begins.
		gearInfoControllers[0].SetGearInfo(bucketItems[0]);
		
		yield return 0;
		
		for(int i = 1 ; i < gearInfoControllers.Length ; ++i)
		{
			gearInfoControllers[i].SetGearInfo(bucketItems[i]);
		}
	}
	
	private void MoveItems()
	{
		if(!paused)
		{
			// fracJourney runs from 0 to 1 over one slide, e.g. speed 2000 and journeyLength 400
			// give 0.5 after 0.1 seconds.
			float distCovered = (Time.time - startTime) * speed;
			float fracJourney = distCovered / journeyLength;
			
			if (fracJourney >= 1.0f)
			{
				// Reset pauses and schedules the next slide, but the loop below still runs this
				// frame; Vector3.Lerp clamps the fraction at 1, so each item lands exactly on its
				// stop.
				Reset();
			}
			
			for(int i = 0; i < Points.Length - 1; i++)
			{
				// Each item moves from stop i+1 to stop i; indices past the end wrap, e.g. with 3
				// items and indexOffset 2, slot 2 maps to 4 % 3 = 1.
				int targetIdx = i + indexOffset;
				targetIdx = targetIdx > (items.Count-1) ? targetIdx % items.Count : targetIdx;
				if(targetIdx < 0)
					continue;
				items[targetIdx].transform.localPosition = Vector3.Lerp(Points[i + 1].transform.localPosition, Points[i].transform.localPosition, fracJourney);
			}
		}
	}
	
	private void Reset()
	{
		paused = true;
		
		// These are the items now at stops 0, 1 and 2, wrapped as in MoveItems; preObjIdx is still
		// -1 after the first slide.
		int preObjIdx = indexOffset;
		int curObjIdx = 1 + indexOffset;
		int nextObjIdx = 2 + indexOffset;

		preObjIdx = preObjIdx > (items.Count-1) ? preObjIdx % items.Count : preObjIdx;
		curObjIdx = curObjIdx > (items.Count-1) ? curObjIdx % items.Count : curObjIdx;
		nextObjIdx = nextObjIdx > (items.Count-1) ? nextObjIdx % items.Count : nextObjIdx;

		StartCoroutine(WaitAndPlay(pauseTime, preObjIdx, curObjIdx, nextObjIdx));
	}
	
	IEnumerator WaitAndPlay(float waitTime, int preIdx, int curIdx, int nextIdx)
	{
		GameObject preItem = null;
		GameObject curItem = null;
		GameObject nextItem = null;

		curItem = items[curIdx];
		nextItem = items[nextIdx];
		if(preIdx >= 0)
		{
			preItem = items[preIdx];
		}

		bool done = nextItem.GetComponent<GachaGearInfoController>().GearIcon.loadingCompleted;
		// The item at stop 1 animates during the pause, and the previous item's animation is reset
		// only after the next slide begins.
		curItem.GetComponent<GachaGearInfoController>().PlayAnimation();
		yield return new WaitForSeconds(waitTime);
		
		while(!done)
		{
			yield return 0;
		    done = nextItem.GetComponent<GachaGearInfoController>().GearIcon.loadingCompleted;
		}
		
		startTime = Time.time;
		indexOffset += 1;
		
		// Wraps to 0, never back to -1, so after the first cycle every slot is filled.
		if(indexOffset > items.Count - 1)
			indexOffset = 0;
		
		paused = false;
		
		if(preItem != null)
		{
			preItem.GetComponent<GachaGearInfoController>().ResetAnimation();
		}
	}
	
	public void SetLimitedOffer()
	{
		string timeLeft = model.TimeLeft;
		// A non-empty TimeLeft marks a limited-time offer; otherwise the normal layout and
		// background colour stay.
		if(timeLeft != null && timeLeft != String.Empty)
		{
			LimitedOffer.SetActive(true);
			TopLayer.SetActive(false);
			TimeLeftLabel.text = timeLeft;
			
			bgColor = LimitedOfferBgColor;
		}
	}
	
	private void DisplayGachaExtra(int offerId, GameObject bonusObj)
	{
		Dictionary<int, List<GachaExtra>> dict = Singleton<DataModelManager>.Instance.DataModel.GachaExtra;
		if(dict.ContainsKey(offerId))
		{
			bonusObj.SetActive(true);
			bonusObj.GetComponent<UISprite>().color = bgColor;
			
			List<GachaExtra> extraItem = dict[offerId];
			GachaExtra item = null;
			bool isAllBonus = true;
			
			for(int i = 0; i < extraItem.Count; i++)
			{
				// Extras beyond the available BonusItems slots are not shown and don't affect the
				// title.
				if(i >= BonusItems.Length)
					break;
				
				item = extraItem[i];
				SetItemIcon(item.ProductId, BonusItems[i]);
				UILabel itemLabel = BonusItems[i].GetComponentInChildren<UILabel>();
				if(itemLabel != null)
				{
					itemLabel.text = "x" + extraItem[i].Quantity;
				}
				
				// Every extra shown decides the title: "BONUS!" appears only when each one's
				// probability is 100 or more.
				isAllBonus = isAllBonus && (extraItem[i].Probability >= 100);
			}
			
			// An offer whose extras list is empty still gets "BONUS!", since isAllBonus starts
			// true.
			if(BonusTitle != null)
			{
				if(isAllBonus)
				{
					BonusTitle.text = "BONUS!";
				}
				else
				{
					BonusTitle.text = "CHANCE";
				}
			}
		}
		else
		{
			bonusObj.SetActive(false);
		}
	}
}
