using UnityEngine;

public enum CameraEffect
{
	/// <summary>
	/// Camera effect kinds; each one is run through CameraEffectInterface.
	/// </summary>
	Shake
}
