// Plain stand-in of the OtherLevels push/engagement SDK: they keep what they are given and answer not available where asked.
// Events, tags and placements are kept and logged; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public static class OtherLevelsSDK
{
	/// <summary>Registered events as "name:label".</summary>
	public static readonly List<string> Events = new List<string>();

	/// <summary>Tag values by tag name.</summary>
	public static readonly Dictionary<string, string> Tags = new Dictionary<string, string>();

	/// <summary>Placements used, as "trackingId:placement".</summary>
	public static readonly List<string> Placements = new List<string>();

	public static void RegisterEvent(string eventName, string label)
	{
		Events.Add(eventName + ":" + label);
		Debug.Log("OtherLevels stand-in event: " + eventName + " " + label);
	}

	public static void SetTagValue(string trackingId, string tagName, string tagValue, string tagType)
	{
		Tags[tagName] = tagValue;
		Debug.Log("OtherLevels stand-in tag: " + tagName + "=" + tagValue + " (" + tagType + ")");
	}

	public static void UsePlacement(string trackingId, string placement)
	{
		Placements.Add(trackingId + ":" + placement);
		Debug.Log("OtherLevels stand-in: placement " + placement + " has nothing to show");
	}
}
