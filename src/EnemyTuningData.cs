using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using ThriftDataModel;

/// <summary>
/// Holds key/value tuning for one tuning id from the data model. Debug entries may override it.
/// </summary>
public class EnemyTuningData : MonoBehaviour
{
    // Parsed tuning data in key=value format
    private Dictionary<string, string> parsedTuningData;

    [System.Serializable]
    public class debugTuningEntry
    {
        public string   key;
        public string   value;
    }

    public string                   tuningId;
    /// <summary>
    /// Lets one tuning set serve several modes. Lookups use prefix + key.
    /// </summary>
    private string                  keyPrefix;  // Prefixed to all keys
    public bool                     useDebugData = false;
    public debugTuningEntry[]       debugTuningData;

    #region MonoBehaviour methods
    /// <summary>
    /// Parsing starts in Start, or at the first lookup when another component's Awake looks a
    /// key up earlier.
    /// </summary>
    void Start()
    {
        keyPrefix = string.Empty;

        // Start the coroutine to wait until game data has been loaded
        StartCoroutine(WaitForGameDataLoaded());
    }

    #endregion
    /// <summary>
    /// All the work happens before the first yield, so the table is filled when StartCoroutine
    /// returns.
    /// </summary>
    public IEnumerator WaitForGameDataLoaded()
    {
        parsedTuningData = new Dictionary<string, string>();

        var tuningDataList = Singleton<DataModelManager>.Instance.DataModel.EnemyTuningForId(tuningId);
        if (tuningDataList != null)
        {
            foreach (var tuningValue in tuningDataList)
            {
                Debug.Log("Found tuning data: " + tuningValue.Key + "=" + tuningValue.Value);
				
                // On duplicate keys, the last value wins.
                parsedTuningData[tuningValue.Key] = tuningValue.Value;
            }
        }

        // Add debug data
        if (useDebugData)
        {
            foreach (debugTuningEntry entry in debugTuningData)
            {
                Debug.Log("Found debug tuning data: " + entry.key + "=" + entry.value);
                // Debug entries are added after the real data, so they override it.
                parsedTuningData[entry.key] = entry.value;
            }
        }
        yield return null;
    }

    /// <summary>
    /// A null prefix is stored as empty so that concatenation stays predictable.
    /// </summary>
    public void SetKeyPrefix(string prefix)
    {
        if (prefix != null)
        {
            keyPrefix = prefix;
        }
        else
        {
            keyPrefix = string.Empty;
        }
    }

    /// <summary>
    /// Returns null and logs an error when the key is missing. Callers treat null as "leave the
    /// property unchanged".
    /// </summary>
    public string GetTuningValueForKey(string key)
    {
        if (parsedTuningData == null)
        {
            // A lookup from another component's Awake comes before Start: parse the table now.
            WaitForGameDataLoaded().MoveNext();
        }
        string      prefixedKey = keyPrefix + key;
        if (parsedTuningData.ContainsKey(prefixedKey))
        {
            return parsedTuningData[prefixedKey];
        }
        Debug.LogError("Could not find tuning value for key '" + prefixedKey + "'");
        return null;
    }
}
