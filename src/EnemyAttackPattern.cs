/*
 * Enemy attack movement patterns, such as lane, tracking, charge and leap.
 */
using UnityEngine;

[System.Serializable]
public enum EnemyAttackPattern
{
	Moving,
	Lane,
	Tracking,
	Custom,
	Stationary,
	Charge,
	ChargeFire,
	MovingLR,
	MovingRL,
	Random,
	Leap,
	TowardPlayer
}
