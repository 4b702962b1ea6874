/*
 * Relation kinds: self, target, absolute, speed, maintain variants, avoid.
 */
using UnityEngine;

public enum Relation
{
	Unused, Self, Target, Absolute, Speed, Maintain, MaintainRobot, MaintainAlt, Avoid
}
