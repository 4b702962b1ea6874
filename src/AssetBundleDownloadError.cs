/*
 * Shows at most one asset-bundle download error popup at a time. ShowAssetBundleDownloadErrorPopup
 * sets a flag and starts a coroutine that waits three seconds and then opens a one-button popup
 * built from an ErrorCode. The button's callback, Retry, clears the flag so a later error can show
 * again. Every read and write of the flag happens under a lock on lockObject.
 */
using System;
using System.Collections;
using UnityEngine;

public class AssetBundleDownloadError : Singleton<AssetBundleDownloadError>
{
	/// <summary>
	/// The private constructors allow instances only from inside this class; the static constructor
	/// builds the two shared codes, each holding a popup title, message and button label.
	/// </summary>
	public class ErrorCode
	{
		public static AssetBundleDownloadError.ErrorCode CONNECTION_ERROR
		{
			get;
			private set;
		}

		public static AssetBundleDownloadError.ErrorCode IO_EXCEPTION
		{
			get;
			private set;
		}

		public string title
		{
			get;
			private set;
		}

		public string message
		{
			get;
			private set;
		}

		public string buttonTitle
		{
			get;
			private set;
		}

		static ErrorCode()
		{
			AssetBundleDownloadError.ErrorCode.CONNECTION_ERROR = new AssetBundleDownloadError.ErrorCode("Connection Error", "Ensure that you have a stable internet connection", "Retry");
			AssetBundleDownloadError.ErrorCode.IO_EXCEPTION = new AssetBundleDownloadError.ErrorCode("Storage is full", "Not enough available storage. Please free some space to continue", "Ok");
		}

		private ErrorCode()
		{
		}

		private ErrorCode(string errorTitle, string errorMessage, string errorButtonTitle)
		{
			this.title = errorTitle;
			this.message = errorMessage;
			this.buttonTitle = errorButtonTitle;
		}
	}

	private bool _showingErrorPopup;

	private object lockObject = new UnityEngine.Object();

	public bool showingErrorPopup
	{
		get
		{
			object obj = this.lockObject;
			bool result;
			lock (obj)
			{
				result = this._showingErrorPopup;
			}
			return result;
		}
	}

	public void ShowAssetBundleDownloadErrorPopup(AssetBundleDownloadError.ErrorCode errorCode)
	{
		object obj = this.lockObject;
		lock (obj)
		{
			if (this._showingErrorPopup)
			{
				UnityEngine.Debug.LogWarning("AssetBundleDownloadError.ShowAssetBundleDownloadErrorPopup() - Not going to show error popup, already showing");
			}
			else
			{
				// Skipped calls leave the flag false, so a later error can still show once other
				// popups close.
				if (PopupManager.PopupCount > 0)
				{
					UnityEngine.Debug.LogWarning("AssetBundleDownloadError.ShowAssetBundleDownloadErrorPopup() - Not going to show error popup, popups showing:" + PopupManager.PopupCount);
				}
				else
				{
					UnityEngine.Debug.LogWarning("AssetBundleDownloadError.ShowAssetBundleDownloadErrorPopup() - Showing network error popup");
					// The flag is set before the delay starts, so calls arriving during those
					// three seconds are also rejected.
					this._showingErrorPopup = true;
					base.StartCoroutine(this.DelayedShowPopup(3f, errorCode));
				}
			}
		}
	}

	private IEnumerator DelayedShowPopup(float waitForSeconds, AssetBundleDownloadError.ErrorCode errorCode)
	{
		yield return new WaitForSeconds(waitForSeconds);
		// Both codes, including the one labelled "Ok", wire their button to Retry, which only
		// clears the flag and does not restart any download.
		StandardPopupDataModel dm = StandardPopupDataModel.One(errorCode.title, errorCode.message, errorCode.buttonTitle, new Action(this.Retry), StandardPopupDataModel.StandarPopupType.Normal);
		PopupManager.Show(dm);
		yield break;
	}

	private void Retry()
	{
		object obj = this.lockObject;
		lock (obj)
		{
			this._showingErrorPopup = false;
		}
	}
}
