/*
 * Enum with the two attack kinds, Melee and Ranged.
 */
using UnityEngine;

public enum AttackType
{
	Melee, Ranged
}
