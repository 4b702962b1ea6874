/*
 * Takes a particle system for prefab from the shared ParticleFactory and moves it to the given
 * position.
 */
using UnityEngine;

public class DieEffect : MonoBehaviour {
	public Transform prefab;
	
	public void Fire(Vector3 position) {
		GameObject res = Singleton<ParticleFactory>.Instance.GetParticleSystem(prefab.gameObject);
		res.transform.position = position;
	}
}
