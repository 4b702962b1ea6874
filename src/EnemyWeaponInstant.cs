using UnityEngine;

public class EnemyWeaponInstant : EnemyWeaponRanged {
	public float sphereCastRadius = 3;

	public override void Fire() {
		Projectile p = GetNewProjectile();
		// Projectiles start with no instant hit. They only get one if the cast below finds the
		// player.
		p.instantHitChance = 0.0f; // Don't want these as draggable instant hit bullets, make them usable for revives
		Actor target = null;
		
		RaycastHit info;
		// The sphere cast runs along the weapon's forward axis with unlimited range. It only tests
		// the Player layer.
		bool playerFound = Physics.SphereCast(transform.position, sphereCastRadius, transform.forward, out info, Mathf.Infinity, Constants.LayerMasks.Player);
		if (playerFound) {
			p.instantHitChance = 1.0f;
			target = PlayerController.instance;
		}
		
		p.Fire(transform, target);
	}
}
