/*
 * While enabled, jitters the current camera's side and above look-at offsets every LateUpdate.
 * OnEnable saves the original offsets and OnDisable restores them. Awake takes the first
 * CameraManager found under the root, including inactive ones.
 */
using UnityEngine;

/// <summary>
/// Apply the recoil screen effect.  Drop this on an animated object.
/// </summary>
public class RecoilShake : MonoBehaviour
{
    public float maxX;
    public float minX;
    public float maxY;
    public float minY;
	public bool xRelative;
	public bool yRelative;
	public float minXRange;
	public float maxXRange;
	public float minYRange;
	public float maxYRange;
    
    private CameraManager mgr;
    private CameraModeInterface camera;
	private float oldLookAbove;
	private float oldLookSide;

    void Awake()
    {
        mgr = transform.root.GetComponentsInChildren<CameraManager>(true)[0];
    }

    void OnEnable()
    {
        camera = mgr.CurrentCamera;
        oldLookAbove = camera.lookatAbove;
        oldLookSide = camera.LookAtSide;
    }

    void LateUpdate()
    {
		float xRange = Random.Range(minXRange, maxXRange);
		float yRange = Random.Range(minYRange, maxYRange);
		// Relative mode adds the jitter to the camera's current, already-shaken offset and caps it
		// at maxX, so the offset can climb across frames up to the cap. For example, side 0.2 plus
		// a jitter of 0.1 gives 0.3.
		if (xRelative) {
			xRange += camera.LookAtSide;
			xRange = Mathf.Min(xRange, maxX);
		}
		if (yRelative) {
			yRange += camera.lookatAbove;
			yRange = Mathf.Min(yRange, maxY);
		}
		camera.LookAtSide = xRange;
		camera.lookatAbove = yRange;
    }

    void OnDisable()
    {
        camera.lookatAbove = oldLookAbove;
        camera.LookAtSide = oldLookSide;
    }
}
