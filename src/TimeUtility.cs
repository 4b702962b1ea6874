using UnityEngine;
using System;

/// <summary>
/// Millisecond timestamps here count from the Unix epoch.
/// </summary>
public static class TimeUtility {

	static DateTime epochTime = new DateTime(1970,1,1,0,0,0);
	static long serverDelta;
	public static long DayInMilliseconds = 86400000;

	/// <summary>
	/// The local device timestamp. Should not be used outside of SetServerTime
	/// </summary>
	/// <value>
	/// The device timestamp in milliseconds.
	/// </value>
	public static long DeviceTs {
		get {
			return (long)(DateTime.UtcNow - epochTime).TotalMilliseconds;
		}
	}
	
	/// <summary>
	/// Called to set the server time.
	/// </summary>
	/// <param name='serverTs'>
	/// The server timestamp in milliseconds.
	/// </param>
	public static void SetServerTime(long serverTs) {
		// Only the offset is stored, so ServerTs keeps advancing with the device clock. Before
		// this is first called the offset is 0. Example: server 1,000,500 and device 1,000,000
		// give 500.
		serverDelta = serverTs - DeviceTs;
	}
	
	/// <summary>
	/// The server timestamp in milliseconds.
	/// </summary>
	public static long ServerTs {
		get {
			return DeviceTs + serverDelta;
		}
	}
	
	/// <summary>
	/// The server DataTime. 
	/// </summary>
	public static DateTime ServerDateTime {
		get {
			return ConvertServerTimeToDateTime (ServerTs);
		}
	}

	/// <summary>
	/// Converts the server time to DateTime.
	/// </summary>
	/// <returns>
	/// The converted date time.
	/// </returns>
	/// <param name='time'>
	/// Milliseconds.
	/// </param>
	public static DateTime ConvertServerTimeToDateTime (long time)
	{
		// The result holds UTC time but has DateTimeKind.Unspecified.
		return epochTime + TimeSpan.FromMilliseconds(time);
	}
	
	/// <summary>
	/// Convert input date string remove double quote to avoid DateTime parsing exception in WP and Safari browser.
	/// </summary>
	/// <returns>The converted time format.</returns>
	/// <param name="date">String formatted date.</param>
	public static string ConvertToValidFormat (string date)
	{
		// Null becomes empty. Each quote becomes a space, so the length stays the same.
		return (date != null) ? date.Replace("\"", " ") : string.Empty;
	}
	
	/// <summary>
	/// Smarts the formatted time difference returning a human readable string.
	/// </summary>
	/// <returns>The formatted time difference.</returns>
	/// <param name='end'>
	/// End as a string.
	/// </param>
	public static string SmartFormattedTimeRemaining(string end)
	{
		end = ConvertToValidFormat(end);

		DateTime endTime;
		bool isEndParsed = DateTime.TryParse(end, out endTime);
		if(!isEndParsed) {
			return null;	
		}
		
		// An end that has already passed gives null. An end equal to now goes on and yields an
		// empty string.
		if(endTime.CompareTo(ServerDateTime) < 0) {
			return null;
		}
		
		TimeSpan difference = endTime - ServerDateTime;
		return FormatTimeRemaining(difference);
	}

	/// <summary>
	/// Shows at most two units and drops the smaller ones: 2 days 5 hours 10 minutes gives "2d 5h",
	/// and 45 days gives "45d". Zero, negative or sub-second spans give an empty string.
	/// </summary>
	public static string FormatTimeRemaining(TimeSpan difference){
		// Time Span Days: Only highest value will print
		if(difference.Days > 30) {
			//Monthly
			return difference.Days + "d";
		} 
		// Time Span Days: Two or less values will print
		else if(difference.Days > 0) {
			return difference.Days + "d " + difference.Hours + "h";
		}
		// Time Span Hours: Two or less values will print
		else if(difference.Hours > 0) {
			return difference.Hours + "h " + difference.Minutes + "m";
		}
		// Time Span Minutes: Two or less values will print
		else if(difference.Minutes > 0) {
			return difference.Minutes + "m " + difference.Seconds + "s";
		}	
		// Time Span Seconds: Only highest value will print
		else if(difference.Seconds > 0) {
			return difference.Seconds + "s";
		}
		
		UnityEngine.Debug.LogWarning("Time remaining is a negative number");
		return string.Empty;
	}

	/// <summary>
	/// Calculates the server time less the given time stamp returning the result.
	/// </summary>
	/// <returns>The time difference from server.</returns>
	/// <param name='timeStamp'>
	/// Time stamp.
	/// </param>
	public static TimeSpan TimeDifferenceFromServer(string timeStamp) {
		DateTime timeStampDateTime;
		bool isParsed = DateTime.TryParse (timeStamp, out timeStampDateTime);
		if (!isParsed) {
			// An unparseable stamp gives zero, the same as a stamp equal to server time. A
			// positive result means the stamp is in the past.
			return new TimeSpan(0);
		}
		
		TimeSpan result = ServerDateTime - timeStampDateTime;
	
		return result;
	}
	
	/// <summary>
	/// Returns true, if CurrentTime is within startAt and endAt.
	/// If the endAt date is not specified, returns false.
	/// </summary>
	/// <returns><c>true</c>, if current time with end date within range was ised, <c>false</c> otherwise.</returns>
	/// <param name="startAt">Start at.</param>
	/// <param name="endAt">End at.</param>
	public static bool IsCurrentTimeWithEndDateWithinRange(string startAt, string endAt) {
		// A missing end gives false here, even though IsCurrentTimeWithinRange treats it as
		// open-ended.
		if (string.IsNullOrEmpty(endAt)) {
			return false;
		}
		return IsCurrentTimeWithinRange(startAt, endAt);
	}
	
	/// <summary>
	/// Determines whether current time is within start and end time.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is current time within range the specified startAt endAt; otherwise, <c>false</c>.
	/// </returns>
	/// <param name='startAt'>
	/// If infinity set to null or empty
	/// </param>
	/// <param name='endAt'>
	/// If infinity set to null or empty
	/// </param>
	public static bool IsCurrentTimeWithinRange(string startAt, string endAt) {
		bool result = false;
		startAt = ConvertToValidFormat(startAt);
		endAt = ConvertToValidFormat(endAt);

        DateTime start, end;
        bool isStartParsed = DateTime.TryParse(startAt, out start);
        bool isEndParsed = DateTime.TryParse(endAt, out end);

        if (isStartParsed && isEndParsed)
        {
            // Start is inclusive and end is exclusive.
            if (start.CompareTo(ServerDateTime) <= 0 && end.CompareTo(ServerDateTime) > 0)
            {
                result = true;
            }
        }
        else if (string.IsNullOrEmpty(startAt) && !string.IsNullOrEmpty(endAt))
        {
            if (end.CompareTo(ServerDateTime) > 0)
            {
                result = true;
            }
        }
        else if (!string.IsNullOrEmpty(startAt) && string.IsNullOrEmpty(endAt))
        {
            if (start.CompareTo(ServerDateTime) <= 0)
            {
                result = true;
            }
        }
        else if (string.IsNullOrEmpty(startAt) && string.IsNullOrEmpty(endAt))
        {
            result = true;
        }
        else
        {
            // This is reached only when both strings are non-empty and at least one fails to
            // parse.
            Log.Warning("Gacha dates are not in the right format");
        }
		return result;
	}
}
