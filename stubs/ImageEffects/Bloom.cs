// Plain stand-in of the Bloom image effect (Standard Assets): they keep what they are given and answer not available where
// asked. It keeps its intensity; nothing is drawn.
using UnityEngine;

public class Bloom : MonoBehaviour
{
	public float bloomIntensity = 0.5f;
}
