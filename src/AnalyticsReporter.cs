/*
 * Turns game events into JSON strings and passes them to the native Analytics.reportGameEvent
 * call. The dictionary overloads copy string pairs into JsonData and hand off to the JsonData
 * overloads. The two-argument JsonData overload builds a player-state object, lets the registered
 * callback fill it, and forwards to the three-argument overload. That overload serializes both
 * objects and makes the native call between a pushed and a popped JNI local frame.
 */
using System;
using System.Collections.Generic;
using LitJson;
using Mobage;
using UnityEngine;

public class AnalyticsReporter : Singleton<AnalyticsReporter> {
	public delegate JsonData AddPlayerStateDelegate(JsonData playerState);
	
	/// <summary>
	/// Holds a single callback; registering another replaces it.
	/// </summary>
	private AddPlayerStateDelegate addPlayerStateCallback = null;
	
	/************************************************************
	 * SINGLETON SETUP
	 ***********************************************************/
	
	// no additional setup required
	
	/************************************************************
	 * REGISTRATION POINT
	 ***********************************************************/
	
	public void RegisterAddPlayerStateCallback(AddPlayerStateDelegate addPlayerStateCB) {
		addPlayerStateCallback = addPlayerStateCB;
	}
	
	public void UnregisterAddPlayerStateCallback(AddPlayerStateDelegate addPlayerStateCB) {
		// Clears only when the same delegate is passed, so an unregister from an earlier owner
		// leaves a newer registration in place.
		if (addPlayerStateCallback == addPlayerStateCB) {
			addPlayerStateCallback = null;
		}
	}
	
	/************************************************************
	 * REPORT ANALYTICS
	 ***********************************************************/
	
	public void ReportGameEvent(string eventName) {
		// The cast selects the JsonData overload; the payload goes out as a null string, but
		// player state is still gathered.
		ReportGameEvent(eventName, (JsonData)null);
	}
	
	public void ReportGameEvent(string eventName, Dictionary<string, string> payloadData) {
		JsonData transformedPayload = new JsonData();
		// payloadData must not be null, or the foreach throws. Each value is stored as a JSON
		// string, so "3" stays the string "3", not a number.
		foreach(KeyValuePair<string, string> kvp in payloadData) {
			transformedPayload[kvp.Key] = kvp.Value;
		}
		ReportGameEvent(eventName, transformedPayload);
	}
	
	public void ReportGameEvent(string eventName, Dictionary<string, string> payloadData, Dictionary<string, string> playerState) {
		JsonData transformedPayload = new JsonData();
		foreach(KeyValuePair<string, string> kvp in payloadData) {
			transformedPayload[kvp.Key] = kvp.Value;
		}
		// This path skips the registered callback and sends the given state as is.
		JsonData transformedState = new JsonData();
		foreach(KeyValuePair<string, string> kvp in playerState) {
			transformedState[kvp.Key] = kvp.Value;
		}
		ReportGameEvent(eventName, transformedPayload, transformedState);
	}
	
	public void ReportGameEvent(string eventName, JsonData payloadData) {
		JsonData playerState = new JsonData();
		if (addPlayerStateCallback != null) {
			Log.Debug("Analytics - adding player state");
			// The callback's return value replaces the object, so a callback returning null sends
			// a null state string.
			playerState = addPlayerStateCallback(playerState);
		}
		ReportGameEvent(eventName, payloadData, playerState);
	}
	
	public void ReportGameEvent(string eventName, JsonData payloadData, JsonData playerState) {
		//from Mobage's example in the Analytics API marked as required for MultiThread War
		AndroidJNI.PushLocalFrame(0);
		
		// A null object becomes a null string rather than JSON text; the log line prints "null"
		// for it.
		string payloadString = (payloadData == null) ? null : JsonMapper.ToJson(payloadData);
		string playerStateString = (playerState == null) ? null : JsonMapper.ToJson(playerState);
		
		UnityEngine.Debug.Log("Analytics - ReportGameEvent(" + eventName + ", " + ((payloadData == null) ? "null" : payloadString) + ", " + ((playerState == null) ? "null" : playerStateString) + ")");
		Analytics.reportGameEvent(eventName, payloadString, playerStateString);
		//from Mobage's example in the Analytics API marked as required for MultiThread War
		AndroidJNI.PopLocalFrame (IntPtr.Zero);
	}
}
