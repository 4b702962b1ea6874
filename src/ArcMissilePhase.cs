/*
 * Enum with two arc missile phase values: Scatter and FindLane.
 */
using UnityEngine;

public enum ArcMissilePhase
{
	Scatter,
	FindLane
}
