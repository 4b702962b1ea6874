/*
 * Spawn method values: Waves and GroupPower.
 */
using UnityEngine;

[System.Serializable]
public enum SpawnMethod
{
	Waves, GroupPower
}
