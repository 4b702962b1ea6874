/*
 * Enemy animation indices starting from Idle at 0; None is -1.
 */
using UnityEngine;

public enum EnemyAnims
{
	None = -1,

	Idle,
	Run,
	Jump,
    Death,
	Attack1,
	Attack2,
	AltForm
}
