/*
 * Turns device tilt into the player's horizontal speed each frame and passes button actions on to
 * PlayerController. Update reads the accelerometer unless the TimeScaler singleton reports a
 * pause. CheckAccelerometer drops small direction reversals, divides the reading by the
 * sensitivity threshold and clamps the result to -1..1. Each action method first offers the event
 * to the Overrides array in order; the first override that returns true consumes it, and the
 * default PlayerController call is skipped. PlayerController.instance is cached in Start, so it
 * must exist before this component starts.
 */
using UnityEngine;
using System;

public class InputController : MonoBehaviour
{
    public static InputController instance;

    const float holdTime = 0.25f;
    /// <summary>
    /// Tilt reading that maps to full speed. With 0.25, a reading of 0.1 gives 0.4, and any reading
    /// past 0.25 clamps to 1.
    /// </summary>
    private float accelTriggerValue = 0.25f;
    private float accelTriggerValueOrig;
    private float accelSmoothingFactor = 1.0f;
    // use tap action only
    private bool tapActionDetected = true;

    // Tilt:
    private float prevTiltValue = 0.0f;
    private float prevDir = 0.0f;

    private bool sideMovementDisabled;

    // Tap:
    private Vector2 touchStartPosition;

    // Touch:
    private TouchPhase currentTouchPhase;
	
	private bool useAccelerometer = false;

    // State tracking:
    public PlayerActionState exitCarFormAction;
    bool holdingXForm = false;
    bool holdingShoot = false;
    bool keyboardEnteredCarForm = false;

    PlayerController playerController;

    public void Awake()
    {
        instance = this;
        // Kept so RestoreTiltSensitivity can undo SetTiltSensitivity.
        accelTriggerValueOrig = accelTriggerValue;
    }

    /// <summary>
    /// Empty by default, so every action falls through to its PlayerController call.
    /// </summary>
    InputOverride[] overrides = new InputOverride[]{ };
    public InputOverride[] Overrides
    {
        get
        {
            return overrides;
        }
        set
        {
            overrides = value;
        }
    }

    public void Start()
    {
        playerController = PlayerController.instance;
        // Seeding with the current reading keeps the first sample's delta near zero.
        prevTiltValue = Input.acceleration.x;
        currentTouchPhase = TouchPhase.Ended;
		
		useAccelerometer = true;
    }

    public void Update()
    {
        if (Singleton<TimeScaler>.Instance.Paused()) return;

		if(useAccelerometer)
        {
            CheckAccelerometer();
        }
    }

    void CheckAccelerometer()
    {
        float accelTiltValue = Input.acceleration.x;

        // Fingerprint anomalies:
        float deltaTilt = accelTiltValue - prevTiltValue;
        float dir = deltaTilt > 0f ? 1f : -1f;

        float delta = Math.Abs(accelTiltValue - prevTiltValue);
        // A reading that reverses direction by less than 0.05 is ignored and prevTiltValue is not
        // updated. Small changes therefore build up until they pass the threshold. A zero delta
        // counts as direction -1.
        if (dir != prevDir && delta < 0.05f)
        {
            return;
        }

        // While side movement is disabled the previous reading is also frozen, so after
        // re-enabling, the next reading is compared with the last value seen before disabling.
        if (sideMovementDisabled)
        {
            return;
        }

        // Smoothing algorithm:
        accelTiltValue = (accelTiltValue * accelSmoothingFactor) + (prevTiltValue * (1f - accelSmoothingFactor));

        // Normalize
        float normalized = accelTiltValue / accelTriggerValue;
        // The clamp caps strong tilt at full speed. With accelSmoothingFactor at 1.0, the
        // smoothing step above passes the raw reading through unchanged.
        normalized = Mathf.Clamp(normalized, -1f, 1f);
        playerController.SetHorizontalSpeed(normalized);
        prevDir = accelTiltValue - prevTiltValue > 0f ? 1f : -1f;
        prevTiltValue = accelTiltValue;
    }

    public void SetTiltSensitivity(float value)
    {
        accelTriggerValue = value;
    }

    public void RestoreTiltSensitivity()
    {
        accelTriggerValue = accelTriggerValueOrig;
    }

    public void SetSideMovementEnable(bool val)
    {
        sideMovementDisabled = !val;

        if (sideMovementDisabled)
        {
            // Stops motion at once, because CheckAccelerometer returns early and sends no further
            // speed while side movement is disabled.
            playerController.StopLateralMovement();
        }
    }

    /*
     * Player Actions:
     * 	(Sent from UI page)
	 */
    public void OnDash()
    {
        CrittercismAndroid.LeaveBreadcrumb("OnDash Check TimeScaler: " + Singleton<TimeScaler>.Instance);
        if (Singleton<TimeScaler>.Instance.Paused()) return;

        // The pause check above also blocks overrides here, unlike OnJump, where overrides are
        // consulted even while paused.
        foreach (InputOverride ipo in overrides)
        {
            if (ipo.OnMeleeStart())
            {
                return;
            }
        }

        playerController.DashButtonPressed();
    }

    public void OnMeleeEnd()
    {
        foreach (InputOverride ipo in overrides)
        {
            if (ipo.OnMeleeEnd()) return;
        }
    }

    public void OnTransform()
    {
        foreach (InputOverride ipo in overrides)
        {
            if (ipo.OnTransformStart()) return;
        }
        
        holdingXForm = true;

        playerController.StartCarForm();
    }

    public void OnTransformEnd()
    {
        foreach (InputOverride ipo in overrides)
        {
            if (ipo.OnTransformEnd()) return;
        }

        holdingXForm = false;

        // Releasing the button starts the alt-to-melee move before leaving car form, while
        // OnTransformCancel only leaves car form.
        playerController.StartAltToMelee();
        playerController.StopCarForm();
    }

    public void OnTransformCancel()
    {
        foreach (InputOverride ipo in overrides)
        {
            if (ipo.OnTransformCancel()) return;
        }

        holdingXForm = false;

        playerController.StopCarForm();
    }

    public void OnJump()
    {
        foreach (InputOverride ipo in overrides)
        {
            if (ipo.OnJumpStart()) return;
        }

        CrittercismAndroid.LeaveBreadcrumb("OnJump Check TimeScaler: " + Singleton<TimeScaler>.Instance);
        if (Singleton<TimeScaler>.Instance.Paused()) return;

        playerController.StartJump();
    }

    public void OnJumpEnd()
    {
        foreach (InputOverride ipo in overrides)
        {
            if (ipo.OnJumpEnd()) return;
        }
    }

    public void OnShoot()
    {
        foreach (InputOverride ipo in overrides)
        {
            if (ipo.OnShootStart()) return;
        }
        
        holdingShoot = true;
        playerController.StartShooting();
    }

    public void OnShootEnd()
    {
        foreach (InputOverride ipo in overrides)
        {
            if (ipo.OnShootEnd()) return;
        }

        holdingShoot = false;
        playerController.StopShooting();
    }

    public void OnSpecialStart()
    {
        foreach (InputOverride ipo in overrides)
        {
            if (ipo.OnSpecialStart()) return;
        }
    }

    public void OnSpecialEnd()
    {
        foreach (InputOverride ipo in overrides)
        {
            if (ipo.OnSpecialEnd()) return;
        }
    }
}
