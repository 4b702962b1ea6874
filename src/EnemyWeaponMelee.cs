/*
 * Melee variant that adds no members; all of its behavior comes from EnemyWeapon.
 */
using UnityEngine;

public class EnemyWeaponMelee : EnemyWeapon {
	
}
