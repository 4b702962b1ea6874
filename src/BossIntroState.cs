/*
 * Boss intro sequence states, from waiting for entry to done.
 */
using UnityEngine;

public enum BossIntroState
{
	WaitForEntry,
	Entry,
	FaceGunOut,
	FaceGunIn,
	Done
}
