/*
 * Adds a minimum and maximum spawn distance to a serializable MoveSequence.
 */
using UnityEngine;

[System.Serializable]
public class EntranceMoveSequence : MoveSequence
{
	public float minDistanceToSpawn;
	public float maxDistanceToSpawn;
}
