using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the effect set for each kind of damage event at the model.
/// </summary>
public class DamageVFX : MonoBehaviour
{
	[System.Serializable]
	public class Effect
	{
		public DamageType type;
		public GameObject prefab;
	}

	public List<Effect> effects = new List<Effect>();

	public void TriggerDamageType(DamageType type)
	{
		foreach (Effect effect in effects) {
			if (effect.type == type && effect.prefab != null) {
				ParticleFactory.Instance.GetParticleSystem(effect.prefab).transform.position = transform.position;
			}
		}
	}
}
