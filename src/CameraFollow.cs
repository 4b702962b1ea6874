/*
 * Camera mode for Follow, using only the inherited base smoothing.
 */
using UnityEngine;

public class CameraFollow : CameraModeInterface
{
}
