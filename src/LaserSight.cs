/*
 * Stretches the beam along its local z to the first hit within maxBeamLength, or to the full
 * length.
 */
using UnityEngine;

public class LaserSight : MonoBehaviour {
	public float maxBeamLength = 150f;

	private int layerMask = Constants.LayerMasks.Player | Constants.LayerMasks.Enemy | Constants.LayerMasks.Obstacle | Constants.LayerMasks.ObstacleTumble;

	public void SetLayerMask(int layerMask_) {
		layerMask = layerMask_;
	}

	private void FixedUpdate() {
		float beamLength = maxBeamLength;
		RaycastHit raycast;
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		Debug.DrawRay(transform.position, forward * maxBeamLength, Color.red, Time.deltaTime, true);
		if (Physics.Raycast(transform.position, forward, out raycast, maxBeamLength, layerMask)) {
			beamLength = raycast.distance;
		}

		// Net effect sets scale z to beamLength; for example z 150 with a hit at 40 gives 150 -
		// 150 + 40 = 40.
		transform.localScale += new Vector3(0f, 0f, -transform.localScale.z + beamLength);
	}
}
