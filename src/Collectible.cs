using UnityEngine;

/// <summary>
/// A pickup that returns itself to the CollectibleGenerator once collected or left behind.
/// </summary>
/// <remarks>
/// The Collectible class makes no assertitions as to its velocity.  
/// The caller is responsible for setting this initial parameters, as well
/// as returning the Collectible to the CollectibleGenerator when completed.
/// </remarks> 
public class Collectible : MonoBehaviour, ICacheable
{
    public CollectibleType type;
    
    public GameObject collectEffectPrefab;
    private GameObject prefab;
    private Transform player;
    public int value = 1;
    
    /// <summary>
    /// The collectible returns to the pool once it is 15 units or more behind the player on z.
    /// </summary>
    private float disappearDistance = -15f;

    /// <summary>
    /// Instances are pooled per source prefab, so Initialize must run before the cache can file
    /// this object.
    /// </summary>
    public GameObject CacheKey()
    {
        return prefab;
    }
    
    public void Initialize(GameObject prefabIn, Transform playerTransform)
    {
        prefab = prefabIn;
        player = playerTransform;
    }

    public void Remove()
    {
        CollectibleGenerator.instance.ReleaseCollectible(this);
    }

    void Update()
    {
        // Update dereferences player, so Initialize has to run before the first frame.
        float distance = transform.position.z - player.position.z;
        
        if (distance <= disappearDistance)
        {
            Remove();
        }
    }
    
    /// <summary>
    /// Fires a ParticleSys at the moment of collection.
    /// </summary>
    public void FireCollectionEffect()
    {
        if (collectEffectPrefab != null)
        {
            GameObject ps = Singleton<ParticleFactory>.Instance.GetParticleSystem(collectEffectPrefab);
            // The effect spawns 5 units further along z than the pickup.
            ps.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 5f);
        }
        
        // Collecting always returns the pickup to the pool, whether or not an effect prefab is
        // set.
        Remove();
    }
}
