/*
 * Player action states, mostly one bit each, so several can be held together in one value.
 */
using UnityEngine;

public enum PlayerActionState
{
	None 			= 0x00000000,
	SlideLeft		= 0x00000001,
	SlideRight 	    = 0x00000002,
	Jump 			= 0x00000004,
	Dead 			= 0x00000008,
	AttackRam 		= 0x00000010,
	CarForm 		= 0x00000020,
	RobotForm 		= 0x00000040,
	CrashThru	 	= 0x00000080,
	Dash 			= 0x00000100,
	AttackDash 	    = 0x00000200,
	GotHit			= 0x00000400,
	RoadRage        = 0x00000800,
	AltToMelee      = 0x00001000,
	Transforming    = 0x00002000,
	DashDelay       = 0x00004000,
	MissionEnd      = 0x00008000,
	DashAtkShootDelay = 0x00010000,
	DashShootDelay    = 0x00020000,
	Shooting 		= 0x00040000,
	AltMelee 		= 0x00080000,
	AltShooting 	= 0x00100000,		
	Stationary  	= 0x00200000,
	/// <summary>
	/// All sets every bit except the sign bit, and NotSet (-1) sets every bit.
	/// </summary>
	All 			= 0x7FFFFFFF,
	NotSet			= -1,
	/// <summary>
	/// These aliases share Dash's and AttackDash's bits, so they cannot be told apart from those
	/// values.
	/// </summary>
	DashEnter		= Dash,
	DashExit		= Dash,
	RobotAttackDash	= AttackDash,
	/// <summary>
	/// Declared after the aliases but still distinct bits above Stationary.
	/// </summary>
	DamageInvincible = 0x00400000,
	LavaInvincible	= 0x00800000
}
