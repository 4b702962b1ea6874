/*
 * Pools projectile instances through an InstanceCache and keeps live ones under an "Active
 * Projectiles" child. GetProjectile retrieves or creates an instance, reinitializes it and zeroes
 * its motion. ReleaseProjectile, called from Projectile.Release, stores it back.
 */
using UnityEngine;

public class ProjectileGenerator : Singleton<ProjectileGenerator> {
	private InstanceCache projectileCache;
	private int numLiveInstances;
	private GameObject actives;

	public void Awake() {
		GameObject inactive = new GameObject();
		inactive.name = "Inactive Projectiles";
		inactive.transform.parent = transform;
		// The cache is given the inactive container to hold stored instances.
		projectileCache = new InstanceCache(inactive);

		actives = new GameObject();
		actives.name = "Active Projectiles";
		actives.transform.parent = transform;
	}

	public void CleanData()
	{
		projectileCache.ClearCache();
	}

	public GameObject GetProjectile(GameObject prefab, int affinityId) {
		GameObject newProjectile = projectileCache.RetrieveOrCreate<Projectile>(prefab);
		Projectile projectileComponent = newProjectile.GetComponentInChildren<Projectile>();

		numLiveInstances++;
		// Runs on every retrieval, new or reused, so each launch starts with age 0 and prefab
		// damage.
		projectileComponent.Initialize(prefab, affinityId);
		newProjectile.transform.parent = actives.transform;
		if (newProjectile.rigidbody != null) {
			// Clears leftover motion from the instance's previous use, so the velocity change
			// added in Projectile.Fire starts from rest.
			newProjectile.rigidbody.velocity = Vector3.zero;
			newProjectile.rigidbody.angularVelocity = Vector3.zero;
		}

		return newProjectile;
	}

	public void ReleaseProjectile(Projectile projectile) {
		numLiveInstances--;
		projectileCache.Store<Projectile>(projectile);
	}
}
