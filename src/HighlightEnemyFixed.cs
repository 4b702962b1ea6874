/*
 * On enable, aims the camera manager's fixed-point highlight camera at the nearest Enemy found
 * among this object's parents. It copies this component's offset, look-at, field-of-view and
 * timing settings onto that camera and switches the camera mode. If the manager, the enemy or the
 * fixed camera is missing, nothing changes.
 */
using UnityEngine;

public class HighlightEnemyFixed : MonoBehaviour
{

    // Used to calculate the initial position
    public Vector3 targetOffset;
    public float cameraLookatAbove;
    public float cameraLookatSide;
    public float cameraFov;

    public float timeToPositionTarget;
    public float timeToLookAtTarget;
    public float timeToFOVTarget;

    void OnEnable()
    {
        if (CameraManager.instance != null)
        {
            Enemy enemyComponent = Utilities.GetComponentInParents<Enemy>(transform);
            CameraHighlightFixedPoint fixedCamera = CameraManager.instance.GetComponent<CameraHighlightFixedPoint>();

            if ((enemyComponent != null) && (fixedCamera != null))
            {
                fixedCamera.target = enemyComponent.transform;
                
                fixedCamera.targetOffset = targetOffset;
                fixedCamera.lookatAbove = cameraLookatAbove;
                fixedCamera.SetLookatSide(cameraLookatSide);
                fixedCamera.fov = cameraFov;

                fixedCamera.timeToPositionTarget = timeToPositionTarget;
                fixedCamera.timeToLookAtTarget = timeToLookAtTarget;
                fixedCamera.timeToFOVTarget = timeToFOVTarget;

                // Called only after every field above is set, so it works from the new target and
                // settings before the mode switch.
                fixedCamera.UpdateDesiredPosition();

                CameraManager.instance.SetCameraMode(CameraMode.HighlightFixed);
            }
        }
    }
}
