/*
 * Scrubs a particle system to a point in its timeline set by intensity and tints it, optionally
 * pushing the same values to every ParticleController beneath it.
 */
using UnityEngine;

public class ParticleController : MonoBehaviour
{
    public float intensity;
    public bool applyIntensityToSubControllers;
    
    public Color color; 
    
    ParticleController[] subControllers;
    
    void Start()
    {
        // GetComponentsInChildren also returns this component, so the list includes itself.
        subControllers = GetComponentsInChildren<ParticleController>();
        CopyCurrentIntensityToChildren();
    }
    
    public void CopyCurrentIntensityToChildren()
    {
        foreach (var controller in subControllers)
        {    
            controller.intensity = intensity;
            controller.color = color; 
        }
    }
    
    /// <summary>
    /// Disabling the controllers keeps FixedUpdate from restarting the systems after Stop.
    /// </summary>
    public void StopAllParticles()
    {
        this.enabled = false;
        this.particleSystem.Stop();
        foreach (var controller in subControllers)
        {    
            controller.enabled = false;
            controller.particleSystem.Stop();
        }  
    }
    
    void FixedUpdate()
    {
        // Intensity is held between 0.0001 and 0.99 and written to the system's playback time each
        // fixed step; Play is issued again whenever the system is not playing.
        intensity = Mathf.Clamp(intensity, 0.0001f, 0.99f);
        particleSystem.time = intensity;
        particleSystem.startColor = color;
        
        if (applyIntensityToSubControllers)
        {
            CopyCurrentIntensityToChildren();
        }
        
        if (!particleSystem.isPlaying)
        {
            particleSystem.Play();
        }
    }
}
