/*
 * Counts down from a number of seconds in a coroutine run on the caller MonoBehaviour. On each
 * tick it passes the formatted remaining time to OnInterval, and at the end it calls OnComplete.
 * Start, Restart and Stop all act on the one stored iterator. Remaining time is kept in the
 * instance, so Start after Stop resumes rather than resets.
 */
using System;
using System.Collections;
using UnityEngine;

public class Countdown
{
	public enum Format
	{
		IncludeHMS,
		JustColons,
		UseTimeUtility,
	}

	private static int numCountdowns;
	
	
	public float seconds;
	
	public float interval = 1f;
	
	public Action<string> OnInterval; // Returns Remaining Time
	public Action OnComplete;
	
	public Format format;
	
	private MonoBehaviour caller;
	
	private float timeRemaining;
	private IEnumerator coroutine;
	
	private int countdownIndex;
	
	
	public Countdown(float seconds, Format format, MonoBehaviour caller, Action<string> OnInterval, Action OnComplete)
	{
		this.seconds = seconds;
		this.timeRemaining = seconds;
		this.format = format;
		
		this.caller = caller;
		
		this.OnInterval = OnInterval;
		this.OnComplete = OnComplete;
		
		// Static count across all countdowns, used only to number this one in the log.
		++numCountdowns;
		this.countdownIndex = Countdown.numCountdowns;
		
		Debug.Log( "creating countdown " + countdownIndex + " for " + seconds + " seconds" );
	}
	
	/// <summary>
	/// A 90-minute TimeSpan becomes 5400 seconds.
	/// </summary>
	public Countdown(TimeSpan timeSpan, Format format, MonoBehaviour caller, Action<string> OnInterval, Action OnComplete) : this((float)timeSpan.TotalSeconds, format, caller, OnInterval, OnComplete) {}
	
	public Countdown Start()
	{
		coroutine = CountdownTimer();
		caller.StartCoroutine(coroutine);
		
		return this;
	}
	
	/// <summary>
	/// Start alone does not stop an earlier coroutine; this stops it and resets the remaining time
	/// to seconds first.
	/// </summary>
	public Countdown Restart()
	{
		if (coroutine != null)
			caller.StopCoroutine(coroutine);
		timeRemaining = seconds;
		return Start();
	}
	
	public void Stop()
	{
		caller.StopCoroutine(coroutine);
	}
	
	
	IEnumerator CountdownTimer ()
	{
		if (timeRemaining > 0)
		{
			// Each wait is one real second whatever interval is. With 3 seconds and interval 1,
			// ticks show 3, 2, 1 and 0 before completion. A start value of zero or less goes
			// straight to completion.
			while (timeRemaining >= 0)
			{
				NotifyOnInterval();
				
				yield return new WaitForSeconds(1f);
				
				timeRemaining -= interval;
			}
		}
		
		NotifyOnComplete();
	}
	
	void NotifyOnInterval ()
	{
		string timeStr = string.Empty;
		
		// The parts come from whole seconds: 3725 gives 5 s, 2 min and 1 h, shown as "01:02:05"
		// with JustColons and "1h 2m 5s" with IncludeHMS.
		int seconds = (int)timeRemaining % 60;
		int minutes = (int)(timeRemaining / 60) % 60;
		int hours = (int)(timeRemaining / 3600) % 60;
		
		switch (format)
		{
		case Format.JustColons:
			timeStr = hours.ToString("D2") + ":" + minutes.ToString("D2") + ":" + seconds.ToString("D2");
			break;
		case Format.IncludeHMS:
			if (hours <= 0 && minutes <= 0)
			{
				timeStr = seconds.ToString() + "s";
			}
			else if (hours <= 0)
			{
				timeStr = minutes.ToString() + "m " + seconds.ToString() + "s";
			}
			else
			{
				timeStr = hours.ToString() + "h " + minutes.ToString() + "m " + seconds.ToString() + "s";
			}
			break;
		case Format.UseTimeUtility:
			timeStr = TimeUtility.FormatTimeRemaining(new TimeSpan(0, 0, (int)timeRemaining));
			break;
		}
		
		// OnInterval is called without a null check, unlike OnComplete, so it must be set.
		OnInterval(timeStr);
	}
	
	void NotifyOnComplete ()
	{
		if (OnComplete != null)
			OnComplete();
	}
}
