/*
 * Reads the accelerometer each FixedUpdate, smooths it with a low-pass filter and treats a large
 * gap between the raw and smoothed readings as a shake. A shake, when AppConfig.allowDebugPanel is
 * set, messages alternateTarget or else pushes the debug panel scene.
 */
using UnityEngine;

/// <summary>
/// Opens the debug panel when the device is shaken.
/// </summary>
public class DebugPanelAccess : MonoBehaviour
{
    private float lowPassFilterFactor;
    private Vector3 acceleration;
    private Vector3 deltaAcceleration;
    private bool pushed;

    public GameObject alternateTarget;
    public float accelerometerUpdateInterval = 1f / 60f;
    public float lowPassKernelWidthInSeconds = 1f;
    public float shakeDetectionThreshold = 2f;

    private Vector3 lowPassValue = Vector3.zero;

    void Start()
    {
        // With the defaults, 1/60 over 1 second gives a blend factor of about 0.017 per step.
        lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
        // Squared so FixedUpdate can compare against sqrMagnitude without a square root; the
        // default 2 becomes 4.
        shakeDetectionThreshold *= shakeDetectionThreshold;
        lowPassValue = Input.acceleration;
        pushed = false;
    }

    void FixedUpdate()
    {
        acceleration = Input.acceleration;
        lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
        deltaAcceleration = acceleration - lowPassValue;

        if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold && !pushed && AppConfig.allowDebugPanel)
        {
            ShowDebugPanel();
        }
    }

    public void ShowDebugPanel()
    {
        if (alternateTarget)
        {
            alternateTarget.SendMessage("OnDebugPanel", SendMessageOptions.RequireReceiver);
        }
        else
        {
            // pushed is set only on this branch, so the scene push happens once after Start while
            // the alternateTarget message can repeat.
            pushed = true;
            SceneTransitionManager.PushToScene(SceneRegistry.Scene.DebugPanel, null, true);
        }
    }
}
