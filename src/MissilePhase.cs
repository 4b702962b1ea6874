/*
 * Missile phases: Drop, then Fire.
 */
using UnityEngine;

public enum MissilePhase
{
	Drop,
	Fire
}
