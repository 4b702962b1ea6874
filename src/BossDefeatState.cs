/*
 * Three boss defeat sequence states, from waiting through to done.
 */
using UnityEngine;

public enum BossDefeatState
{
	WaitForDefeat,
	Defeat,
	Done
}
