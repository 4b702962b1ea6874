/*
 * Turns the object each frame toward a fixed target rotation, optionally keeping its starting yaw.
 */
using UnityEngine;
using TF2Environment;


public class RotateTo : MonoBehaviour {
	public Vector3 destRotation;
	public float degreesPerSecond;
	public bool inheritY;
	
	private Quaternion destQuat;
	
	// Use this for initialization
	void Start () {
		if (inheritY) {
			Vector3 origRotation = transform.rotation.eulerAngles;
			destRotation.y = origRotation.y;
		}
		destQuat = Quaternion.Euler(destRotation);
	}
	
	// Update is called once per frame
	void Update () {
		// Moves a fraction of the remaining rotation each frame, for example 2 * 0.016 = 3.2%,
		// easing in; a fraction of 1 or more snaps.
		transform.rotation = Quaternion.Slerp(transform.rotation, destQuat, Time.deltaTime * degreesPerSecond);	
	}
}
