/*
 * Switches the camera manager to follow mode whenever this object is enabled, and does nothing if
 * there is no camera manager.
 */
using UnityEngine;

public class SetCameraFollow : MonoBehaviour {
    void OnEnable()
    {
        if (CameraManager.instance == null)
        {
            return;
        }

        CameraManager.instance.SetCameraMode(CameraMode.Follow, true);
    }
}
