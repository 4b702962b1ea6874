/*
 * Schedules the data model's local notifications when the app pauses and cancels them when it
 * resumes. Start runs the resume path once, so notifications left from an earlier session are
 * cancelled at launch. Scheduled ids are saved in PlayerPrefs so the resume path can still find
 * them after a restart.
 */
using System.Collections.Generic;
using ThriftDataModel;
using UnityEngine;

/// <summary>
/// Local notifier.
/// Schedules and cancels local notifications
/// </summary>
public class LocalNotifier : Singleton<LocalNotifier>
{
	void Start()
	{
		OnApplicationPause(false);
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		DataModel dataModel = DataModelManager.Instance.DataModel;
		// With no data model loaded, nothing is scheduled; cancelling needs none.
		if(pauseStatus && (dataModel == null || dataModel.LocalNotifications == null))
			return;
		if(pauseStatus)
		{
			Log.Debug("LocalNotifier - pausing game");
			List<int> notificationIds = new List<int>();
			foreach(LocalNotification notification in dataModel.LocalNotifications)
			{
				Log.Debug("LocalNotifier - scheduling notification - game:Transformers: Age of Extinction description:" + notification.Description + " time:" + notification.TimeAfterLastPlay + " minutes");
				// TimeAfterLastPlay is in minutes; times 60 gives seconds, so 30 becomes 1800.
				int notificationId = ELANManager.SendNotification("Transformers: Age of Extinction", notification.Description, notification.TimeAfterLastPlay * 60);
				notificationIds.Add(notificationId);
				// The saved array is rewritten after each notification, so it holds every id
				// scheduled so far.
				PlayerPrefsX.SetIntArray(Constants.PlayerPrefKeys.ScheduledNotifications, notificationIds.ToArray());
			}
		}
		else
		{
			Log.Debug("LocalNotifier - cancelling notifications");
			int[] notifications = PlayerPrefsX.GetIntArray(Constants.PlayerPrefKeys.ScheduledNotifications);
			foreach(int note in notifications)	
				ELANManager.CancelLocalNotification(note);
			// After each saved id is cancelled, all notifications are cancelled as well.
			ELANManager.CancelAllNotifications();
		}
	}	
}
