using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

/// <summary>
/// Moves the turntable camera to a named location, offset so that the character lines up with
/// characterLocation on the UI camera.
/// </summary>
public class SceneTurntableController : MonoBehaviour {
    public TurntableCameraLocationId turntableCameraLocation;

    public GameObject characterLocation;

    public Camera uiCamera;
    
    // how to position in scene:
    // center of character object at desired position. must be srictly outside the background geometry.
    // add in any top level parallax offsets.
    // center of scene camera at the same position as characterlocation.
    // lookat or forward along +z to center of background plane, which must be visible.
    // character will face the camera.

    public void RefreshForNextScene(TurntableCameraLocationId camLocationId) {
        StartCoroutine(LateRefresh(camLocationId));
    }

    public void Refresh() {
        StartCoroutine(LateRefresh(turntableCameraLocation));
    }

    void RefreshCamera(TurntableCameraLocationId camLocationId) {
        PersistentSceneObjects persistentObjects = GetComponent<PersistentSceneObjects>();

        CharacterTurntableController turntable = persistentObjects.GetPersistentObjectComponent<CharacterTurntableController>();
        if (turntable != null) {

            turntable.SetSceneCameraController(this);
            
            if (turntable.CurrentCharacterTurntableInstance != null) {
                // camera position relative to scene controller
                Vector3 localLocation = new Vector3(0f, 2.74f, -9.81f);
                // These defaults apply when no location matches the given id.
                Quaternion localRotation = Quaternion.identity;

                Camera transcam = turntable.TurntableCamera;

                foreach (TurntableCameraLocation loc in turntable.CurrentCharacterTurntableInstance.cameraLocations) {
                    if (loc.locationId == camLocationId) {

                        Debug.Log("Camera Location: " + loc.locationId.ToString());

                        localLocation = loc.locationObject.transform.position;
                        localRotation = loc.locationObject.transform.rotation;
                        break;
                    }
                }

                // account for screen aspect ratio:
                // camera's center when at scene controller location must at characterLocation

                Vector3 camPoint = uiCamera.WorldToScreenPoint(characterLocation.transform.position);

                // temp set up camera to desired transform
                Vector3 origPosition = transcam.transform.position;
                // The camera is moved for a moment to take its projection at the target pose and
                // is then put back.
                Quaternion origRotation = transcam.transform.rotation;
                transcam.transform.position = localLocation;
                transcam.transform.rotation = localRotation;

                // cast screen center in to world with char location depth using transcam
                Vector3 centerPoint = new Vector3(transcam.pixelWidth * 0.5f, transcam.pixelHeight * 0.5f, localLocation.magnitude);
                Vector3 worldCenter = transcam.ScreenToWorldPoint(centerPoint);

                // offset screenpoint by that distance
                camPoint.z = centerPoint.z;
                // Shifts the target by the world distance between the screen centre and the
                // character's screen point, at the same depth.
                localLocation += worldCenter - transcam.ScreenToWorldPoint(camPoint);

                transcam.transform.position = origPosition;
                transcam.transform.rotation = origRotation;

                // tween to target
                HOTween.To(transcam.transform, 0.5f, "position", localLocation);
                // Both tweens run for 0.5 seconds from the camera's restored pose.
                HOTween.To(transcam.transform, 0.5f, "rotation", localRotation);
            }
        }
    }

    /// <summary>
    /// Waits one frame so that the turntable has updated before it is read.
    /// </summary>
    IEnumerator LateRefresh(TurntableCameraLocationId turntableCamLocation) {
        // character controller does not update turntablecode until lateupdate
        yield return null;

        RefreshCamera(turntableCamLocation);
    }
}
