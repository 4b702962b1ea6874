/*
 * Enemy weapon choice between CMS and Secondary.
 */
using UnityEngine;

public enum EnemyWeaponSelect
{
	CMS,
	Secondary
}
