/*
 * Shows the current news popup once per news version, after startup finishes, and hides it on
 * request. The shown version is saved in PlayerPrefs, and IsNewsAvailable compares against it.
 */
using System;
using UnityEngine;

using ThriftDataModel;
using static PopupController;

public class NewsPopupHelper
{
	private static NewsSceneModel currentModel;
    public static void ShowNewsPopup( Action OnClose = null)
    {
		Singleton<StartupManager>.Instance.Callback(() => 
		{
			if( Singleton<DataModelManager>.Instance.DataModel.News == null )
			{
		        Debug.LogWarning("News Data Loading Failed.");
				
		        return;
			}
			
			if( !IsNewsAvailable() )
			{
				return;
			}

	        // The version is saved before the popup opens, so later calls for the same version
	        // stop at the availability check.
	        News news = Singleton<DataModelManager>.Instance.DataModel.GetCurrentNews();
	        // Set that the news popup was shown
	        PlayerPrefs.SetInt(Constants.PlayerPrefKeys.NewsVersion, (int)news.Version );
	        PlayerPrefs.Save();   
			
			NewsSceneModel sceneModel = new NewsSceneModel(news.LinkUrl, OnClose);
			PopupController.PopupManager.Show( sceneModel );
			
			Singleton<FyberManager>.Instance.CancelShowInterstitial();
			
			currentModel = sceneModel;
		});
    }
    public static void HideNewsPopup()
    {
		if( currentModel != null )
			PopupController.PopupManager.Hide( currentModel );
    }
	
	public static bool IsNewsAvailable()
	{
		int currentVersion = 0;
        News news = Singleton<DataModelManager>.Instance.DataModel.GetCurrentNews();
		if( PlayerPrefs.HasKey( Constants.PlayerPrefKeys.NewsVersion ) )
		{
			currentVersion = PlayerPrefs.GetInt(Constants.PlayerPrefKeys.NewsVersion);
			if(news.Version == currentVersion)
			{
				return false;
			}
		}
		// A stored 3 with current version 4, or no stored key at all, both give true.
		return true;
	}
}
