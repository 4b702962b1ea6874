/*
 * Camera mode that parks the camera at a stored point while its look-at keeps tracking the target.
 * desiredPosition changes only when UpdateDesiredPosition is called, so until then it stays the
 * zero vector. Unlike the base transition, no target movement is added to the current position.
 * The look-at target uses cameraLookatSide rather than the base side offset. Velocities are copied
 * into newState so damping continues smoothly next frame, and every state is logged.
 */
using UnityEngine;

public class CameraHighlightFixedPoint : CameraModeInterface
{
    public float cameraLookatSide;
    Vector3 desiredPosition;

    public void UpdateDesiredPosition()
    {
        desiredPosition = target.position + targetOffset;
    }

    protected override CameraState TransitionIn(CameraState currentState)
    {
        CameraState newState = new CameraState();

        Vector3 desiredTarget = target.position + (Vector3.up * lookatAbove) + (Vector3.right * cameraLookatSide);

        //Do the PT and LAT transition from where we are to the new ones.
        float posX = Mathf.SmoothDamp(currentState.position.x, desiredPosition.x, ref currentState.positionVelocity.x, timeToPositionTarget);
        float posY = Mathf.SmoothDamp(currentState.position.y, desiredPosition.y, ref currentState.positionVelocity.y, timeToPositionTarget);
        float posZ = Mathf.SmoothDamp(currentState.position.z, desiredPosition.z, ref currentState.positionVelocity.z, timeToPositionTarget);

        newState.position = new Vector3(posX, posY, posZ);
        newState.positionVelocity = currentState.positionVelocity;

        newState.lookAt = Vector3.SmoothDamp(currentState.lookAt,
            desiredTarget, ref currentState.lookAtVelocity, timeToLookAtTarget);
        newState.lookAtVelocity = currentState.lookAtVelocity;

        newState.fov = Mathf.SmoothDampAngle(currentState.fov, fov, ref currentState.fovVelocity, timeToFOVTarget);
        newState.fovVelocity = currentState.fovVelocity;

        lastTargetPosition = target.position;

        DebugState(newState);

        return newState;
    }
}
