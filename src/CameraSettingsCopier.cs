/*
 * Mirrors a reference camera's field of view and near clip plane onto this camera once per frame.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Copies settings from one camera to another
/// </summary>
[RequireComponent(typeof(Camera))]
public class CameraSettingsCopier : MonoBehaviour
{
	public Camera referenceCamera;
	
	private Camera myCamera;
	
	private void Awake()
    {
		myCamera = GetComponent<Camera>();
	}
	
	private void LateUpdate()
    {
		StartCoroutine(CopySettings());
	}
	
	private IEnumerator CopySettings()
    {
		// Waiting for the frame's end means any late-update changes to the reference camera, such
		// as CameraManager's FOV, are already applied.
		yield return new WaitForEndOfFrame();
		
		if (referenceCamera)
        {
			myCamera.fieldOfView = referenceCamera.fieldOfView;
			myCamera.nearClipPlane = referenceCamera.nearClipPlane;
		}
		else
        {
			Debug.LogWarning("No reference camera provided!");
		}
	}
}
