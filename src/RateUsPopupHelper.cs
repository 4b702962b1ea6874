/*
 * Shows the rate-us popup at most once, after the configured mission has any stars, and records
 * that in PlayerPrefs before showing it.
 */
using UnityEngine;

public class RateUsPopupHelper {

	static bool	missionAlreadyCompleted = false;

	public static void ShowRateUsPopup()
	{
		bool rateUsPopupShown = false;
		if( PlayerPrefs.HasKey( Constants.PlayerPrefKeys.RateUsPopupShown ) )
		{
			// Any nonzero stored value counts as shown.
			rateUsPopupShown = (PlayerPrefs.GetInt( Constants.PlayerPrefKeys.RateUsPopupShown ) != 0);
		}
		if( rateUsPopupShown )
			return;

		
        // Until that mission has stars nothing is stored, so the check repeats on later calls.
        if (Singleton<UserProfileManager>.Instance.UserProfile.StarsEarnedForMission(Constants.rateAfterMissionId) > 0)
        {
		 	// Set that the popup was shown
		    PlayerPrefs.SetInt(Constants.PlayerPrefKeys.RateUsPopupShown, 1);
			PopupController.PopupManager.Show( new PopupController.Model { scene = SceneRegistry.Scene.RateUs } );
		}
	}
}
