/*
 * Camera position, look-at and field of view, each with a velocity.
 */
using UnityEngine;

public struct CameraState
{
	public Vector3 position;
	public Vector3 positionVelocity;
	public Vector3 lookAt;
	public Vector3 lookAtVelocity;
	public float fov;
	public float fovVelocity;
}
