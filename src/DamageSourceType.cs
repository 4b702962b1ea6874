/*
 * Damage origin kinds, such as projectile, melee, obstacle and land mine.
 */
using UnityEngine;

public enum DamageSourceType
{
	Projectile, Melee, Obstacle, Continuous, LandMine, Dino
}
