/*
 * Camera mode for JumpUp, using only the inherited base smoothing.
 */
using UnityEngine;

public class CameraJumpUp : CameraModeInterface
{

}
