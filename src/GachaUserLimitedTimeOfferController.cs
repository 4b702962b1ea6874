/*
 * Shows a user's limited-time gacha offer on the mission select scene, as a button and optionally
 * as a popup. Awake asks StartupManager to run SessionReadyCallback, which caches the offer and
 * mission dictionaries once all required data is present; Start registers a second callback that
 * shows the button and popup as ShowButton and ShowPopup allow. Offers are found by matching an
 * offer's UnlockedBy to a mission id, and the chosen offer is handed to the required
 * GachaOfferBuyController.
 */
using ThriftDataModel;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using ThriftProtocol;

/// <summary>
/// A class to control the display of the user limited time offer(if there's any) when a user complete a mission
/// </summary>
[RequireComponent(typeof(GachaOfferBuyController))]
public class GachaUserLimitedTimeOfferController : MonoBehaviour
{
    /// <summary>
    /// A reference to the MissionSelectSceneController
    /// </summary>
    public MissionSelectSceneController MissionSceneController;

    /// <summary>
    /// A reference if valid offer is found.
    /// </summary>		
    public GameObject OfferButton;

    private GachaOfferBuyController buyController;

	/// <summary>
	/// Keyed by offer id; the lookups below index it with GachaOfferId values, with -1 meaning no
	/// offer.
	/// </summary>
	private Dictionary<int, ThriftDataModel.GachaOffer> offers;
    private Dictionary<int, ThriftDataModel.Mission> missions;

    /// <summary>
    /// If true, the button will be displayed at scene start.
    /// </summary>
    public bool ShowButton = true;
    /// <summary>
    /// If true, the popup will be displayed at scene start.
    /// </summary>
    public bool ShowPopup = true;

	/// <summary>
	/// Offer the button opens; -1 until ShowOfferButton finds one.
	/// </summary>
	private int currentOfferId = -1;
	
	void Awake()
    {
        this.buyController = GetComponent<GachaOfferBuyController>();
		Singleton<StartupManager>.Instance.Callback( () => { SessionReadyCallback(); }); 	
    }

    /// <summary>
    /// When any of the four data sets is null, offers and missions stay unset and only a warning is
    /// logged.
    /// </summary>
    protected void SessionReadyCallback()
    {
        if (Singleton<DataModelManager>.Instance.DataModel.GachaOffers == null ||
            Singleton<DataModelManager>.Instance.DataModel.Missions == null ||
            Singleton<UserProfileManager>.Instance.UserProfile.MissionProgress == null ||
            Singleton<DataModelManager>.Instance.DataModel.Items == null)
        {
            Debug.LogWarning("GachaUserLimitedTimeOfferController: Data loading fail.");
        }
	    else
        {	
			this.offers = Singleton<DataModelManager>.Instance.DataModel.GachaOffers;
	        this.missions = Singleton<DataModelManager>.Instance.DataModel.Missions;
        }
	}
	
	void Start()
    {
        Singleton<StartupManager>.Instance.Callback(() =>
            {
                if (ShowButton)
                {
                    ShowOfferButton();
                }
                
                if (ShowPopup)
                {
                    DisplayOfferPopup();
                }
            });
    }

    /// <summary>
    /// Does nothing until ShowOfferButton has stored an offer id.
    /// </summary>
    public void OnLimitedOfferButtonClick()
    {
        if (this.currentOfferId != -1)
        {
            this.CreateOfferPopup(this.currentOfferId);
        }
    }
    /// <summary>
    /// Activates the button only when an offer is found and deactivates it otherwise; with no
    /// button assigned it returns false and leaves currentOfferId as it was.
    /// </summary>
    public bool ShowOfferButton()
    {
        bool foundOffer = false;
        if (this.OfferButton != null)
        {
            currentOfferId = GetLatestUnlockedOffer();
            if (currentOfferId != -1)
            {
                foundOffer = true;
            }
			
            this.OfferButton.SetActive(foundOffer);
        }
        return foundOffer;
    }

    /// <summary>
    /// After a successful mission the popup shows that mission's unlocked offer only when its
    /// progress records exactly one star. Otherwise the most recently unlocked offer is shown,
    /// subject to a random roll against its ShowProbability.
    /// </summary>
    public void DisplayOfferPopup()
    {
        if (MissionSceneController != null && MissionSceneController.lastMissionSuccessful)
        {
            int missionId = MissionSceneController.lastMissionId;
            int offerId = GetValidUnlockedOffer(missionId);
            if (offerId != -1 && Singleton<UserProfileManager>.Instance.UserProfile.MissionProgress[missionId].Stars == 1)
            {
                this.CreateOfferPopup(offerId);
            }
        }
        else
        {
            int offerId = GetLatestUnlockedOffer();
            if (offerId != -1 && GachaHelper.ShowOfferByProbability(offers[offerId].ShowProbability))
            {
                this.CreateOfferPopup(offerId);
            }
        }
    }

    public void CreateOfferPopup(int offerId)
    {
        buyController.Initialize(offers[offerId]);
        buyController.OnShowPopup(ShowButton);
    } 

    /// <summary>
    /// Takes the first enumerated offer whose UnlockedBy equals the mission id, then resets the
    /// result to -1 if GachaHelper says that offer is not available.
    /// </summary>
    public int GetValidUnlockedOffer(int missionId)
    {
        int offerId = -1;
        foreach (var item in offers.Values)
        {
            if (item.UnlockedBy == missionId)
            {
                offerId = item.GachaOfferId;
                break;
            }
        }

        if (offerId != -1 && !GachaHelper.CheckOfferAvailable(offers[offerId], null)) offerId = -1;

        return offerId;
    }

    /// <summary>
    /// Sorts mission progress by FinishedAt, newest first, and returns the first valid offer found;
    /// missions with FinishedAt of zero or less are skipped. Example: FinishedAt values 300, 120
    /// and 0 are checked in that order, and if the mission finished at 300 has no available offer,
    /// the offer for the one at 120 is returned.
    /// </summary>
    public int GetLatestUnlockedOffer()
    {
        int offerId = -1;
        Dictionary<int, MissionState> finishedMissions = Singleton<UserProfileManager>.Instance.UserProfile.MissionProgress;
		MissionState[] missions = finishedMissions.Values.ToArray();
		
		Array.Sort(missions, delegate(MissionState x, MissionState y) {
	  		if (x.FinishedAt > y.FinishedAt) return -1; 
	  		else if (x.FinishedAt < y.FinishedAt) return 1; 
	  		else return 0;
		});
		
        for (int i = 0; i < missions.Length; i++)
        {
            if (missions[i].FinishedAt > 0)
            {
                offerId = GetValidUnlockedOffer(missions[i].MissionId);
            }

            if (offerId != -1) break;
        }

        return offerId;
    }
}
