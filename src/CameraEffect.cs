/*
 * Camera tweaks that run while their component is enabled. They edit the current
 * CameraModeInterface taken from CameraManager, not the Camera itself, so the mode's smoothing
 * carries each change to the view. CameraPositionMod eases offset, look-above and look-side from
 * their enable-time values to new ones. FOVSlide widens the mode's target FOV, holds it, then
 * narrows it. Each snapshots its starting values in OnEnable and restores them in OnDisable, so
 * toggling the component starts and ends an effect.
 */
using UnityEngine;
            
/// <summary>
/// Base class for Camera effects
/// </summary>
public abstract class CameraMod : MonoBehaviour
{
}

/// <summary>
/// Interpolates a camera from its state to a given point
/// </summary>
public class CameraPositionMod : CameraMod
{
    public float interpolationTime;

    public Vector3 newOffset;
    public float newLookAbove;
    public float newLookSide;

    private float runTime;
    private CameraManager mgr;
    private CameraModeInterface camera;
    private Vector3 oldOffset;
    private float oldLookAbove;
    private float oldLookSide;

    private void Awake()
    {
        // First CameraManager anywhere under this root, inactive ones included.
        mgr = transform.root.GetComponentsInChildren<CameraManager>(true)[0];
    }

    private void OnEnable()
    {
        // Captures the mode active at enable time; a later mode switch leaves this effect editing
        // and restoring the captured one.
        camera = mgr.CurrentCamera;
        oldOffset = camera.targetOffset;
        oldLookAbove = camera.lookatAbove;
        oldLookSide = camera.LookAtSide;

        runTime = 0;
    }

    private void LateUpdate()
    {
        runTime += Time.deltaTime;

        // Once runTime passes interpolationTime, the values are left alone until disable.
        if (runTime <= interpolationTime)
        {
            //update values of the active camera in place.
            float xC = SimpleEasing.Linear(runTime, interpolationTime, oldOffset.x, newOffset.x);
            float yC = SimpleEasing.Linear(runTime, interpolationTime, oldOffset.y, newOffset.y);
            float zC = SimpleEasing.Linear(runTime, interpolationTime, oldOffset.z, newOffset.z);
            camera.targetOffset = new Vector3(xC, yC, zC);

            float xLAC = SimpleEasing.Linear(runTime, interpolationTime, oldLookAbove, newLookAbove);
            camera.lookatAbove = xLAC;

            float xLAS = SimpleEasing.Linear(runTime, interpolationTime, oldLookSide, newLookSide);
            camera.LookAtSide = xLAS;
        }
    }

    private void OnDisable()
    {
        camera.targetOffset = oldOffset;
        camera.lookatAbove = oldLookAbove;
        camera.LookAtSide = oldLookSide;
    }
}

/// <summary>
/// Does a FOV interpolation to a wider FOV, holds it for a while, and then moves back in.
/// </summary>
public class FOVSlide : MonoBehaviour
{
    //Settings for the slide length
    public float wideFOV;
    public float narrowFOV;

    public float timeToWide;
    public float timeToNarrow;
    public float wideHold;

    private float wideTimer;
    private float narrowTimer;
    private float holdTimer;
    
    //Instance state
    private CameraManager mgr;
    private CameraModeInterface camera;
    private float oldFOV;

    private void Awake()
    {
        mgr = transform.root.GetComponentsInChildren<CameraManager>(true)[0];
    }

    private void OnEnable()
    {
        camera = mgr.CurrentCamera;
        oldFOV = camera.fov;

        wideTimer = 0;
        narrowTimer = 0;
        holdTimer = 0;
    }

    private void LateUpdate()
    {
        //Make it wider for a while
        if (wideTimer < timeToWide)
        {
            wideTimer += Time.deltaTime;

            float dir = wideFOV - oldFOV;
            // E.g. oldFOV 60, wideFOV 80, timeToWide 0.5: at 0.25 s the target fov is 70.
            camera.fov = oldFOV + (dir * (wideTimer / timeToWide));
        }
        else if (holdTimer < wideHold)
        {
            holdTimer += Time.deltaTime;
        }
        else if (narrowTimer < timeToNarrow)
        {
            narrowTimer += Time.deltaTime;

            float dir = wideFOV - narrowFOV;
            // Counts down from wideFOV to narrowFOV, not back to oldFOV; the original FOV returns
            // only in OnDisable.
            camera.fov = wideFOV - (dir * (narrowTimer / timeToNarrow));
        }
    }

    private void OnDisable()
    {
        camera.fov = oldFOV;
    }
}

public enum CameraEffect
{
	/// <summary>
	/// CameraManager uses this key to store its CameraShake component.
	/// </summary>
	Shake
}
