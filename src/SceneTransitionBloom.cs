/*
 * Transition that raises bloom intensity on a camera: PrepareTransition saves the starting
 * intensity and enables the Bloom component, and UpdateTransition adds intensity times t to it.
 * With no camera or no Bloom component both steps do nothing.
 */
using UnityEngine;

[AddComponentMenu("SceneTransitions/SmoothBloom")]
public class SceneTransitionBloom : SceneTransition
{
	public GameObject cameraObject;
	public float intensity = 10.0f;
    private Bloom bloom;
    private float intensityOrig;
	
    void Awake()
    {
		if (cameraObject != null)
		{
			bloom = cameraObject.GetComponent<Bloom>();
		}
    }

    public override void PrepareTransition()
    {
		// Member variable
		if (bloom)
		{
	        intensityOrig = bloom.bloomIntensity;
			
			bloom.enabled = true;
		}
		
        base.PrepareTransition();
    }

    public override void UpdateTransition(float t)
    {
        // Member variable
		if (bloom)
		{
	        // Example: start 1, intensity 10, t 0.5 gives 6; always based on the saved value, so
	        // repeated updates do not compound.
	        bloom.bloomIntensity = intensityOrig + (intensity * t);
		}
    }
}
