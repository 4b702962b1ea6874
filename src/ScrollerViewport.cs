using UnityEngine;

/// <summary>
/// This script limits the camera's viewport to the edges defined by the top left and bottom right transforms.
/// </summary>

[AddComponentMenu("Tanuki/Scroller Viewport")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class ScrollerViewport : MonoBehaviour
{
	
	// Cache the source camera we're going to use for screen coordinate calculations
	public Camera sourceCamera;
	
	// Viewport edges
	public Transform topLeft;
	public Transform bottomRight;
	
	// Cache your camera (the one this script is attached to)
	private Camera mCam;
	
	// Target size of the viewport (affected by the viewport's size after cropping)
	public float fullSize = 1.0f;
	
	// Do we want to round coordinates to nearest pixel (prevents artifacts in pixel-perfect games)
	public bool roundCoordinates = true;
	
	// If none of the screen is visible, camera will be pushed offscreen to a hard to get to place. This fixes that.
	protected Vector3 offscreenPositionFix = new Vector3(0f,0f,0f);

	void Start ()
	{
		// Cache the camera
		mCam = camera;
		
		// If unset, use the main camera
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// Update runs before LateUpdate, so this undoes last frame's shift and LateUpdate measures the
	/// corners from the unshifted position.
	/// </summary>
	void Update ()
	{
		// Conditionally move the camera to its default place (so the offscreenPositionFix below has something to work with)
		transform.localPosition -= offscreenPositionFix;
		
		// Reset the offscreenPositionFix to zero (needed for when this fix is not being applied any longer)
		offscreenPositionFix = new Vector3(0f,0f,0f);
	}
	
	void LateUpdate ()
	{
		// Only adjust the camera if the border transforms are set
		if (topLeft != null && bottomRight != null)
		{
			// Cache some of the old calculations (which takes some calculations)
			Vector3 screenTopLeft = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 screenBottomRight = sourceCamera.WorldToScreenPoint(bottomRight.position);
			
			// Calculate the viewports
			Rect viewport = new Rect(
				(screenTopLeft.x)/Screen.width,
				(screenBottomRight.y)/Screen.height,
				(screenBottomRight.x - screenTopLeft.x) /Screen.width,
				(screenTopLeft.y - screenBottomRight.y) /Screen.height
			);
			
			// Clip the part left of the screen and shift the camera to match, e.g. x = -0.1 on a
			// 1000 px screen adds 50 to the fix and takes 0.1 off the width.
			if (viewport.x < 0) {
				offscreenPositionFix.x -= Screen.width*.5f*viewport.x;
				viewport.width += viewport.x;
				viewport.x = 0;
			}
			if (viewport.y < 0) {
				offscreenPositionFix.y -= Screen.height*.5f*viewport.y;
				viewport.height += viewport.y;
				viewport.y = 0;
			}

			// Past the right or top edge only the width or height shrinks; the origin stays put.
			if (viewport.x + viewport.width > 1) {
				offscreenPositionFix.x -= Screen.width*.5f*(viewport.x + viewport.width - 1);
				viewport.width = 1-viewport.x;
			}
			if (viewport.y + viewport.height > 1) {
				offscreenPositionFix.y -= Screen.height*.5f*(viewport.y + viewport.height - 1);
				viewport.height = 1-viewport.y;
			}
			
			if (roundCoordinates)
			{
				// Round the position the camera will actually take, including the fix, e.g. 3.4
				// adds -0.4 so it lands on 3.
				Vector3 currentLocalPos = transform.localPosition + offscreenPositionFix;
				offscreenPositionFix.x += Mathf.Round(currentLocalPos.x) - currentLocalPos.x;
				offscreenPositionFix.y += Mathf.Round(currentLocalPos.y) - currentLocalPos.y;
			}
			
			transform.localPosition += offscreenPositionFix;
			
			// Set the orhographic size
			float screenSize = fullSize*viewport.height;
			
			// Only set viewport when needed to prevent repeated calls
			if (viewport != mCam.rect) {
				mCam.rect = viewport;
			}
			
			// Only reset ortographic size when it is needed to limit repeating calls
			if (mCam.orthographicSize != screenSize) {
				mCam.orthographicSize = screenSize;
			}
		}
	}
	
	
}
