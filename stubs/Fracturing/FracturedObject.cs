// Plain stand-in of the Ultimate Fracturing plug-in's FracturedObject: they keep what they are given and answer not available
// where asked. There are no chunks, so an explosion does nothing.
using UnityEngine;

public class FracturedObject : MonoBehaviour
{
	public void Explode(Vector3 position, float force)
	{
	}
}
