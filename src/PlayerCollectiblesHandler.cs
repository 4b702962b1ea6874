using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tracks the collectible objects the player has picked up.
/// </summary>
public class PlayerCollectiblesHandler : MonoBehaviour
{
    Dictionary<CollectibleType, int> collected;
    
    private void Awake()
    {
        // Every enum value starts at zero, so lookups of any type never miss.
        Array collectibles = Enum.GetValues(typeof (CollectibleType));
        collected = new Dictionary<CollectibleType, int>();
        foreach (CollectibleType type in collectibles)
        {
            collected.Add(type, 0);
        }
    }

    public void Collect(Collectible collectible)
    {
        switch (collectible.type)
        {
            case CollectibleType.SparkBlue:
            case CollectibleType.SparkGreen:
            case CollectibleType.SparkRed:
                // Only spark types raise the event, but every type adds its value to the count.
                Singleton<EventObserver>.Instance.SparkCollected(collectible);
                break;
        }
        
        collected[collectible.type] += collectible.value;
        // This runs last because FireCollectionEffect returns the pickup to the pool.
        collectible.FireCollectionEffect();
    }
    
    /// <summary>
    /// Clears the current collection counts.  This will likely be called by
    /// PlayerController on a respawn.  These are currency collecteds, so this
    /// should also likely be called at the end of a level.
    /// </summary>
    public void ClearCollectionCounts()
    {
        // The keys are copied first because assigning to the dictionary during enumeration would
        // invalidate the enumerator.
        foreach (var type in new List<CollectibleType>(collected.Keys))
        {
            collected[type] = 0;
        }
    }

    /// <summary>
    /// Gets the count for type.
    /// </summary>
    /// <param name="type">Type.</param>
    public int GetCountForType(CollectibleType type)
    {
        return collected[type];
    }
}
