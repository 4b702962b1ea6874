/*
 * Ranged weapon that fires numProjectiles shots in a random cone around the world back direction
 * and splits its damage among them.
 */
using UnityEngine;

public class EnemyWeaponShotgun : EnemyWeaponRanged {
	public int numProjectiles = 5;
	public float vertSpread = 5.0f;
	public float horizSpread = 5.0f;

	public override void Fire() {	
		for (int i = 0; i < numProjectiles; i++) {
			Projectile projectile = GetNewProjectile();
			
			// The transform is turned only for projectile.Fire and restored afterwards, so the
			// weapon's own facing is unchanged.
			Quaternion oldRotation = transform.rotation;
			transform.rotation = Quaternion.LookRotation(Vector3.back);
			transform.rotation *= Quaternion.Euler(new Vector3(Random.Range(-vertSpread, vertSpread), Random.Range(-horizSpread, horizSpread), 0));
			projectile.Fire(transform);
			transform.rotation = oldRotation;
			projectile.sourceWeapon = this;
		}
		
		TriggerMuzzleFlash(transform);
	}
	
	public override void SetDamage(float damage_) {
		// Damage is split evenly: 10 over 5 projectiles gives 2 each.
		damage = damage_ / numProjectiles;
	}
}
