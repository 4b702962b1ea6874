using UnityEngine;

// The base class for any FX that can be triggered when collided with
public abstract class TriggeredFX : MonoBehaviour
{
    public void Fire()
    {
        
    }

    public void Reset()
    {
        
    }
}
