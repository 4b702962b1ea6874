// Plain stand-in of the ELAN local-notification plug-in: they keep what they are given and answer not available where asked.
// Notifications are kept by id, nothing is shown.
using System.Collections.Generic;

public static class ELANManager
{
	public class Notification
	{
		public string Title;
		public string Message;
		public long DelaySeconds;
	}

	/// <summary>The notifications scheduled and not cancelled, by id.</summary>
	public static readonly Dictionary<int, Notification> Scheduled = new Dictionary<int, Notification>();

	static int lastId;

	public static int SendNotification(string title, string message, long delaySeconds)
	{
		lastId++;
		Scheduled[lastId] = new Notification { Title = title, Message = message, DelaySeconds = delaySeconds };
		return lastId;
	}

	public static void CancelLocalNotification(int id)
	{
		Scheduled.Remove(id);
	}

	public static void CancelAllNotifications()
	{
		Scheduled.Clear();
	}
}
