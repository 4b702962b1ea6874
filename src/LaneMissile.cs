/*
 * Fires a projectile level with the ground: the hook's pitch is zeroed for the launch, then
 * restored.
 */
using UnityEngine;

public class LaneMissile : Projectile {
	public override void Fire(Transform weaponHookTransform, Actor targetActor, bool maskX) {
		Quaternion origRotation = weaponHookTransform.rotation;
		Vector3 origEuler = origRotation.eulerAngles;
		origEuler.x = 0f;
		weaponHookTransform.rotation = Quaternion.Euler(origEuler);
		base.Fire(weaponHookTransform, targetActor, maskX);
		weaponHookTransform.rotation = origRotation;
	}
}
