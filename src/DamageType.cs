/*
 * Damage event kinds, including collision, death and melee or ranged hits.
 */
using UnityEngine;

public enum DamageType
{
	ObjectCollision, Damage, Died, DamageMelee, DamageRanged, DamageDino
}
