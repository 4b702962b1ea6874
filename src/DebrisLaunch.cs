/*
 * Throws a set of child rigidbodies outward from a source point and hides the whole object after
 * lifetime seconds; Reset puts the pieces back. Launch records each piece's local pose the first
 * time it runs, and Reset relies on those records, so Reset does nothing until Launch has been
 * called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DebrisLaunch : MonoBehaviour {
	public List<Transform> subObjects = null;
	public int leftAngleMin = 10;
	public int leftAngleMax = 25;
	public int rightAngleMin = 10;
	public int rightAngleMax = 25;
	public int upAngleMin = 10;
	public int upAngleMax = 25;
	public int velocityMagnitude = 35;
	public float lifetime = 3.0f;

	bool launched = false;
	/// <summary>
	/// Local poses stored in the same order as subObjects. Launch adds an entry only when the list
	/// length equals the current index, so later launches keep the poses recorded on the first
	/// launch.
	/// </summary>
	private List<Vector3> subObjectPos = new List<Vector3>();
	private List<Quaternion> subObjectRot = new List<Quaternion>();
	
	public void Launch(Transform source) {
		launched = true;
		for (int i = 0; i < subObjects.Count; i++) {
			Transform tr = subObjects[i];
			if (subObjectPos.Count == i) {
				subObjectPos.Add(tr.localPosition);
				subObjectRot.Add(tr.localRotation);
			}
			
			Vector3 dir = Vector3.forward;
			// Pieces to the right of the source yaw right and the others yaw left. Random.Range
			// with ints excludes the max, so the defaults give 10 to 24 degrees.
			if (tr.position.x > source.position.x) {
				int angle = Random.Range(rightAngleMin, rightAngleMax);
				dir = Quaternion.Euler(0, angle, 0) * dir;
			} else {
				int angle = Random.Range(leftAngleMin, leftAngleMax);
				dir = Quaternion.Euler(0, -angle, 0) * dir;
			}
			int up = Random.Range(upAngleMin, upAngleMax);
			// Pitch is applied after yaw and the direction stays unit length, so velocityMagnitude
			// alone sets the speed: 35 units per second, applied as an instant velocity change.
			dir = Quaternion.Euler(up, 0, 0) * dir;
			
			dir *= velocityMagnitude;
			
			tr.rigidbody.AddForce(dir, ForceMode.VelocityChange);
			float angForce = 5000;
			Vector3 angMomentum = Random.insideUnitSphere * angForce;
			tr.rigidbody.AddTorque(angMomentum);
		}
		
		StartCoroutine(DestroyCarCoroutine());
	}
	
	IEnumerator DestroyCarCoroutine() {
		yield return new WaitForSeconds(lifetime);
		gameObject.SetActive( false );
	}
	
	public void Reset () {
		if (launched) {
			for (int i = 0; i < subObjects.Count; i++) {
				if (subObjects[i].rigidbody != null) {
					subObjects[i].rigidbody.velocity = Vector3.zero;
					subObjects[i].rigidbody.angularVelocity = Vector3.zero;
				}
				subObjects[i].localPosition = subObjectPos[i];
				subObjects[i].localRotation = subObjectRot[i];
			}
		}
	}
}
