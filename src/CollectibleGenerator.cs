/*
 * Spawns pooled collectible pickups and launches them into the play area. DropData counts how many
 * of each CollectibleType to drop. GenerateCollectiblesFromData expands those counts, fetches each
 * prefab instance through an InstanceCache, then positions it and sets its velocity. Live
 * instances sit under an "Active Collectibles" object until ReleaseCollectible stores them back,
 * with numLiveInstances tracking the difference. Awake sets the static instance and builds both
 * holder objects, so it must run before any spawn or release.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The dictionary is created on the first write, so a default DropData yields no drops. Copies of
/// the struct made before that write do not share a table; copies made afterwards share the same
/// dictionary.
/// </summary>
public struct DropData
{
    private Dictionary<CollectibleType, int> dropTable;

    public void AddDrop(CollectibleType newDrop)
    {
        if (dropTable == null)
        {
            dropTable = new Dictionary<CollectibleType, int>();
        }

        if (dropTable.ContainsKey(newDrop))
        {
            // Adding a type that is already present raises its count by one.
            dropTable[newDrop] = dropTable[newDrop] + 1;
        }
        else
        {
            dropTable[newDrop] = 1;
        }
    }

    public void SetDropCount(CollectibleType drop, int count)
    {
        if (dropTable == null)
        {
            dropTable = new Dictionary<CollectibleType, int>();
        }
        // Replaces any existing count instead of adding to it. A count of zero or less produces no
        // drops.
        dropTable[drop] = count;
    }

    public void GetDrops(IList<CollectibleType> dropList)
    {
        if (dropTable == null)
        {
            return;
        }

        // Appends one entry per unit of count and keeps whatever the list already held. For
        // example, {SparkBlue:2, SparkRed:1} appends three entries.
        foreach (System.Collections.Generic.KeyValuePair<CollectibleType, int> pair in dropTable)
        {
            int count = pair.Value;
            CollectibleType drop = pair.Key;
            
            for (int i = 0; i < count; i++)
            {
                dropList.Add(drop);
            }
        }
    }
}

/// <summary>
/// Creates and manages Sparks that the Player will collect .
/// </summary>
public class CollectibleGenerator : MonoBehaviour
{
    public int maxDrops = 5;

    public static CollectibleGenerator instance;    // we only want a single collectibleGenerator in the game, as it doesnt need variables to vary in different scenes or levels. It just needs one set of rules.
    
    // Prefabs of Collectible objects to spawn.  Needs to be populated from inspector
    public List<Transform> collectiblePrefabs;

    public ComboController combo;
    public PlayerController player;
    
    /// <summary>
    /// Stores inactive instances under the "Inactive Collectibles" object, keyed by the prefab each
    /// Collectible returns from CacheKey.
    /// </summary>
    private InstanceCache collectibleCache;
    private int numLiveInstances = 0;
    GameObject actives;


    public void Awake()
    {
        instance = this;
        GameObject pool = new GameObject();
        pool.name = "Inactive Collectibles";
        pool.transform.parent = transform;
        collectibleCache = new InstanceCache(pool);

        actives = new GameObject();
        actives.name = "Active Collectibles";
        actives.transform.parent = transform;
    }

    /// <summary>
    /// idx indexes collectiblePrefabs directly. Null comes back only when the list is empty; any
    /// other out-of-range idx throws.
    /// </summary>
    private Transform GetCollectible(int idx)
    {
        if (collectiblePrefabs.Count > 0)
        {
            GameObject prefab = collectiblePrefabs[idx].gameObject;
            
            GameObject instanceObj = collectibleCache.RetrieveOrCreate<Collectible>(prefab);
            Collectible collectible = instanceObj.GetComponent<Collectible>();
            // Sets the prefab the instance is cached under and the player transform that
            // Collectible.Update measures distance from.
            collectible.Initialize(prefab, player.transform);
            instanceObj.transform.parent = actives.transform;
            // The value is looked up again on every retrieval, so a reused instance takes the
            // current mission's value.
            collectible.value = CollectibleValueManager.ValueForCollectibleType(collectible.type);
            
            ++numLiveInstances;
            
            return instanceObj.transform;
        }

        return null;
    }

    public void ReleaseCollectible(Collectible collectible)
    {
        --numLiveInstances;
        collectibleCache.Store<Collectible>(collectible);
    }

    private void DropCollectible(Transform toDrop, Vector3 position)
    {
        // Define valid values for velocity
        float xVel = 0f;
        float yVel = 0f;
        float zVel = 15f;

        // Base forward speed is 15, plus (20 − distance) for drops less than 20 units ahead of the
        // player. A drop 5 units ahead therefore moves at 30.
        float distance = position.z - PlayerController.instance.transform.position.z;
        if (distance < 20f) {
            zVel += 20f - distance;
        }
        
        // Set to initial position passed into function. 3 units above the ground.
        if (toDrop != null)
        {
            toDrop.position = position + Vector3.up * 3;

            // These checks keep x within -10..10.
            if (toDrop.position.x > 10f)
            {
                Debug.Log("Pulling collectible in from right");
                toDrop.position = new Vector3(10f, toDrop.position.y, toDrop.position.z);
            }

            if (toDrop.position.x < -10f)
            {
                Debug.Log("Pulling collectible in from left");
                toDrop.position = new Vector3(-10f, toDrop.position.y, toDrop.position.z);
            }
            
            toDrop.rigidbody.velocity = new Vector3(xVel, yVel, zVel);
        }
    }

    public Transform GenerateRandomCollectible()
    {
        // The integer Random.Range excludes its upper bound, giving an index from 0 to Count−1. An
        // empty list gives 0, and GetCollectible then returns null.
        int idx = Random.Range(0, collectiblePrefabs.Count);
        return GetCollectible(idx);
    }

    public void GenerateCollectiblesFromData(DropData data, Vector3 position)
    {
        List<CollectibleType> dropList = new List<CollectibleType>();
        data.GetDrops(dropList);
        for (int i = 0, listCount = dropList.Count; i < listCount; ++i)
        {
            CollectibleType type = dropList[i];
            // The enum's numeric value doubles as the prefab index, so collectiblePrefabs must be
            // ordered to match CollectibleType.
            int idx = (int) type;
            Transform droppedCollectible = GetCollectible(idx);
            
            DropCollectible(droppedCollectible, position);
        }
    }

    public void GenerateRandomCollectibleForEnemy(Enemy enemy)
    {
        // The drop inherits 10% of the enemy's sideways velocity and its forward velocity plus 15,
        // with the same close-range boost as DropCollectible.
        float xVel = enemy.rigidbody.velocity.x * 0.1f;
        float yVel = 0f;
        float zVel = enemy.rigidbody.velocity.z + 15f;

        float distance = enemy.transform.position.z - PlayerController.instance.transform.position.z;
        if (distance < 20f) {
            zVel += 20f - distance;
        }
        
        Transform droppedCollectible = GenerateRandomCollectible();
        
        // Set to initial position passed into function. 3 units above the ground.
        if (droppedCollectible != null)
        {
            droppedCollectible.position = enemy.transform.position + new Vector3(0, 3, 0);

            if (droppedCollectible.position.x > 10f)
            {
                Debug.Log("Pulling collectible in from right");
                droppedCollectible.position = new Vector3(10f, droppedCollectible.position.y, droppedCollectible.position.z);
            }

            if (droppedCollectible.position.x < -10f)
            {
                Debug.Log("Pulling collectible in from left");
                droppedCollectible.position = new Vector3(-10f, droppedCollectible.position.y, droppedCollectible.position.z);
            }
            
            if (enemy.rigidbody != null)
                droppedCollectible.rigidbody.velocity = new Vector3(xVel, yVel, zVel);
        }
    }
    
    public int NumLiveInstances()
    {
        return numLiveInstances;
    }
}
