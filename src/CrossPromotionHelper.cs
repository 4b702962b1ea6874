/*
 * Decides when to show interstitial ads after cinematics, missions, store launch and character
 * screens. Named placements go through UsePlacement and are reported to the profile refresher.
 * Unnamed slots use ShowInterstitial, which asks the social service for a promotion and can hand
 * off to the fallback interstitial manager when none is shown. Static flags and a mission counter,
 * shared by all calls, govern how often ads appear within a session.
 */
using UnityEngine;

public class CrossPromotionHelper {
	/// <summary>
	/// Counts every ShowPostMissionInterstitial call, including calls that used a named placement.
	/// </summary>
	private static int  missionCounter = 0;
	private static bool hasShownPostMissionInterstitial = false;
    private static bool firstRun = false;

    public static void SetFirstRun() {
        firstRun = true;
    }

    public static bool IsFirstRun
    {
        get { return firstRun; }
    }

    /// <summary>
    /// Show a Mobage Cross Promotion Ad
    /// </summary>
    /// <remarks>
    /// We can optionally fallback on Fyber in the event Mobage doesn't provide an ad.
    /// </remarks>
    private static void ShowInterstitial(bool fallBackToFyber)
    {
		// Success only logs. An error or a dismissal logs any error and, if asked, shows the
		// fallback interstitial instead.
		Mobage.SocialService.showPromotions(null, null, (Mobage.DismissableAPIStatus status, Mobage.Error error) => {
			
			switch (status)
			{
				case Mobage.DismissableAPIStatus.DismissableAPIStatusSuccess: 
	                Debug.Log("Successfully showed a Mobage Cross Promotion!");
					break;
				
				case Mobage.DismissableAPIStatus.DismissableAPIStatusError:
				case Mobage.DismissableAPIStatus.DismissableAPIStatusDismiss:
					Debug.Log("Did not show a Mobage Cross Promotion for one reason or another.");
					
					if (error != null)
					{
						Log.Error("Show Promotions Error: " + error);
					}
					
					if (fallBackToFyber)
					{
						Singleton<FyberManager>.Instance.ShowInterstitial();
					}
					break;
			}
		});
    }

	private static void UsePlacement(string trackingId, string placement)
	{
		OtherLevelsSDK.UsePlacement(trackingId, placement);
	
		CookiePolicyFixer.FixCookiePolicy();
	}
	
	public static void ShowPostCinematicInterstitial ()
	{
		// Don't show the ad if we haven't gotten WWW
		Singleton<StartupManager>.Instance.Callback(() => {   
			
			// workaround for .looping cinematic getting called after a mission 
			// does not fill out properly because of the post mission interstitial
			
			if (Singleton<UserProfileManager>.Instance.UserProfile.
				StarsEarnedForMission(Constants.tutMissionId) != 0)
			{
                // Reached only when the tutorial mission has stars. This callback is registered on
                // every call and is not gated by the session flag below, and it never falls back.
                ShowInterstitial(false);
			}
			
		});

		
		// Only show once per session
	    if (!hasShownPostMissionInterstitial)
	    {
			Debug.Log("OL register LoginCompleteCallback");
			// The flag is set only when this login callback runs, so it gates only calls made
			// after that point.
			Singleton<StartupManager>.Instance.LoginCompleteCallback(() => {
					
				Debug.Log("OL App_Open_Placement");
				hasShownPostMissionInterstitial = true;
				UsePlacement(string.Empty, "App Open");
				Singleton<OLProfileRefresher>.Instance.InterstitialShown ();
			});

	    } else {
			Debug.Log("Not showing Post Mission interstitial because we've already shown one");
    	}
	}

    public static void ShowPostMissionInterstitial(bool successful, int missionID) {
		string placement = string.Empty;
		
		// Successful missions map to placements by mission ID, while a failure maps only mission
		// 1005; a failed 1010, for example, gets no placement.
		if (successful)
		{
			if (missionID == Constants.tutMissionId) 			// tutorial
			{
				placement = "Placement 5";
			}
			else if (missionID == 1005) 	// mission 5
			{
				placement = "Placement 1";
			}
			else if (missionID == 1010) 	// mission 10
			{
				placement = "Placement 2";
			}
		}
		else
		{
			if (missionID == 1005)			// mission 5
			{
				placement = "Placement 3";
			}
		}
		
		if ( placement != string.Empty )
		{
			Debug.Log("OL " + placement);
			UsePlacement(string.Empty, placement);
			Singleton<OLProfileRefresher>.Instance.InterstitialShown ();
	   } else if (!firstRun && missionCounter % 2 == 1) {
            ShowInterstitial(true);
    	}
    	missionCounter++;
	}
	
	public static void ShowStoreLaunchInterstitial()
	{
		Debug.Log("OL ShowStoreLaunchInterstitial");
		UsePlacement(string.Empty, "Store Launch");
		Singleton<OLProfileRefresher>.Instance.InterstitialShown ();
	}
	
	public static void ShowCharacterInterstitial ()
	{
		Debug.Log("OL ShowCharacterInterstitial");
		UsePlacement(string.Empty, "Placement 4");
		Singleton<OLProfileRefresher>.Instance.InterstitialShown ();
	}
}
