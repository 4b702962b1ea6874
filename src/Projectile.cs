/*
 * Drives a pooled projectile from launch to release. ProjectileGenerator hands out an instance and
 * calls Initialize; a GunController then calls Fire to aim it and set its velocity. Hits are found
 * by sweep tests in FixedUpdate at high speed and by OnCollisionEnter below minSweepSpeed, both
 * going to HandleCollision. Update returns the instance to the pool when no player exists, when it
 * falls killDistance behind the player, or when age reaches lifespan.
 */
using UnityEngine;

public class Projectile : MonoBehaviour, ICacheable {
	public float speed;
	public float lateralSpeed;
	public float lifespan;
	public AttackInfo damage;
	public float instantHitChance;
	public bool speedRelativeToShooter = true;
	public float killDistance = -5f;
	public EnemyWeapon sourceWeapon;
	public GunController gun;
	public GameObject muzzleFlashPrefab;
	private GameObject muzzleFlash;
	public GameObject impactVFX;
	private GameObject prefab;
	private Transform playerTransform;
	private Rigidbody thisRigidbody;
	/// <summary>
	/// Rotation authored on the prefab, captured in Awake and combined with the aim in Fire so
	/// model offsets survive.
	/// </summary>
	private Quaternion origRotation;
	protected float age;
	private int idNum;
	private float minSweepSpeed = 100f;  // minimal speed at which collision sweeps start happening

	public GameObject CacheKey() {
		return prefab;
	}

	private void Awake() {
		thisRigidbody = rigidbody;
		origRotation = transform.rotation;
		// Int Random.Range excludes its upper bound, so the id is an eight-digit number up to
		// 99999998.
		idNum = Random.Range(10000000, 99999999);
	}

	public void Initialize(GameObject prefabIn, int affinityId) {
		prefab = prefabIn;
		age = 0f;
		damage.targetVector = Vector3.zero;
		// Restores the prefab's base damage, since a gun may have scaled this instance's damage on
		// a previous use.
		damage.damageAmount = prefab.GetComponent<Projectile>().damage.damageAmount;
		damage.affinityId = affinityId;
		ParticleSystem[] particleSystems = GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem particleSystem in particleSystems) {
			// Stop, Clear and Play restarts each particle system so trails from the previous use
			// are not shown.
			particleSystem.Stop();
			particleSystem.Clear();
			particleSystem.Play();
		}
	}

	private void FixedUpdate() {

		// projectiles start at whatever speed, then decelerate.
		// when they are above the minSweepSpeed we use sweep tests to prevent missing collisions 
		// (which happen when the projectile moves over an obstacle faster than it takes the obstacle to move out of the way)
		// after reaching this speed, collisions are handled by the traditional physics/collider system.
		if( rigidbody.velocity.magnitude < minSweepSpeed ) {
			return; 
		}

		// adjust the sweep test region to match our velocity
		float sweepSpeed = thisRigidbody.velocity.magnitude * Time.fixedDeltaTime;

		// sweep test
		RaycastHit hitInfo = new RaycastHit();
		bool hit = thisRigidbody.SweepTest(thisRigidbody.velocity.normalized,out hitInfo, sweepSpeed);
		if( hit ) {
			// get the game object of the collider hit
			GameObject hitObject = hitInfo.collider.gameObject;
			// handle damage
			HandleCollision(hitObject,hitInfo.point);
		}
	}

	private void Update() {
		if (PlayerController.instance == null) {
			Release();
			return;
		} else if (playerTransform == null) {
			playerTransform = PlayerController.instance.transform;
		}

		// Negative once the projectile is behind the player; the default killDistance of -5
		// releases it 5 units behind.
		float distanceBehindPlayer = transform.position.z - playerTransform.position.z;
		if (distanceBehindPlayer < killDistance) {
			Release();
			return;
		}

		age += Time.deltaTime;
		if (age >= lifespan) {
			Release();
			return;
		}
	}

	public virtual void Release() {
		ProjectileGenerator.Instance.ReleaseProjectile(this);
	}

	public virtual void Fire(Transform weaponHookTransform, Actor targetActor = null, bool maskX = false) {
		Vector3 origPosition = weaponHookTransform.position;
		Quaternion origRotation = weaponHookTransform.rotation;

		if (targetActor != null) {
			// Aims 3 units above the target's origin unless the actor provides a hit target
			// transform.
			Vector3 targetPosition = targetActor.transform.position + Vector3.up * 3f;
			if (targetActor.HitTarget()) {
				targetPosition = targetActor.HitTarget().transform.position;
			}

			origRotation = Quaternion.LookRotation(targetPosition - origPosition, Vector3.up);

			// Only an exact 1 counts as an instant hit: damage is applied now and zeroed, so any
			// later collision deals none.
			if (instantHitChance == 1f) {
				targetActor.TakeDamage(damage);
				damage.damageAmount = 0f;
				PlayImpactEffects(targetPosition, targetActor);
			}
		}

		Vector3 eulerAngles = origRotation.eulerAngles;
		// Drops any roll from the aim, keeping only pitch and yaw.
		origRotation = Quaternion.Euler(eulerAngles.x, eulerAngles.y, 0f);
		transform.position = origPosition;
		transform.rotation = origRotation * this.origRotation;
		// Example: speed 50 fired from a shooter moving at 20 gives 70, in the aim direction
		// regardless of the shooter's heading.
		float velocity = speed + (speedRelativeToShooter ? gun.GetVelocity().magnitude : 0f);
		
		Vector3 velocityVector = origRotation * Vector3.forward * velocity;
		if (maskX) {
			velocityVector.x = 0f;
		}
		// VelocityChange adds to the current velocity, which ProjectileGenerator zeroes before
		// handing the instance out.
		thisRigidbody.AddForce(velocityVector, ForceMode.VelocityChange);
	}

	private void OnCollisionEnter(Collision collision) {
		// only use this method when speed is too slow to use sweeps
		if( rigidbody.velocity.magnitude >= minSweepSpeed ) {
			return;
		}
		HandleCollision(collision.gameObject,collision.contacts[0].point);
	}

	/// <summary>
	/// Dispatches on the layer hit. Obstacles are broken, walls only release the projectile, and
	/// land mines hitting the ground stay alive. Any other object is searched for an Actor on
	/// itself or its parents, which then takes damage.
	/// </summary>
	private void HandleCollision(GameObject hitObject, Vector3 collisionPoint) {
		bool hitSomething = true;
		// obstacles handled by their own script
		if (hitObject.layer == Constants.Layers.Obstacle) {
			TF2Environment.Obstacle obstacle = Utilities.GetComponentInParents<TF2Environment.Obstacle>(hitObject.transform);
			obstacle.Break(transform);
 		} else if (hitObject.layer == Constants.Layers.Ground) {
			if (damage.damageType == DamageSourceType.LandMine) {
				hitSomething = false;
				// A land mine is dropped to y = 0 and its velocity cancelled, so it stays on the
				// ground without being released.
				transform.position += new Vector3(0f, -transform.position.y, 0f);
				rigidbody.AddForce(-rigidbody.velocity, ForceMode.VelocityChange);
			}
		} else if (hitObject.layer != Constants.Layers.Wall) {
			Actor targetObject = hitObject.GetComponent<Actor>();
			if (targetObject == null) {
				targetObject = Utilities.GetComponentInParents<Actor>(hitObject.transform);
			}
			// Enemies go through AttackEnemy; any other actor is treated as the player.
			if (targetObject is Enemy) {
				Battle.AttackEnemy(targetObject as Enemy, damage);
			} else if (targetObject != null) {
				Battle.AttackPlayer(damage);
			}
			if (targetObject != null) {
				targetObject.PlayDamgeSfx(damage.impactSfx);
			}
			// Instant hits already played their impact effects in Fire, so they are skipped here.
			if (instantHitChance == 0f) {
				PlayImpactEffects(collisionPoint, targetObject);
			}
		}

		if (hitSomething) {
			if (impactVFX != null) {
				GameObject particles = ParticleFactory.Instance.GetParticleSystem(impactVFX);
				particles.transform.position = transform.position;
			}
			Release();
		}
	}

	private void PlayImpactEffects(Vector3 position, Actor targetObject) {
		if (damage.impactParticles != null) {
			GameObject impactClone = ParticleFactory.Instance.GetParticleSystem(damage.impactParticles.gameObject);
			impactClone.transform.position = position;
		}
	}

	public int GetIdNum() {
		return idNum;
	}
}
