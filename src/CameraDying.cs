/*
 * Camera mode for DyingFollow, using only the inherited base smoothing.
 */
using UnityEngine;

public class CameraDying : CameraModeInterface
{
	
}
