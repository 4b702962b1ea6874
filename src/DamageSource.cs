/*
 * Damage sources expose one call to recompute their damage modifiers.
 */
using UnityEngine;


public interface DamageSource
{
	void UpdateDamageModifiers();
}
