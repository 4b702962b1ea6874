/*
 * Ways an enemy enters: front, behind, sides, parked, drop, overpass.
 */
using UnityEngine;

[System.Serializable]
public enum EnemyEntrance
{
	Front,
	Behind,
	Side,
	Parked,
	Drop,
	OverpassStay,
	OverpassJump,
	Left, 
	Right,
	SideLeft,
	SideRight,
}
