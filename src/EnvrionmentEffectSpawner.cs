using UnityEngine;

public class EnvrionmentEffectSpawner : MonoBehaviour {
	
	public Transform effectPrefab;
	
	// when we enable, spawn a copy of our effect prefab!
	void OnEnable() {
		// Each time this object is enabled, it spawns a fresh effect at its own position.
		GameObject effect = ParticleFactory.Instance.GetParticleSystem(effectPrefab.gameObject);
		effect.transform.position = transform.position;
	}
}
