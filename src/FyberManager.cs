/*
 * Wraps the SponsorPay plugin to show offer walls, rewarded videos and interstitials. Start adds
 * the plugin behaviour, then waits for the startup manager's callback. There it starts the plugin
 * with the user id, keeps the returned token, and hooks handlers that record video availability,
 * report ad completion and refresh the user profile. Finally it sets initialized, which
 * ShowOfferWall and ShowInterstitialInternal wait on. Video availability lives in shared flags
 * chosen by currentType: a check either answers from a cached true or sends a request and clears
 * the flags, and the response handler fills them in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ThriftProtocol;
using UnityEngine;

/// <summary>
/// Fyber Manager.
/// Handles presenting Fyber Offer Walls and Videos
/// </summary>
public class FyberManager : Singleton<FyberManager>
{
	public enum AdType
	{
		interstitial,
		video,
		offerwall
	}

	public enum CurrencyType {
		Energon,
		CC,
		Unknown = -1
	}
	
	SponsorPay.SponsorPayPlugin pluginInstance;
	/// <summary>
	/// Unknown until the first availability check; decides which flag the response handler sets.
	/// </summary>
	CurrencyType currentType = CurrencyType.Unknown;
	/// <summary>
	/// Blocks a second ShowOfferWall while one is open; cleared one frame after the offer wall
	/// result arrives.
	/// </summary>
	private bool offerWallShowing = false;

	void Start()
	{
		gameObject.AddComponent<SponsorPayPluginMonoBehaviour>();
		// Plugin setup waits for this callback and reads the session's profile uid at that moment.
		Singleton<StartupManager>.Instance.Callback(() =>
		{
			pluginInstance = SponsorPayPluginMonoBehaviour.PluginInstance;
			string userId = Singleton<SessionManager>.Instance.mobageUserProfile.uid;

			SponsorPayPluginMonoBehaviour.PluginInstance.OnNativeExceptionReceived += exceptionMessage =>
			{
				Debug.LogError(exceptionMessage);
			};

			System.Collections.Generic.Dictionary<string, string> adParams = new System.Collections.Generic.Dictionary<string, string>(){
				{"pub0", AppConfig.specName}
			};
			
			// Add analytics params
			pluginInstance.AddParameters(adParams);
			
			// Fix cookie policy
			CookiePolicyFixer.FixCookiePolicy();
			
			// The token from Start is passed to every later request and launch.
			token = pluginInstance.Start (AppConfig.fyberAscAppID, userId, AppConfig.fyberAscSecretKey);
			pluginInstance.OnBrandEngageRequestResponseReceived += offersAvailable =>
			{
				// The result lands in the flag for the currency last requested; with Unknown
				// neither flag changes, but videoResponseReceived is still set.
				switch(currentType)
				{
				case CurrencyType.Energon:
					videoAvailableEnergon = offersAvailable;
					break;
				case CurrencyType.CC:
					videoAvailableCC = offersAvailable;
					break;
				}
				videoResponseReceived = true;
				Log.Debug("Video Offers: " + offersAvailable);
			};

			SponsorPayPluginMonoBehaviour.PluginInstance.OnBrandEngageRequestErrorReceived += errorMessage =>
			{
				
				// The error path clears the flag but leaves videoResponseReceived unchanged.
				switch(currentType)
				{
				case CurrencyType.Energon:
					videoAvailableEnergon = false;
					break;
				case CurrencyType.CC:
					videoAvailableCC = false;
					break;
				}
				Debug.LogError(errorMessage);
			};

			pluginInstance.OnOfferWallResultReceived += message => {
				TF2Analytics.Instance.AdComplete(AdType.offerwall);
				StartCoroutine( RefreshUserProfile() );
				StartCoroutine(ResetOfferWall());
				Debug.Log("Offer Wall Result: " + message);
			}; 
			
			pluginInstance.OnBrandEngageResultReceived += message => {
				Debug.Log("Brand Engage (video ad) Result: " + message); 

				TF2Analytics.Instance.AdComplete(AdType.video);
				StartCoroutine( RefreshUserProfile() );
				
				// On brand engage result, make sure we immediately
				// create a new request in case we re-watch
				switch(currentType)
				{
				case CurrencyType.Energon:
					RequestEnergonVideo();
					break;
				case CurrencyType.CC:
					RequestCyberCreditsVideo();
					break;
				}
			}; 
			
			pluginInstance.OnInterstitialStatusCloseReceived += message => {
				TF2Analytics.Instance.AdComplete(AdType.interstitial);
			};
			
			pluginInstance.OnInterstitialStatusErrorReceived += errorMessage => {
				Debug.LogError(errorMessage);
			};
		
			initialized = true;

			Log.Debug("Initialization of SponsorFyber completed");
		});
	}

	IEnumerator RefreshUserProfile()
	{
		// Waits 1.5 seconds before asking for the refreshed profile.
		yield return new WaitForSeconds(1.5f);
		GetRequest request = new GetRequest();
		Singleton<SessionManager>.Instance.RefreshUserProfile(request, delegate(Error error, UserProfileResponse response)
		{
			if (error != null) {
				Debug.Log(string.Format("Error while refreshing user profile: {0}", error));
			}
            else
            {
				Debug.Log("Game UnPaused: User Profile Refreshed");
			}

		});
	}

	IEnumerator ResetOfferWall()
	{
		// Yielding 0 resumes on the next frame, so the flag clears one frame after the result.
		yield return 0;
		offerWallShowing = false;
	}

	public IEnumerator ShowOfferWall()
	{
		// Must run as a coroutine; it yields each frame until Start's callback sets initialized.
		while (!initialized)
			yield return null;

		if( offerWallShowing )
			yield break;

		offerWallShowing = true;

		// Remove current pub1 param
		pluginInstance.RemoveAllParameters();

		System.Collections.Generic.Dictionary<string, string> adParams = new System.Collections.Generic.Dictionary<string, string>(){
			{"pub0", AppConfig.specName}
		};

		// Add analytics params
		pluginInstance.AddParameters(adParams);
		
		// Fix cookie policy
		CookiePolicyFixer.FixCookiePolicy();
		
		SponsorPayPluginMonoBehaviour.PluginInstance.LaunchOfferWall(token, "Cyber Credits");
	}
	
	void RequestEnergonVideo()
	{
		// Existing parameters are not removed first here, unlike the Cyber Credits request.
		System.Collections.Generic.Dictionary<string, string> pub1 = new System.Collections.Generic.Dictionary<string, string>(){
			{"pub0", AppConfig.specName},
			{"pub1", "energon"}

		};
		
		// Just add the parameters; as custom_cursor typically has parameters the RemoveAllParameters is not called
		pluginInstance.AddParameters(pub1);

		// Fix cookie policy
		CookiePolicyFixer.FixCookiePolicy();

		SponsorPayPluginMonoBehaviour.PluginInstance.RequestBrandEngageOffers(token, "Energon", false, "energon");
	}
	
	void RequestCyberCreditsVideo()
	{
		// Remove current pub1 param
		pluginInstance.RemoveAllParameters();
		
		System.Collections.Generic.Dictionary<string, string> pub1 = new System.Collections.Generic.Dictionary<string, string>(){
			{"pub0", AppConfig.specName},
		};
		
		pluginInstance.AddParameters(pub1);

		// Fix cookie policy
		CookiePolicyFixer.FixCookiePolicy();

		SponsorPayPluginMonoBehaviour.PluginInstance.RequestBrandEngageOffers(token, "Cyber Credits", false, "cyber_credits");
	}
	
	/// <summary>
	/// Example: the first call with Energon passes the guard (currentType is Unknown), sets
	/// Energon, sends a request, clears the flags and returns false. Calls before the response
	/// return false at the guard. Once the handler sets videoResponseReceived and a true flag, the
	/// next call returns true. A true result leaves the flags as they are.
	/// </summary>
	public bool CheckVideoAvailablility(CurrencyType type)
	{
		// Fix cookie policy
		CookiePolicyFixer.FixCookiePolicy();

		// If we haven't received a valid response and we're not checking for the current, return false
		if( !videoResponseReceived && currentType != CurrencyType.Unknown)
			return false;
		
		currentType = type;
		switch(currentType)
		{
		case CurrencyType.Energon:
			if(videoAvailableEnergon)
				return true;
			RequestEnergonVideo();
			break;
		case CurrencyType.CC:
			if(videoAvailableCC)
				return true;
			RequestCyberCreditsVideo();
			break;
		}
		
		// Reached only after a new request is sent or when the type matches no case; clearing here
		// means the next read sees the value the response handler sets.
		videoResponseReceived = false;
		videoAvailableEnergon = false;
		videoAvailableCC = false;
		
		return false;
	}
	
	/// <summary>
	/// Set by CheckVideoAvailablilityAsync before the coroutine starts, and read by it.
	/// </summary>
	CurrencyType checkVideoAvailabilityCurrencyType;
	System.Action<bool> checkVideoAvailabilityCallback;
	
	private bool videoResponseReceived = false;
	private bool videoAvailableEnergon = false;
	private bool videoAvailableCC = false;
	
	IEnumerator CheckVideoAvailabilityAsyncInternal()
	{
		// Reports false at once if a request for another currency is still pending.
		if(!videoResponseReceived && currentType != checkVideoAvailabilityCurrencyType && currentType != CurrencyType.Unknown)
		{
			checkVideoAvailabilityCallback(false);
			yield break;
		}
		// Polls once per frame; after the first call sends a request, later calls stop at the
		// guard until the response handler sets videoResponseReceived.
		do
		{
			CheckVideoAvailablility(checkVideoAvailabilityCurrencyType);
			yield return null;
		}while(!videoResponseReceived);
		
		// The final call reads the flag the response just filled.
		bool available = CheckVideoAvailablility(checkVideoAvailabilityCurrencyType);
        // CancelCheckVideoAvailabilityAsync stops the coroutine before clearing this, so a
        // cancelled check does not reach this call.
        checkVideoAvailabilityCallback(available);
	}

    public void CheckVideoAvailablilityAsync(CurrencyType type, System.Action<bool> callback)
	{
		Debug.Log("CheckVideoAvailablilityAsync");
		checkVideoAvailabilityCurrencyType = type;
        checkVideoAvailabilityCallback = callback;
        // Started by name, so StopCoroutine with the same string can stop it.
        StartCoroutine("CheckVideoAvailabilityAsyncInternal");
    }
    
    public void CancelCheckVideoAvailabilityAsync() {
        StopCoroutine("CheckVideoAvailabilityAsyncInternal");
        checkVideoAvailabilityCallback = null;
    }

	public void AddVideoResultCallback(SponsorPay.BrandEngageResultHandler callback)
	{
		// Subscribes directly on the plugin instance; remove it with the same delegate through
		// RemoveVideoResultCallback.
		SponsorPayPluginMonoBehaviour.PluginInstance.OnBrandEngageResultReceived += callback;
	}

	public void RemoveVideoResultCallback(SponsorPay.BrandEngageResultHandler callback)
	{
		SponsorPayPluginMonoBehaviour.PluginInstance.OnBrandEngageResultReceived -= callback;
	}

	public void ShowVideo()
	{
		// Does not consult initialized or the availability flags.
		SponsorPayPluginMonoBehaviour.PluginInstance.StartBrandEngage();
	}
	
	private bool initialized = false;
	/// <summary>
	/// Ensures the interstitial request handlers are subscribed only once, on the first show.
	/// </summary>
	private bool interstitialHandlersAdded = false;
	private string token;
	
	/// <summary>
	/// CyberCredits Interstital (an actually a video )
	/// please note apparently "interstitial" means probably a "non video"
	/// interstitial ads. but we in fact use full screen video, not a image)
	/// </summary>
	public void ShowInterstitial()
	{
		StartCoroutine("ShowInterstitialInternal");
	}

	public void CancelShowInterstitial()
	{
		StopCoroutine("ShowInterstitialInternal");
	}

	IEnumerator ShowInterstitialInternal()
	{
		while(!initialized)
			yield return null;

		if (!interstitialHandlersAdded)
		{
			interstitialHandlersAdded = true;
			// AdComplete is reported as soon as offers are available, just before the ad is shown.
			SponsorPayPluginMonoBehaviour.PluginInstance.OnInterstitialRequestResponseReceived += offersAvailable => {
				if (offersAvailable) {
					TF2Analytics.Instance.AdComplete(AdType.interstitial);
					SponsorPayPluginMonoBehaviour.PluginInstance.ShowInterstitialAd();
				}
			}; 
			SponsorPayPluginMonoBehaviour.PluginInstance.OnInterstitialRequestErrorReceived += message => {
				Debug.LogError(message);
			}; 
		}
		
		// AdRequest is reported on every call, before the request goes out.
		TF2Analytics.Instance.AdRequest(AdType.interstitial);

		// Fix cookie policy
		CookiePolicyFixer.FixCookiePolicy();

		SponsorPayPluginMonoBehaviour.PluginInstance.RequestInterstitialAds(token);
	}
}
