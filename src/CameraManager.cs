using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Responsible for managing and providing access to the currently running camera components to minimize monobehaviors for more efficient
/// runtime performance.
/// </summary>
[RequireComponent(typeof(Camera))]
public class CameraManager : LateLoadedBehavior
{

    private Dictionary<CameraMode, CameraModeInterface> cameraComponents = new Dictionary<CameraMode, CameraModeInterface>();
    private Dictionary<CameraEffect, CameraEffectInterface> cameraEffects = new Dictionary<CameraEffect, CameraEffectInterface>();

    /// <summary>
    /// Set in Awake; a second manager replaces the first.
    /// </summary>
    public static CameraManager instance;

    public PlayerController playerController;

    /// <summary>
    /// The current camera object in use:  Each camera has a series of core properties to share the same codebase and processing
    /// code, but there are slight variations between them which should be handled in the inherited classes.
    /// </summary>
    public CameraModeInterface CurrentCamera
    {
        get
        {
            // Throws if Init has not run, since the dictionary is empty until then.
            return cameraComponents[mode];
        }
        //Should really never call this. The cameras are all global.
        set
        {

        }
    }

    [HideInInspector]
    public CameraMode mode;

    private CameraState currentState;

    private Camera thisCamera;

    private void Awake()
    {
        instance = this;
        thisCamera = GetComponent<Camera>();
    }

    private CameraModeInterface FindCameraModeForCharacter(PlayerTransformer playerTransformer, CameraMode cameraMode)
    {
        //Makes me realize there's probably a better way to do this but we don't have it right now.
        System.Type _specificType = typeof(CameraModeInterface);

        // A mode with no case keeps the base type, and GetComponent then returns whatever
        // CameraModeInterface comes first.
        switch (cameraMode)
        {
            case CameraMode.Follow:
                _specificType = typeof(CameraFollow);
                break;
            case CameraMode.Deathblow:
                _specificType = typeof(CameraDeathblow);
                break;
            case CameraMode.Highlight:
                _specificType = typeof(CameraHighlight);
                break;
            case CameraMode.CarFollow:
                _specificType = typeof(CameraCarForm);
                break;
            case CameraMode.DashFollow:
                _specificType = typeof(CameraDash);
                break;
            case CameraMode.RoadRageFollow:
                _specificType = typeof(CameraRoadRage);
                break;
            case CameraMode.DyingFollow:
                _specificType = typeof(CameraDying);
                break;
            case CameraMode.VictoryFollow:
                _specificType = typeof(CameraVictory);
                break;
            case CameraMode.JumpUp:
                _specificType = typeof(CameraJumpUp);
                break;
            case CameraMode.JumpDown:
                _specificType = typeof(CameraJumpDown);
                break;
            case CameraMode.JumpHover:
                _specificType = typeof(CameraJumpHover);
                break;
            case CameraMode.HighlightFixed:
                _specificType = typeof(CameraHighlightFixedPoint);
                break;
        }

        CameraModeInterface returnInterface = null;
        // Uses Unity's bool conversion, so a destroyed overrides object counts as missing.
        if (playerTransformer.CameraOverrides)
        {
            // Components on the character's overrides object take priority over the ones on this
            // camera.
            returnInterface = playerTransformer.CameraOverrides.GetComponent(_specificType) as CameraModeInterface;
        }

        if (returnInterface == null)
        {
            returnInterface = base.GetComponent(_specificType) as CameraModeInterface;
        }

        return returnInterface;
    }

    private void InstantiateCamera(PlayerTransformer playerTransformer, CameraMode cameraMode)
    {
        CameraModeInterface _newCamera = FindCameraModeForCharacter(playerTransformer, cameraMode);

        // May store null when neither object has the component; the Init call below would then
        // throw.
        cameraComponents[cameraMode] = _newCamera;
        cameraComponents[cameraMode].Init(playerController.transform);
    }

    public void Init(PlayerTransformer playerTransformer)
    {
        // Every enum value must resolve to a component, or setup stops partway through.
        foreach (CameraMode cameraMode in System.Enum.GetValues(typeof(CameraMode)))
        {
            InstantiateCamera(playerTransformer, cameraMode);
        }

        // Only the shake effect is registered; the cast throws if the component does not implement
        // CameraEffectInterface.
        cameraEffects[CameraEffect.Shake] = (CameraEffectInterface)GetComponent<CameraShake>();

        mode = CameraMode.Follow;

        //Get current mode for first frame
        currentState = new CameraState();
        // The first frame matches the Follow target so the camera does not sweep in from the
        // origin.
        currentState.position = playerController.transform.position + cameraComponents[mode].targetOffset;
        currentState.fov = cameraComponents[mode].fov;
        currentState.lookAt = playerController.transform.position + (Vector3.up * cameraComponents[mode].lookatAbove);

        //Also move the camera into position to prevent any first-frame weirdness.
        transform.position = currentState.position;
        transform.LookAt(currentState.lookAt);

        // Calls the base class's parameterless Init; it runs last so the state above is ready
        // before any late update.
        Init();
    }

    /// <summary>
    /// While in Highlight, only a forced call can switch modes; setting the current mode again does
    /// nothing.
    /// </summary>
    public void SetCameraMode(CameraMode newMode, bool force)
    {
        //Don't switch out of a highlight until time has expired.
        if (mode == CameraMode.Highlight && !force)
        {
            return;
        }

        if (mode == newMode)
        {
            return;
        }

        // Read before OnExitMode so the new mode can carry on from the old target position without
        // a jump.
        Vector3 tempPos = cameraComponents[mode].GetLastTargetPosition();

        cameraComponents[mode].OnExitMode();

        mode = newMode;
        cameraComponents[mode].OnEnterMode(tempPos);
    }

    public void SetCameraMode(CameraMode newMode)
    {
        SetCameraMode(newMode, false);
    }

    public void SetCameraEffect(CameraEffect newEffect, float intensity)
    {
        // Throws for an effect that was not registered in Init.
        cameraEffects[newEffect].OnEnter(intensity);
    }

    public void AddTarget(Transform newTarget)
    {
        // Targets go to the current mode only; modes that keep no list ignore them.
        cameraComponents[mode].AddTarget(newTarget);
    }

    protected override void RealLateUpdate()
    {
        //ignore updates when we're paused.
        if (Time.timeScale == Singleton<TimeScaler>.Instance.pauseScale)
        {
            return;
        }

        // The state is carried from frame to frame across mode changes, so smoothing velocities
        // carry over as well.
        currentState = cameraComponents[mode].ComponentLateUpdate(currentState);

        //Set the current position and look at.
        transform.position = currentState.position;
        transform.LookAt(currentState.lookAt);

        if (thisCamera)
            thisCamera.fieldOfView = currentState.fov;

        //update effects
        foreach (CameraEffectInterface eff in cameraEffects.Values)
        {
            // Effects run after the camera's own LookAt, so the shake rotation is the one that
            // shows on screen.
            if (eff.IsEffectActive())
            {
                eff.EffectLateUpdate();
            }
        }
    }

    public Camera GetCameraComponent()
    {
        return thisCamera;
    }
}
