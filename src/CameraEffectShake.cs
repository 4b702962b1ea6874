/*
 * Component that holds only a public Camera reference, with no behavior.
 */
using UnityEngine;

public class CameraEffectShake : MonoBehaviour
{
    public Camera camera;   
}
