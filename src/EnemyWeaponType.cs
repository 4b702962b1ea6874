/*
 * Enemy weapon kinds, including mines, fist, missile, and None.
 */
using UnityEngine;

[System.Serializable]
public enum EnemyWeaponType
{
	Plasma, Beam, Shotgun, Machine, SmallMine, LargeMine, TripMine, Fist, None, Lockdown, Missile, Stinger
}
