/*
 * Destroys its object once it is 15 or more units behind target on z, first turning off emission
 * on child particle systems. The disabled flag stops the frames before destruction takes effect
 * from repeating this.
 */
using UnityEngine;

public class DistanceSuicider : MonoBehaviour {
    public Transform target;
    private bool disabled = false;
    private float distance = -15;
    
    void Update () 
    {
        float objDistance = transform.position.z - target.position.z;
        
        if (objDistance <= distance && !disabled)
        {
			disabled = true;
            ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem p in particles)
            {
                p.enableEmission = false;
            }
            Destroy(gameObject);
        }
	}
}
