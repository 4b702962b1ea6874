/*
 * Spawns pooled projectiles from ProjectileGenerator, stamps them with damage from the assigned
 * ranged weapon, and launches them from weaponHook. Each Fire variant goes through
 * GetNewProjectile and then Projectile.Fire. GunControllerShotgun fires several pellets, tilting
 * the hook at random for each.
 */
using UnityEngine;
using ThriftDataModel;
using ThriftProtocol;

public class GunController : MonoBehaviour {
	public GameObject projectilePrefab;
	public GameObject weaponHook;
	[System.Obsolete("overrideDamage is obsolete, do not use")]
	public float overrideDamage;
	private WeaponRanged baseWeaponDefinition;
	private RangedWeapon baseWeapon;
	public CombatBehavior combatBehavior;

	public RangedWeapon BaseWeapon {
		get {
			return baseWeapon;
		} set {
			baseWeapon = value;
			// The setter dereferences value, so BaseWeapon must not be assigned null; the cached
			// definition supplies the affinity used by GetNewProjectile.
			baseWeaponDefinition = DataModelManager.Instance.DataModel.RangedWeaponDefinitionForId(baseWeapon.DefinitionId);
		}
	}

	public Vector3 GetVelocity() {
		// Walks up from this transform and returns the first rigidbody velocity it finds; zero if
		// none is found before the root.
		for (Transform current = transform; current != null; current = current.parent) {
			if (current.rigidbody) {
				return current.rigidbody.velocity;
			} if (GetComponent<Actor>() != null) {
				return Vector3.zero;
			}
		}
		return Vector3.zero;
	}

	public Projectile GetNewProjectile(CombatBehavior combatBehavior) {
		// -1 is passed as the affinity when no weapon definition is set.
		int affinityId = (baseWeaponDefinition == null) ? -1 : baseWeaponDefinition.AffinityId;
		GameObject newProjectile = ProjectileGenerator.Instance.GetProjectile(projectilePrefab, affinityId);
		Projectile projectileScript = newProjectile.GetComponentInChildren<Projectile>();
		projectileScript.gun = this;

		// Without a weapon, the projectile keeps the damage amount that Initialize copied from its
		// prefab.
		if (baseWeapon != null) {
			projectileScript.damage.damageAmount = baseWeapon.DpRanged;
			projectileScript.damage.weaponId = baseWeapon.DefinitionId;
			if (baseWeaponDefinition != null) {
				projectileScript.damage.affinityId = baseWeaponDefinition.AffinityId;
			}
		}

		return projectileScript;
	}

	public virtual void Fire() {
		Projectile projectile = GetNewProjectile(combatBehavior);
		projectile.Fire(weaponHook.transform, null, false);
	}

	public void FireCritical(Actor targetObject) {
		Projectile projectile = GetNewProjectile(combatBehavior);
		// Example: a base DpRanged of 10 with a CritRangedMultiplier of 1.5 yields 15.
		projectile.damage.damageAmount *= (float)DataModelManager.Instance.DataModel.Config.CritRangedMultiplier;
		projectile.damage.IsCrit = true;
		projectile.Fire(weaponHook.transform, targetObject, false);
	}

	public virtual void FireAtActor(Actor targetActor, bool maskX = false) {
		Projectile projectile = GetNewProjectile(combatBehavior);
		// Initialize does not reset IsCrit, so a pooled projectile could otherwise keep the flag
		// from an earlier critical shot.
		projectile.damage.IsCrit = false;
		projectile.Fire(weaponHook.transform, targetActor, maskX);
	}
}

public class GunControllerShotgun : GunController {
	public int numProjectiles;
	public float vertSpread;
	public float horizSpread;
	
	public override void Fire () {
		for (int i = 0; i < numProjectiles; i++) {
			Projectile projectile = GetNewProjectile(combatBehavior);
			Quaternion origRotation = weaponHook.transform.rotation;
			// Random pitch in [-vertSpread, vertSpread] and yaw in [-horizSpread, horizSpread],
			// applied on top of the hook's aim.
			weaponHook.transform.rotation *= Quaternion.Euler( new Vector3( Random.Range(-vertSpread, vertSpread), Random.Range(-horizSpread, horizSpread), 0f) );
			projectile.Fire(weaponHook.transform, null, false);
			// Restores the hook so each pellet's spread starts from the true aim instead of
			// accumulating.
			weaponHook.transform.rotation = origRotation;
		}
	}
}
