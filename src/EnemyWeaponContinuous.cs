/*
 * Ranged weapon that fires once per attack phase and keeps a single muzzle flash alive for the
 * whole phase.
 */
using UnityEngine;

public class EnemyWeaponContinuous : EnemyWeaponRanged {	
	public override void Initialize() {
		base.Initialize();
		
		// A very large spacing means that only the first shot after the tell fires within an
		// attack phase.
		fireRate = 99999;
	}
	
	protected override GameObject TriggerMuzzleFlash(Transform weaponHookTransform) {
		GameObject muzzleFlash = base.TriggerMuzzleFlash(weaponHookTransform);
		CachedParticleSystem cachedParticleSystem = muzzleFlash.GetComponent<CachedParticleSystem>();
		
		// The flash is not timed out here. KillMuzzleFlash releases it to the ParticleFactory, and
		// the base Initialize calls that at the end of each attack phase.
		cachedParticleSystem.lifespan = -1;
		return muzzleFlash;
	}
	
	protected override void KillMuzzleFlash() {
		// Kill muzzle flash
		if (muzzleFlash) {
			ParticleFactory.Instance.ReleaseParticleSystem(muzzleFlash.GetComponent<CachedParticleSystem>());
			muzzleFlash = null;
		}
	}
}
