/*
 * Moves a missile in two phases: a guided drop onto the target's lane, then a physics-driven
 * flight. Fire records the launch point, the target's x and the shooter's z speed. FixedUpdate
 * then interpolates the position by age over dropTime while the body is kinematic. After dropTime
 * it switches to the Fire phase: the body becomes dynamic, gets the shooter's z speed, and
 * accelerates toward -z.
 */
using UnityEngine;

public class DropMissile : Projectile {
	public ParticleSystem particlesDrop, particlesFire;
	public float height = 1f;
	public float dropTime = 1f;
	public float acceleration = 0.5f;
	private Place startPlace;
	private float targetX;
	private MissilePhase phase;
	private float velocityZ;

	public void Awake() {
		// Kinematic during the drop so the hand-set positions in FixedUpdate are not fought by
		// physics.
		phase = MissilePhase.Drop;
		rigidbody.isKinematic = true;
		particlesFire.Pause();
	}

	public override void Fire(Transform weaponHookTransform, Actor targetActor, bool maskX) {
		startPlace = new Place(weaponHookTransform.position, weaponHookTransform.rotation);
		transform.position = weaponHookTransform.position;
		// Copied once at launch so the drop keeps pace in z with the shooter's motion at firing
		// time.
		velocityZ = gun.GetVelocity().z;
		transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		targetX = targetActor.transform.position.x;
	}

	private void FixedUpdate() {
		switch (phase) {
		case MissilePhase.Drop:
			if (age < dropTime) {
				// Example: start x 2, target x 6, dropTime 1, age 0.25 gives fraction 0.25 and x =
				// 6*0.25 + 2*0.75 = 3; y blends toward height the same way.
				float fraction = age / dropTime;
				transform.position = new Vector3(targetX * fraction + startPlace.position.x * (1f - fraction), height * fraction + startPlace.position.y * (1f - fraction), transform.position.z + velocityZ * Time.fixedDeltaTime);
			} else {
				phase = MissilePhase.Fire;
				// Snaps exactly onto the target lane and height, since the last interpolated step
				// stops short of fraction 1.
				transform.position = new Vector3(targetX, height, transform.position.z);
				rigidbody.isKinematic = false;
				Vector3 VelocityZ = Vector3.forward * velocityZ;
				rigidbody.AddForce(VelocityZ, ForceMode.VelocityChange);
				particlesDrop.Pause();
				particlesDrop.Clear();
				particlesFire.Play();
			}
			break;
		case MissilePhase.Fire:
			// Adds acceleration per second along -z until the z speed reaches -speed; it does not
			// clamp any overshoot within the final step.
			if (rigidbody.velocity.z > -speed) {
				Vector3 AccelerationZ = Vector3.forward * (-acceleration) * Time.fixedDeltaTime;
				rigidbody.AddForce(AccelerationZ, ForceMode.VelocityChange);
			}
			break;
		}
	}
}
