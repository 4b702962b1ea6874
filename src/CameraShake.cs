/*
 * Rotational shake used by CameraManager as its Shake effect. OnEnter records the rotation at that
 * moment and a starting intensity. Each later late update jitters every quaternion component of
 * that saved rotation by up to ± the intensity. The intensity then drops by shakeDecay per second
 * until it reaches zero. E.g. STRONG with shakeDecay 0.05 lasts about half a second. CameraManager
 * sets its LookAt rotation before running effects, so the jitter replaces that rotation.
 */
using UnityEngine;

/// <summary>
/// Shakes the camera
/// </summary>
public class CameraShake : MonoBehaviour, CameraEffectInterface
{
    public float shakeDecay;

    public const float STRONG = 0.025f;
    public const float MODERATE = 0.02f;
    public const float WEAK = 0.012f;
    
    private Quaternion originRotation;
    
    private float currShakeIntensity;

    public bool IsEffectActive()
    {
        return currShakeIntensity > 0f;
    }

    public void OnEnter(float intensity)
    {
        originRotation = transform.rotation;

        currShakeIntensity = intensity;
    }

    public void EffectLateUpdate()
    {
        if (currShakeIntensity > 0)
        {
            transform.rotation = new Quaternion(originRotation.x + Random.Range(-currShakeIntensity, currShakeIntensity),
                                                originRotation.y + Random.Range(-currShakeIntensity, currShakeIntensity),
                                                originRotation.z + Random.Range(-currShakeIntensity, currShakeIntensity),
                                                originRotation.w + Random.Range(-currShakeIntensity, currShakeIntensity));
            currShakeIntensity -= shakeDecay * Time.deltaTime;
        }
    }
}
