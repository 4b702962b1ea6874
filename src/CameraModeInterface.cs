using UnityEngine;

/// <summary>
/// Provides basic functionality for all cameras that interacts with the active camera properties for the currently running camera.
/// </summary>
public abstract class CameraModeInterface : MonoBehaviour
{
    [HideInInspector]
    public Transform target;

    public Vector3 targetOffset;

    public float lookatAbove;
    private float lookatSide = 0.0f;

    public float timeToPositionTarget;
    public float timeToLookAtTarget;
    public float timeToFOVTarget;

    /// <summary>
    /// The target position at the last update; modes add the movement since then so smoothing does
    /// not lag behind a moving target.
    /// </summary>
    protected Vector3 lastTargetPosition;

    public float fov = 60f;

    public float LookAtSide
    {
        get { return lookatSide; }
        set { lookatSide = value; }
    }

    /// <summary>
    /// Called when this camera is first instantiated into the scene
    /// </summary>
    /// <param name="target">the graphics object used to calculate the correct target vectors (sphere, etc.)</param>
    public virtual void Init(Transform target)
    {
        this.target = target;
    }

    public void SetLookatSide(float val)
    {
        lookatSide = val;
    }

    /// <summary>
    /// Adds a transform as a target for the camera to move into view.
    /// </summary>
    /// <param name="newTarget">the transform that will be targeted</param>
    public virtual void AddTarget(Transform newTarget)
    {
        //Do nothing.
    }

    /// <summary>
    /// called when the camera is switched into this mode
    /// </summary>
    public virtual void OnEnterMode(Vector3 lastPos)
    {
        // Takes the outgoing mode's last target position so the first targetDelta is measured from
        // where the old mode left off.
        lastTargetPosition = lastPos;
    }

    /// <summary>
    /// called when the camera is switched out of this mode
    /// </summary>
    public virtual void OnExitMode()
    {
        //Do nothing.
    }

    /// <summary>
    /// Called once per frame.
    /// </summary>
    /// <param name="currentState">The current values used to drive the camera motion in the last frame.</param>
    /// <returns>The updated values used to drive the camera in this frame.</returns>
    public virtual CameraState ComponentLateUpdate(CameraState currentState)
    {
        //Most cameras just want to use this function all the time - it says where we are and says where we want to go.
        return TransitionIn(currentState);
    }

    /// <summary>
    /// Gets the next position in the camera's position/LAT transition.
    /// </summary>
    /// <param name="currentState">the current state of the camera in the transition.</param>
    /// <returns>The next state of the camera in the transition.</returns>
    protected virtual CameraState TransitionIn(CameraState currentState)
    {
        CameraState newState = new CameraState();
        // On the first frame after entering, this is the distance between the two modes' targets,
        // not just this frame's movement.
        Vector3 targetDelta = target.position - lastTargetPosition;

        Vector3 desiredPosition = target.position + targetOffset;
        Vector3 desiredTarget = target.position + (Vector3.up * lookatAbove) + (Vector3.right * lookatSide);

        //Keep the camera stable when interpolating between two cameras
        //Move to the new desired position from the current position plus the desired delta (the way the target moved since our last update).
        Vector3 currTransPosition = currentState.position + targetDelta;

        float posX = Mathf.SmoothDamp(currTransPosition.x, desiredPosition.x, ref currentState.positionVelocity.x, timeToPositionTarget);
        float posY = Mathf.SmoothDamp(currTransPosition.y, desiredPosition.y, ref currentState.positionVelocity.y, timeToPositionTarget);
        float posZ = Mathf.SmoothDamp(currTransPosition.z, desiredPosition.z, ref currentState.positionVelocity.z, timeToPositionTarget);

        newState.position = new Vector3(posX, posY, posZ);
        newState.positionVelocity = currentState.positionVelocity;

        newState.lookAt = Vector3.SmoothDamp(currentState.lookAt + targetDelta,
            desiredTarget, ref currentState.lookAtVelocity, timeToLookAtTarget);
        newState.lookAtVelocity = currentState.lookAtVelocity;

        // Angle smoothing wraps at 360, which has no effect for normal field-of-view ranges.
        newState.fov = Mathf.SmoothDampAngle(currentState.fov, fov, ref currentState.fovVelocity, timeToFOVTarget);
        newState.fovVelocity = currentState.fovVelocity;

        //Remember the specific target position in this frame.
        lastTargetPosition = target.position;

        return newState;
    }

    public Vector3 GetLastTargetPosition()
    {
        return lastTargetPosition;
    }

    protected void DebugState(CameraState state)
    {
        Debug.Log("p = " + state.position);
        Debug.Log("pv = " + state.positionVelocity);
        Debug.Log("la = " + state.lookAt);
        Debug.Log("lav = " + state.lookAtVelocity);
    }
}
