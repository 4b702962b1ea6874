using UnityEngine;

public class CameraVictory : CameraModeInterface
{
	
}
