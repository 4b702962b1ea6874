/*
 * Damage receivers accept either a full AttackInfo or a plain amount.
 */
using UnityEngine;


public interface DamageReceiver
{
	void TakeDamage (AttackInfo damage);
	void TakeDamage (float amount);
}
