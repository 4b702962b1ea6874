// Plain stand-in of the SponsorPay (Fyber) plug-in: they keep what they are given and answer not available where asked.
// Offer wall, videos and interstitials are not available: requests answer false on the next frame, launches only log.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SponsorPay
{
	public delegate void BrandEngageRequestResponseReceivedHandler(bool offersAvailable);
	public delegate void BrandEngageRequestErrorReceivedHandler(string message);
	public delegate void BrandEngageResultHandler(string message);
	public delegate void NativeExceptionReceivedHandler(string message);
	public delegate void OfferWallResultHandler(string message);
	public delegate void InterstitialRequestResponseReceivedHandler(bool offersAvailable);
	public delegate void InterstitialRequestErrorReceivedHandler(string message);
	public delegate void InterstitialStatusCloseHandler(string message);
	public delegate void InterstitialStatusErrorHandler(string message);

	public class SponsorPayPlugin
	{
		public event BrandEngageRequestResponseReceivedHandler OnBrandEngageRequestResponseReceived;
		public event BrandEngageRequestErrorReceivedHandler OnBrandEngageRequestErrorReceived;
		public event BrandEngageResultHandler OnBrandEngageResultReceived;
		public event NativeExceptionReceivedHandler OnNativeExceptionReceived;
		public event OfferWallResultHandler OnOfferWallResultReceived;
		public event InterstitialRequestResponseReceivedHandler OnInterstitialRequestResponseReceived;
		public event InterstitialRequestErrorReceivedHandler OnInterstitialRequestErrorReceived;
		public event InterstitialStatusCloseHandler OnInterstitialStatusCloseReceived;
		public event InterstitialStatusErrorHandler OnInterstitialStatusErrorReceived;

		/// <summary>Parameters added for the next requests.</summary>
		public Dictionary<string, string> Parameters { get; private set; }

		// Answers wait for the next frame, as the native side answers through a message to the behaviour.
		readonly List<Action> answers = new List<Action>();

		public SponsorPayPlugin()
		{
			Parameters = new Dictionary<string, string>();
		}

		/// <summary>
		/// Builds a token from appId and userId alone and ignores securityToken; the SponsorPay
		/// plug-in passes all three to its native SDK.
		/// </summary>
		public string Start(string appId, string userId, string securityToken)
		{
			return "credentials-" + appId + "-" + userId;
		}

		public void AddParameters(Dictionary<string, string> parameters)
		{
			foreach (var p in parameters) Parameters[p.Key] = p.Value;
		}

		public void RemoveAllParameters()
		{
			Parameters.Clear();
		}

		public void LaunchOfferWall(string credentialsToken, string currencyName)
		{
			Debug.Log("SponsorPay stand-in: offer wall (" + currencyName + ") is not available");
		}

		/// <summary>
		/// Here this and RequestInterstitialAds always answer false a frame later; the SponsorPay
		/// plug-in reports the offers its service actually has.
		/// </summary>
		public void RequestBrandEngageOffers(string credentialsToken, string currencyName, bool queryVCS, string currencyId)
		{
			answers.Add(() => { if (OnBrandEngageRequestResponseReceived != null) OnBrandEngageRequestResponseReceived(false); });
		}

		public void StartBrandEngage()
		{
			Debug.Log("SponsorPay stand-in: no video offer is available");
		}

		public void RequestInterstitialAds(string credentialsToken)
		{
			answers.Add(() => { if (OnInterstitialRequestResponseReceived != null) OnInterstitialRequestResponseReceived(false); });
		}

		public void ShowInterstitialAd()
		{
			Debug.Log("SponsorPay stand-in: no interstitial is available");
		}

		internal void DeliverAnswers()
		{
			Action[] due = answers.ToArray();
			answers.Clear();
			foreach (Action answer in due) answer();
		}
	}
}

public class SponsorPayPluginMonoBehaviour : MonoBehaviour
{
	public static SponsorPay.SponsorPayPlugin PluginInstance;

	void Awake()
	{
		PluginInstance = new SponsorPay.SponsorPayPlugin();
	}

	void Update()
	{
		if (PluginInstance != null) PluginInstance.DeliverAnswers();
	}
}
