/*
 * Static rules deciding which gacha offers a player can see and buy, combining offer definitions
 * from the data model with the player's claim counts, mission progress, Mobage balance and item
 * currencies. CheckOfferAvailable is the central gate: time window, step-up chain visibility,
 * claim limit, mission unlock and mission-based time limit, checked in that order. Step-up offers
 * form chains through NextOfferId; GetNextStepOfferIdList finds each chain's head and walks it to
 * the first step the player has not exhausted. CheckCanBuyGacha and GetOffers build that step list
 * once and pass it to every offer check, since building it scans all offers. GachaNotification and
 * GachaOfferBuyController call in here.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using ThriftDataModel;
using ThriftProtocol;

public class GachaHelper
{
	/// <summary>
	/// Shared cache reassigned from the data model at the start of most methods before use.
	/// </summary>
	private static Dictionary<int, GachaOffer> gachaOffers;

	/// <summary>
	/// Delegates to TimeUtility with the raw start and end strings.
	/// </summary>
	public static bool IsTimeRangeValid(string startAt, string endAt)
	{
		return TimeUtility.IsCurrentTimeWithinRange(startAt, endAt);
	}

	public static bool IsOfferTimeLeftValid(int offerId)
	{
		bool isValid = true;
		gachaOffers = DataModelManager.Instance.DataModel.GachaOffers;
		// A TimeLimit of 0 means the offer has no time limit and is always valid here; otherwise
		// at least part of a minute must remain from GetOfferTimeLeft.
		if(gachaOffers[offerId].TimeLimit != 0)
		{
			isValid = GetOfferTimeLeft (offerId).TotalMinutes > 0;
		}
		return isValid;
	}

	private static List<int> GetNextStepOfferIdList()
	{
		List<int> nextStepOfferIds = new List<int> ();
		gachaOffers = DataModelManager.Instance.DataModel.GachaOffers;
		// First pass collects every offer that points to a next step.
		foreach(GachaOffer offer in gachaOffers.Values)
		{
			if(offer.NextOfferId != 0)
			{
				nextStepOfferIds.Add(offer.GachaOfferId);
			}
		}
		// Second pass removes each id that some offer names as its NextOfferId, leaving only chain
		// heads; for A→B→C only A remains.
		foreach(GachaOffer offer in gachaOffers.Values)
		{
			if (offer.NextOfferId != 0) {
				int index = nextStepOfferIds.FindIndex (x => x == offer.NextOfferId);
				if (index > -1) {
					nextStepOfferIds.RemoveAt (index);
				}
			}
		}
		// With claim data present, each head is replaced by the first unexhausted step of its
		// chain; heads that return -1 are dropped. Without claim data the heads are returned as
		// they are.
		if(UserProfileManager.Instance.UserProfile.GachaOffers != null)
		{
			List<int> availableNextStepOfferIds = new List<int> ();
			for (int i = 0; i < nextStepOfferIds.Count; i++) {

				int currentOffer = nextStepOfferIds [i];
				int realOfferId = GetNextAvailableOfferId (currentOffer);
				if (realOfferId > -1) {
	
					availableNextStepOfferIds.Add (realOfferId);
				}

			}
			nextStepOfferIds.Clear ();
			nextStepOfferIds = availableNextStepOfferIds;
		}
		return nextStepOfferIds;
	}

	/// <summary>
	/// Walks a step-up chain from offerId: returns offerId when the player has no claim record for
	/// it or has claims left; recurses into NextOfferId when the claim limit is reached; returns -1
	/// when the exhausted offer points to itself as the final step. Example: A limit 1 claimed once
	/// → B with no record → B is returned.
	/// </summary>
	private static int GetNextAvailableOfferId(int offerId)
	{
		int availableOfferId = offerId;
		// 0 marks the end of a chain, so it is returned unchanged.
		if(availableOfferId == 0)
		{
			return availableOfferId;
		}

		Dictionary<int, GachaOfferState> userOfferStates = UserProfileManager.Instance.UserProfile.GachaOffers;

		gachaOffers = DataModelManager.Instance.DataModel.GachaOffers;

		foreach (KeyValuePair<int, GachaOfferState> kvp in userOfferStates) 
		{
			int key = kvp.Key;
			GachaOfferState ga = kvp.Value;
			if(key == offerId && key != gachaOffers[offerId].NextOfferId)
			{
				if(ga.Count >= gachaOffers[offerId].OfferClaimLimit && gachaOffers[offerId].OfferClaimLimit != 0)
				{
					availableOfferId = GetNextAvailableOfferId(gachaOffers[offerId].NextOfferId);
				}

				break;

			}else if (key == offerId && key == gachaOffers[offerId].NextOfferId) {

				if(ga.Count >= gachaOffers[offerId].OfferClaimLimit && gachaOffers[offerId].OfferClaimLimit != 0) 
				{

					return -1;

				}

				break;

			}

		}
		return availableOfferId;
	}
	/// <summary>
	/// An offer is hidden only when it has a NextOfferId and is not one of the current step ids;
	/// offers with NextOfferId 0 are never hidden.
	/// </summary>
	private static bool IsStepUpHiddenOffer(GachaOffer offer, List<int> nextStepOfferList)
	{
		bool isStepUpHiddenOffer = true;
		if (nextStepOfferList.Count > 0) {
			foreach (int stepOfferId in nextStepOfferList) {
				if (offer.GachaOfferId == stepOfferId || offer.NextOfferId == 0) {
					isStepUpHiddenOffer = false;
					break;
				}
			}
		} else if (offer.NextOfferId == 0) {
			isStepUpHiddenOffer = false;
		}
		return isStepUpHiddenOffer;
	}
	
	/// <summary>
	/// True when the player has no claim record for the offer, the limit is 0 (unlimited), or the
	/// count is still below the limit.
	/// </summary>
	private static bool AvailableClaimLimitOffer(int offerId)
	{
		bool available = true;

		Dictionary<int, GachaOfferState> userOfferStates = UserProfileManager.Instance.UserProfile.GachaOffers;
		
		gachaOffers = DataModelManager.Instance.DataModel.GachaOffers;
		
		if(userOfferStates != null && userOfferStates.ContainsKey(offerId))
		{
			available = gachaOffers[offerId].OfferClaimLimit == 0 || userOfferStates[offerId].Count < gachaOffers[offerId].OfferClaimLimit;
		}

		return available;
	}

	/// <summary>
	/// Integer division gives whole purchases: a balance of 250 and a price of 100 gives 2.
	/// CurrencyId 0 means the Mobage balance; any other id names an item currency read from the
	/// profile.
	/// </summary>
	public static int GetOfferAvailablePurchaseTimes(int offerId)
	{
		GachaOffer offer = DataModelManager.Instance.DataModel.GachaOffers[offerId];
		int availableTimes = 0;
		int price = offer.Price;
		if(offer.CurrencyId == 0)
		{
			availableTimes = MobagePurchaseManager.Balance / price;
		}
		else
		{
			string currencyName = DataModelManager.Instance.DataModel.Items[offer.CurrencyId].Name;
			int currencyAmount = UserProfileManager.Instance.UserProfile.GetCurrencyCount(currencyName);
			availableTimes = currencyAmount / price;
		}
		if(offer.OfferClaimLimit != 0)
		{
			int claimLeft = OfferClaimLeft(offer.GachaOfferId);
			// Takes the smaller of what the player can afford and the claims left, e.g. 2
			// affordable with 1 claim left gives 1.
			availableTimes = availableTimes < claimLeft? availableTimes : claimLeft;
		}
		return availableTimes;
	}

	/// <summary>
	/// Claims remaining for an offer: int.MaxValue when the limit is 0, the full limit when there
	/// is no record, otherwise limit minus count clamped at 0, e.g. limit 3 with 5 claims gives 0.
	/// </summary>
	private static int OfferClaimLeft(int offerId)
	{

		Dictionary<int, GachaOfferState> userOfferStates = UserProfileManager.Instance.UserProfile.GachaOffers;
		
		gachaOffers = DataModelManager.Instance.DataModel.GachaOffers;
		
		int claimLeft = gachaOffers[offerId].OfferClaimLimit;
		if(gachaOffers[offerId].OfferClaimLimit == 0)
		{
			Debug.LogWarning(offerId + " offer claim is unlimited");
			claimLeft = int.MaxValue;
		}else if (userOfferStates != null) {
			if (userOfferStates.ContainsKey(offerId)) {
				claimLeft = gachaOffers [offerId].OfferClaimLimit - userOfferStates [offerId].Count;
			}
			if(claimLeft < 0)
			{
				Debug.LogWarning(offerId + " offer is claimed more than its limit");
				claimLeft = 0;
			}
		} 
		return claimLeft;
	}

	/// <summary>
	/// An offer with UnlockedBy 0 needs no mission; otherwise the mission must appear in the
	/// profile with a positive FinishedAt.
	/// </summary>
	private static bool CheckUserLimitedOffer(int offerId)
	{

		Dictionary<int, MissionState> userMissionStates = UserProfileManager.Instance.UserProfile.MissionProgress;
		
		gachaOffers = DataModelManager.Instance.DataModel.GachaOffers;
		bool isOfferUserLimitUnlocked = true;

		int checkMissionId = gachaOffers[offerId].UnlockedBy;

		if (checkMissionId != 0)
		{
			if(userMissionStates.ContainsKey(checkMissionId))
			{
				isOfferUserLimitUnlocked = (userMissionStates[checkMissionId].FinishedAt > 0);
			}else
			{
				isOfferUserLimitUnlocked = false;
			}
		}

		return isOfferUserLimitUnlocked;
	}

	public static bool CheckCanBuyGacha(Gacha gacha)
	{
		List<int> nextStepOfferIds = GetNextStepOfferIdList();
		// Only the offers belonging to this gacha, sharing one step list across all checks.
		List<GachaOffer> gachaOffers = DataModelManager.Instance.DataModel.GachaOffers.Values.ToList<GachaOffer>()
			.FindAll(x => x.GachaId == gacha.GachaId);
		bool canBuy = false;
		if (CheckGachaAvailable (gacha)) {
			foreach (GachaOffer offer in gachaOffers) {
				if (CheckCanBuyOffer (offer, nextStepOfferIds)) {
					canBuy = true;
					break;
				}
			}
		}

		return canBuy;
	}

	/// <summary>
	/// Passing null for nextStepOfferIds makes CheckOfferAvailable rebuild the step list.
	/// </summary>
	public static bool CheckCanBuyOffer(GachaOffer offer, List<int> nextStepOfferIds = null)
	{
		bool canBuy = false;
		List<Item> items = DataModelManager.Instance.DataModel.Items.Values.ToList<Item>();
		
		// Cheap early out for Mobage-priced offers when the balance is zero, before the full
		// availability check.
		if(offer.CurrencyId == 0 && MobagePurchaseManager.Balance == 0)
		{
			return canBuy;
		}
		if(!CheckOfferAvailable(offer, nextStepOfferIds))
		{
			return canBuy;
		}
		
		// The currency must exist in Items by Id even when CurrencyId is 0; Mobage-priced offers
		// fail here if no item has Id 0.
		Item offerCurrencyItem = items.Find (x => x.Id == offer.CurrencyId);
		if (offerCurrencyItem == null) {
			Debug.LogError ("CurrencyID: " + offer.CurrencyId + " defined on GachaOffer does not exists in the Items sheet.");
			return canBuy;
		}

		int balance = offerCurrencyItem.Id == 0 ? MobagePurchaseManager.Balance : UserProfileManager.Instance.UserProfile.GetCurrencyCount(offerCurrencyItem.Name);

		if(balance >= offer.Price)
		{
			canBuy = true;
		}
		return canBuy;
	}

	/// <summary>
	/// Time left equals TimeLimit minutes minus time elapsed since the unlocking mission finished;
	/// a 60-minute limit on a mission finished 45 minutes ago gives 15 minutes. When there is no
	/// unlocking mission or no progress entry, a zero span is returned.
	/// </summary>
	public static TimeSpan GetOfferTimeLeft(int offerId)
	{
		gachaOffers = DataModelManager.Instance.DataModel.GachaOffers;
		TimeSpan offerTimeLeft = new TimeSpan(0, gachaOffers[offerId].TimeLimit, 0);
		int missionId = gachaOffers[offerId].UnlockedBy;
		DateTime missionFinishTime;
		TimeSpan missionLeftTime = new TimeSpan(0);
		if(missionId != 0 && UserProfileManager.Instance.UserProfile.MissionProgress.ContainsKey(missionId))
		{
			missionFinishTime = TimeUtility.ConvertServerTimeToDateTime(UserProfileManager.Instance.UserProfile.MissionProgress[missionId].FinishedAt);
			missionLeftTime = offerTimeLeft - (TimeUtility.ServerDateTime - missionFinishTime);
		}
		

		return missionLeftTime;
	}

	/// <summary>
	/// Draws an integer from 0 to 999 and compares it with probability scaled by 1000; a
	/// probability of 0.25 gives a threshold of 250.
	/// </summary>
	public static bool ShowOfferByProbability(double probability)
	{
		int accuracy = 1000;
		bool show = false;
		int random = UnityEngine.Random.Range(0, accuracy);
		if(random <= probability * accuracy)
		{
			show = true;
		}
		return show;
	}

	/// <summary>
	/// Offers of one gacha that pass CheckOfferAvailable, in dictionary enumeration order.
	/// </summary>
	public static List<GachaOffer> GetOffers(int id)
	{
		List<int> nextStepOfferIds = GetNextStepOfferIdList();
		gachaOffers = DataModelManager.Instance.DataModel.GachaOffers;
		List<GachaOffer> list = new List<GachaOffer> ();
		foreach (var gachaOffer in gachaOffers.Values) 
		{
			if (gachaOffer.GachaId == id && CheckOfferAvailable (gachaOffer, nextStepOfferIds)) {
					list.Add(gachaOffer);					
			}
		}
		return list;
	}

	public static string GetLimitedOfferTimeLeftSting(int offerId)
	{
		string timeLeftString = string.Empty;
		// Offers with no positive TimeLimit get an empty string instead of a countdown.
		if(DataModelManager.Instance.DataModel.GachaOffers[offerId].TimeLimit > 0)
		{
			timeLeftString = TimeUtility.FormatTimeRemaining(GetOfferTimeLeft(offerId));
		}
		return timeLeftString;
	}

	/// <summary>
	/// Returns the first available offer flagged DisplayToHome in enumeration order, or null when
	/// none qualifies; each check rebuilds the step list.
	/// </summary>
	public static GachaOffer GetDisplayToHomeOffer()
	{	
		GachaOffer offer = null;
		gachaOffers = DataModelManager.Instance.DataModel.GachaOffers;
		foreach(var gachaOffer in gachaOffers.Values){
			if(gachaOffer.DisplayToHome && CheckOfferAvailable(gachaOffer))
			{
				offer = gachaOffer;
				break;
			}
				
		}
		return offer;
	}

	public static bool CheckGachaAvailable(Gacha gacha)
	{
		 // Null start and end strings are replaced with empty strings on the shared gacha object
		 // before the range check.
		 gacha.StartAt = (gacha.StartAt == null)? string.Empty : gacha.StartAt;
		 gacha.EndAt = (gacha.EndAt == null)? string.Empty : gacha.EndAt;
		 return IsTimeRangeValid (gacha.StartAt, gacha.EndAt);
	}

	public static bool CheckOfferAvailable(GachaOffer offer, List<int> nextStepOfferIds = null)
	{
		if(nextStepOfferIds == null)
		{
			nextStepOfferIds = GetNextStepOfferIdList();
		}
		bool available = true;

		offer.StartAt = (offer.StartAt == null)? string.Empty : offer.StartAt;
		offer.EndAt = (offer.EndAt == null)? string.Empty : offer.EndAt;
		// Checks run in this order and stop at the first failure, logging that reason; the
		// time-left check runs last and only applies to offers with a TimeLimit.
		if (!IsTimeRangeValid (offer.StartAt, offer.EndAt)) 
		{
			Debug.Log("Offer " + offer.GachaOfferId + "time range not valid");
			available = false;
		} else if (IsStepUpHiddenOffer(offer, nextStepOfferIds)) {
			Debug.Log("Offer " + offer.GachaOfferId + "is step up hidden offer");
			available = false;
		} else if(!AvailableClaimLimitOffer(offer.GachaOfferId)) {
			Debug.Log("Offer " + offer.GachaOfferId + "claim limit exceeded");
			available = false; 
		} else if(!CheckUserLimitedOffer(offer.GachaOfferId))
		{
			Debug.Log("Offer " + offer.GachaOfferId + "is user limited offer not unlocked");
			available = false;
		}
		else if (!IsOfferTimeLeftValid (offer.GachaOfferId)) 
		{	
			Debug.Log("Offer " + offer.GachaOfferId + "time left not valid");
			available = false;
		}
		return available;
	}
}
