/*
 * Camera mode for RoadRageFollow, using only the inherited base smoothing.
 */
using UnityEngine;

public class CameraRoadRage : CameraModeInterface
{
	
}
