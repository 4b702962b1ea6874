/*
 * Drives a timed attack cycle for a ranged enemy: a tell phase, a firing phase and a cool-down. It
 * signals the owning Enemy when the weapon is raised, used, fired and lowered. Update runs the
 * cycle from currentAttackTime. Each shot takes a pooled projectile through GetNewProjectile and
 * spawns a muzzle flash. Subclasses change the shot by overriding Fire, FireAtActor,
 * TriggerMuzzleFlash or KillMuzzleFlash.
 */
using UnityEngine;

public class EnemyWeaponRanged : EnemyWeapon {
	public GameObject projectilePrefab;
	public bool fireAtPlayer;
	public bool fireDownAtPlayer;
	public bool turnTowardsPlayer;
	private bool raiseWeapon;
	
	public float fireRate;
	private float currentShotSpacing;
	public GameObject muzzleFlashPrefab;
	protected GameObject muzzleFlash;
	public bool turnWhenNotFiring = true;
	public EnemyAudio.RangedWeaponClip.AudioType audioType;
	
	public override void Initialize() {
		base.Initialize();
		
		// Start firing next time over, no matter what
		currentShotSpacing = 0.0f;
		// The next Update tells the Enemy once to raise the weapon.
		raiseWeapon = true;
		
		// The base call has just set attacking to true, so this turns the enemy to 180 whenever a
		// Mover exists and turnWhenNotFiring is on.
		if (mover && attacking && turnWhenNotFiring) {
			mover.RotateTowards(180);
		}
		KillMuzzleFlash();
	}
	
	public virtual void Update() {
		currentAttackTime += Time.deltaTime;
		
		if (raiseWeapon) {
			raiseWeapon = false;
			
			enemy.TriggerRaiseRangedWeapon(this);
		}
		
		if (attacking) {
			// Worked cycle with tellTime, attackTime and coolDownTime all 1: the tell runs from 0
			// to 1 s and shooting from 1 to 2 s. Then Initialize resets the timer, and this branch
			// switches to cool-down until the timer reaches 1 s again.
			if (currentAttackTime >= (tellTime + attackTime)) {
				Initialize();
				
				// Initialize leaves attacking true and turns the enemy to 180, so both are
				// overridden right after it.
				attacking = false;
				raiseWeapon = false;
				enemy.TriggerLowerRangedWeapon(this);
				
				if (turnWhenNotFiring) {
					mover.RotateTowards(0); // Reset their orientation
				}
			}
		} else {
			if (currentAttackTime >= coolDownTime) {
				// The timer restarts at zero so that the next tell phase is measured from here.
				currentAttackTime = 0.0f;
				
				attacking = true;
				enemy.TriggerRaiseRangedWeapon(this); // Could be LowerRangedWeapon if cool down time is long enough
				
				if (turnWhenNotFiring) {
					mover.RotateTowards(180);
				}
			}
		}
		
		if (attacking) {
			enemy.TriggerUseRangedWeapon(this);
			
			if (currentAttackTime < tellTime) {
				// Telegraph
				if (tellObject != null) {
					tellObject.SetActive(true);
				}
			} else {
				// Shoot the weapon
				
				if (tellObject != null) {
					tellObject.SetActive(false);
				}
				
				// Initialize sets the spacing to 0, so the first shot comes on the first frame
				// past the tell. Later shots follow every fireRate seconds.
				currentShotSpacing -= Time.deltaTime;
				if (currentShotSpacing <= 0.0f) {
					currentShotSpacing = fireRate;
					
					// Turn if we need to
					if (turnTowardsPlayer && playerActor) {
						transform.LookAt(playerActor.transform);
					}
					
					enemy.TriggerFireRangedWeapon(this, audioType);
					
					// Create projectile
					if (fireAtPlayer) {
						FireAtActor(playerActor, false);
					} else if (fireDownAtPlayer) {
						FireAtActor(playerActor, true);
					} else {
						Fire();
					}
					
				} // End shoot weapon down
			} // End telegraph check else
		} // End attacking
	} // End Update
	
	public Projectile GetNewProjectile() {
		GameObject newProjectile = ProjectileGenerator.Instance.GetProjectile(projectilePrefab, enemy.affinityId);
		
		Projectile projectile = newProjectile.GetComponentInChildren<Projectile>();
		// A damage of zero keeps whatever damage the projectile prefab already carries.
		if (damage != 0) {
			projectile.damage.damageAmount = damage;
		}
		return projectile;
	} // GetNewProjectile
	
	// Should be overridden by those other classes
	public virtual void Fire() {
		Projectile projectile = GetNewProjectile();
		projectile.Fire(transform);
		TriggerMuzzleFlash(transform);
		projectile.sourceWeapon = this;
	}
	
	public void FireCritical(Actor targetActor) {
		Projectile projectile = GetNewProjectile();
		// Scales the projectile's own damage by the configured critical ranged multiplier.
		projectile.damage.damageAmount *= (float) Singleton<DataModelManager>.Instance.DataModel.Config.CritRangedMultiplier;
		projectile.Fire(transform, targetActor);
		
		TriggerMuzzleFlash(transform);
		projectile.sourceWeapon = this;
	} // FireCritical
	
	public virtual void FireAtActor(Actor targetActor, bool maskX) {
		Projectile projectile = GetNewProjectile();
		projectile.Fire(transform, targetActor, maskX);
		
		TriggerMuzzleFlash(transform);
		projectile.sourceWeapon = this;
	}
	
	protected virtual GameObject TriggerMuzzleFlash(Transform weaponHookTransform) {
		if (muzzleFlashPrefab) {
			Enemy enemy = Utilities.GetComponentInParents<Enemy>(weaponHookTransform.transform);
			
			// Play particles from weaponHookTransform
			muzzleFlash = ParticleFactory.Instance.GetParticleSystem(muzzleFlashPrefab);
			
			MatchPosition matchPosition = muzzleFlash.GetComponent<MatchPosition>();
			if (matchPosition) {
				matchPosition.MatchTransform(weaponHookTransform);
			}
		} else {
			Debug.LogWarning("No muzzle flash assigned to weapon " + name);
		}
		// With no prefab set, this returns the previous muzzleFlash, which may be null.
		return muzzleFlash;
	}
	
	protected virtual void KillMuzzleFlash () {
	}
}
