/*
 * Drives one gacha offer's buy button: shows how many purchases the player can afford and, when
 * tapped, opens a confirmation popup and sends the spin request. Initialize must supply OfferData
 * before Start, because UpdateUI and every purchase step read it. The flow is OnBuyButtonClick →
 * OnShowPopup → ShowConfirmationPopup → PurchaseByCurrency on confirm → SendGachaSpinRequest →
 * GachaReveal scene push. Input is blocked at the start of OnShowPopup, and each path releases it
 * after the popup opens or the check fails. GetCarouselIds and RandomPick build a random preview
 * of bucket items for the confirmation popup.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ThriftDataModel;
using ThriftProtocol;

public class GachaOfferBuyController : MonoBehaviour {

	[HideInInspector]
	public GachaOffer OfferData;

	private UISceneAudioController audioController;

	public UILabel PurchaseTimesLabel;

	public void Initialize(GachaOffer offer)
	{
		this.OfferData = offer;
	}

	private void Start()
	{	
		this.audioController = Utilities.GetComponentInParents<UISceneAudioController>(transform);
        StartupManager.Instance.Callback(delegate() {
            UpdateUI();
        });
	}

	private void OnEnable()
	{
		// Balance and profile changes refresh the purchase count while the object is enabled.
		MobagePurchaseManager.Instance.MobageBalanceUpdated += MobageBalanceUpdatedHandler;
		UserProfileManager.Instance.Updated += UserProfileUpdatedHandler;
	}
	
	private void OnDisable()
	{
		MobagePurchaseManager.Instance.MobageBalanceUpdated -= MobageBalanceUpdatedHandler;
		UserProfileManager.Instance.Updated -= UserProfileUpdatedHandler;
	}

	public void OnBuyButtonClick()
	{
		OnShowPopup (true);
	}

	public void OnShowPopup(bool notifiyInventoryFull = true)
	{
		// Input stays blocked until a popup is shown or the attempt is abandoned, so repeated taps
		// cannot open two popups.
		UICamera.StartBlockingInput();
		if (GachaDetailButtonController.IsWebViewOpen() || PopupManager.PopupCount > 0) 
		{
			UICamera.StopBlockingInput();
			Debug.LogWarning("A popup/webview is already open, will not open GachaBuyOffer popup!");
			return;
		}
		
		Debug.Log("Gacha Offer buy button click, offerId " + OfferData.GachaOfferId);
		Debug.Log("Gacha Offer buy button click, SKU " + OfferData.SKU);
		
		// When the inventory is full the popup is skipped and input released; the flag controls
		// whether IsInventoryFull notifies the player.
		if(!PlayerInventory.IsInventoryFull(notifiyInventoryFull))
		{
			ShowConfirmationPopup();

		} else {
			UICamera.StopBlockingInput();
		}
	}

	private void SendGachaSpinRequest()
	{
		int loadingId = LoadingPopupManager.Show (0f, string.Empty);
		GachaSpinRequest request = new GachaSpinRequest ();
		request.GachaOfferId = OfferData.GachaOfferId;
		Debug.LogWarning ("Sending gacha spin request to server: " + OfferData.GachaOfferId);
		// On success, records analytics, stores the current server time under the last gacha
		// remind key, then opens the reveal scene; on error shows a retry popup and calls
		// OnUpdated on the purchase manager.
		SessionManager.Instance.GachaSpin (request, (Error err, GachaSpinResponse response) => {
			if (err == null) {
				TF2Analytics.Instance.Gacha(OfferData.GachaId, OfferData.GachaOfferId, OfferData.CurrencyId, OfferData.Price, response.MeleeWeaponList, response.RangedWeaponList, response.ArmorList);
				PlayerPrefs.SetString(Constants.PlayerPrefKeys.LastGachaRemindTime, TimeUtility.ServerDateTime.ToString());
				Debug.Log("Gacha spine response " + response);
				LoadingPopupManager.Hide(loadingId);
				GachaReveal(response);
			} else {
				LoadingPopupManager.Hide(loadingId);
				Debug.LogError("Gacha Sping Err: " + err.ErrorString);
				var popupModel = StandardPopupDataModel.Ok("Error", "Something went wrong, please try again.", StandardPopupDataModel.StandarPopupType.Normal);
				
				PopupManager.Show(popupModel);
				MobagePurchaseManager.Instance.OnUpdated();
			}
		});
	}

	/// <summary>
	/// Secondary popup action for Mobage-priced offers, opening the Mobage bank page.
	/// </summary>
	private void ASCYes() {
		MobagePurchaseManager.ShowMobageBankPage(null, null, null);
	}

	private void PurchaseByCurrency()
	{
		if (audioController != null)
			audioController.PlayOneShot( audioController.GetClip("Purchase") );

		this.SendGachaSpinRequest();
	}

	private void GachaReveal(GachaSpinResponse response)
	{
		if (response != null) {
			var args = new GachaRevealSceneModel();
			args.rangedIds = response.RangedWeaponList;
			args.meleeIds = response.MeleeWeaponList;
			args.techIds = response.ArmorList;
			args.bonusItems = response.GachaExtraItems;
			args.giftedMeleeIds = response.GiftedMeleeWeaponList;
			args.giftedRangeIds = response.GiftedRangedWeaponList;
			args.giftedTechIds = response.GiftedArmorList;
			SceneTransitionManagerHelper.PushToScene (SceneRegistry.Scene.GachaReveal, args, true);
		} else {
			Debug.LogWarning("Gacha spin response is NULL");
		}
	}

	private void ShowConfirmationPopup()
	{
		// CurrencyId 0 fetches the Mobage bank balance asynchronously before showing the popup,
		// which also gets the bank-page action; input is released in the callback whether or not
		// the fetch succeeded.
		if (this.OfferData.CurrencyId == 0)
		{
			var loadingId = LoadingPopupManager.Show(0f, string.Empty);
			MobagePurchaseManager.GetBankBalance((result, balance, name) => {
				if (result == MobagePurchaseManager.Result.Success) {
					PopupManager.Show(new ConfirmationPopupDataModel(this.OfferData, name, balance, PurchaseByCurrency, ASCYes, this.GetCarouselIds(this.OfferData.GachaOfferId).ToArray(), null) { scene = SceneRegistry.Scene.GachaConfirmationPopupScene });
				}
				LoadingPopupManager.Hide(loadingId);
				UICamera.StopBlockingInput();
			}, true);
		}
		else
		{
			// Item currencies are read from the local profile, so the popup opens at once with no
			// secondary action.
			int currencyHas = 0;
			string currencyName = DataModelManager.Instance.DataModel.Items[OfferData.CurrencyId].Name;
			string currencyDisplayName = DataModelManager.Instance.DataModel.Items[OfferData.CurrencyId].DisplayName;
			currencyHas = UserProfileManager.Instance.UserProfile.GetCurrencyCount(currencyName);
			PopupManager.Show(new ConfirmationPopupDataModel(this.OfferData, currencyDisplayName, currencyHas, PurchaseByCurrency, null, this.GetCarouselIds(this.OfferData.GachaOfferId).ToArray(), null) { scene = SceneRegistry.Scene.GachaConfirmationPopupScene });
			UICamera.StopBlockingInput();
		}
	}
	
	void MobageBalanceUpdatedHandler(int newBalance)
	{
		UpdateUI();
	}
	
	void UserProfileUpdatedHandler(UserProfile newUserProfile)
	{
		UpdateUI();
	}

    public void UpdateUI()
	{
	    if (PurchaseTimesLabel != null) 
	    {

	    	// The count is shown only when positive; zero hides the label.
	    	int availableTimes = GachaHelper.GetOfferAvailablePurchaseTimes(OfferData.GachaOfferId);
			if(availableTimes > 0)
			{
				this.PurchaseTimesLabel.gameObject.SetActive(true);
				this.PurchaseTimesLabel.text = availableTimes.ToString ();				
			}
			else
			{
				this.PurchaseTimesLabel.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Builds the preview list: for each weight row of the offer's GachaWeightId, draws that row's
	/// Carousel count from its bucket; missing tables or ids are logged and yield what was
	/// collected so far.
	/// </summary>
	public List<GachaBucket> GetCarouselIds(int offerId)
	{
		List<GachaBucket> newCarousel = new List<GachaBucket> ();
		int gachaWeightId = DataModelManager.Instance.DataModel.GachaOffers [offerId].GachaWeightId;
		if (DataModelManager.Instance.DataModel.GachaWeight == null) {
			Debug.LogError ("Can't load GachaWeight DataModel");
			return newCarousel;
		}
		if (!DataModelManager.Instance.DataModel.GachaWeight.ContainsKey (gachaWeightId)) {
			Debug.LogError ("GachaWeight: Can't find weightId " + gachaWeightId);
			return newCarousel;
		}
		List<GachaWeight> gachaWeights = DataModelManager.Instance.DataModel.GachaWeight [gachaWeightId];

		for (int i = 0; i < gachaWeights.Count; i++) {
			RandomPick (gachaWeights [i].GachaBucketId, gachaWeights [i].Carousel, ref newCarousel);
		}

		return newCarousel;
	}


	/// <summary>
	/// Samples without replacement from a copy of the bucket, so the data model list is untouched;
	/// a bucket of 5 with carousel 3 adds 3 distinct entries, and a carousel larger than the bucket
	/// adds the whole bucket.
	/// </summary>
	public void RandomPick(int bucketId, int carousel, ref List<GachaBucket> newList)
	{
		if (DataModelManager.Instance.DataModel.GachaBucket == null) {
			Debug.LogError ("Can't load GachaBucket DataModel");
			return;
		}
		if (!DataModelManager.Instance.DataModel.GachaBucket.ContainsKey (bucketId)) {
			Debug.LogError ("GachaBucket: Can't find BucketId " + bucketId);
			return;
		}
		List<GachaBucket> newBucket = new List<GachaBucket>(DataModelManager.Instance.DataModel.GachaBucket [bucketId]);
		if (carousel > newBucket.Count) {
			Debug.LogWarning ("Gacha Weight Carousel number bigger than Gacha Bucket #" + bucketId + " item total! Please fix tunning data. Adding all bucket itmes to carousel.");
			newList.AddRange (newBucket);
		} else {
			for (int j = 0; j < carousel; j++) {
				int newItem = UnityEngine.Random.Range (0, newBucket.Count);
				newList.Add (newBucket [newItem]);
				newBucket.RemoveAt (newItem);
			}
		}
	}
}
