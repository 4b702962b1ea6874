/*
 * Enemy weapon slots: Primary and Secondary.
 */
using UnityEngine;

public enum EnemyWeaponSlot
{
	Primary,
	Secondary
}
