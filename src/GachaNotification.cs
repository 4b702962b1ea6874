/*
 * Keeps a static flag of whether any gacha offer is currently affordable and available, and shows
 * or hides an optional badge object to match. After startup it subscribes to profile and Mobage
 * balance updates, and each update re-runs GachaHelper.CheckCanBuyGacha for one chosen gacha or,
 * if none is set, for every gacha until one passes.
 */
using System;
using UnityEngine;
using MiniJSON;
using ThriftDataModel; 

public class GachaNotification : MonoBehaviour {
	public GameObject gachaOfferBuyUI;
	/// <summary>
	/// Static, so every instance overwrites the same value on each refresh.
	/// </summary>
	public static bool canBuyGacha = false;
	private UserProfileManager.UpdatedCallback userProfileUpdate;
	private MobagePurchaseManager.MobageBalanceUpdatedCallback mobageBalanceUpdate;
	private Gacha targetGacha;
	private int mobageBalance;
	
	private void Start()
	{
		//Lazy Loading
		StartupManager.Instance.Callback(() => {
		
			userProfileUpdate = new UserProfileManager.UpdatedCallback((ThriftProtocol.UserProfile newUserProfile) => {
				Debug.LogWarning("Updating Gacha Notification due to User Profile Update");
				UpdateUI();
			});
			UserProfileManager.Instance.Updated += userProfileUpdate;
			
			mobageBalanceUpdate = new MobagePurchaseManager.MobageBalanceUpdatedCallback((int newBalance) => {
				Debug.LogWarning("Updating Gacha Notification due to Mobage Balance Update");
				// The stored balance is only used in the log message; the checks read the balance
				// from MobagePurchaseManager.
				mobageBalance = newBalance;
				UpdateUI();
			});
			MobagePurchaseManager.Instance.MobageBalanceUpdated += mobageBalanceUpdate;
			mobageBalance = MobagePurchaseManager.Balance;
			
			UpdateUI();		
		});
		

	}
	
	private void UpdateUI() {
		Debug.LogWarning("Checking if can buy any Gacha Offer with mobage balance: " + mobageBalance);
		canBuyGacha = false;
		if(targetGacha != null) {
			canBuyGacha = GachaHelper.CheckCanBuyGacha(targetGacha);
		} else {
			foreach (var gacha in DataModelManager.Instance.DataModel.Gachas.Values) {
				canBuyGacha = GachaHelper.CheckCanBuyGacha (gacha);
				if(canBuyGacha) {
					break;
				}
			}
		}
		if(gachaOfferBuyUI != null) {
			gachaOfferBuyUI.SetActive(canBuyGacha);
		}
	}
	
	/// <summary>
	/// Unknown gacha ids leave the current target unchanged.
	/// </summary>
	public void SetTargetGacha(int gachaId) {
		if(DataModelManager.Instance.DataModel.Gachas.ContainsKey(gachaId)) {
			targetGacha = DataModelManager.Instance.DataModel.Gachas[gachaId];
		}
	}
	
	private void OnDisable() {
		UserProfileManager.Instance.Updated -= userProfileUpdate;
		MobagePurchaseManager.Instance.MobageBalanceUpdated -= mobageBalanceUpdate;
	}
}
