/*
 * Drives a continuous beam projectile. The first Fire parents the beam to the weapon hook. Each
 * physics step, FixedUpdate raycasts from the hook along the beam's forward axis, stretches the
 * beam to the hit distance or maxBeamLength, shows the impact object on a hit and damages the
 * player. Once its source weapon is disabled or stops attacking, the beam hands itself back to the
 * ProjectileGenerator. Clearing hookTransform on stop or release lets the next Fire attach it
 * again.
 */
using UnityEngine;


// The motor doesn't particularly know or want to know which phase its in
// its the matter of the phases to place the correct data in the motor
public enum ArcMissilePhase
{
    Aim,
    Scatter,
    FindLane,
    Home,
    Return,
    Complete
};

public class BeamWeapon : Projectile
{
    public GameObject beamObject;
    public GameObject impactObject;
    private Transform hookTransform;
    public float maxBeamLength = 150;

    public override void Fire(Transform weaponHookTransform, Actor targetActor, bool maskX)
    {
        // A beam that is already attached ignores further Fire calls until hookTransform is
        // cleared.
        if (hookTransform == null)
        {
            hookTransform = weaponHookTransform;
            transform.parent = hookTransform;
            transform.rotation = hookTransform.rotation;

            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
        }
    }

    void FixedUpdate()
    {
        if (hookTransform != null)
        {
            RaycastHit hit;
            var source = new Vector3(hookTransform.position.x, hookTransform.position.y, hookTransform.position.z);
            if (impactObject != null)
            {
                impactObject.SetActive(false);
            }

            Debug.DrawRay(source, Vector3.back * maxBeamLength, Color.red, Time.deltaTime);

            float beamDistance = maxBeamLength;
            if (Physics.Raycast(source, transform.forward, out hit, maxBeamLength,
                           Constants.LayerMasks.Player
                           | Constants.LayerMasks.Enemy
                           | Constants.LayerMasks.Obstacle
                           | Constants.LayerMasks.ObstacleTumble))
            {
                if (impactObject != null)
                {
                    impactObject.SetActive(true);
                }

                beamDistance = hit.distance;
                if (hit.transform.gameObject.layer == Constants.Layers.Player)
                {
                    // Damage is scaled by fixedDeltaTime, so damageAmount works as a per-second
                    // rate: 30 with a 0.02 step deals 0.6 per step. The original amount is
                    // restored afterwards so the scaling does not compound from step to step.
                    float savedDamage = damage.damageAmount;
                    damage.damageAmount *= Time.fixedDeltaTime;

                    Battle.AttackPlayer(damage);
                    damage.damageAmount = savedDamage;
                    if (impactObject != null)
                    {
                        impactObject.transform.localScale = new Vector3(1, 1, 1);
                    }
                }
				else
				{
	                // impact isn't player, so make it smaller
	                if (impactObject != null)
	                {
	                    impactObject.transform.localScale = new Vector3(0.5f, 0.5f, 1);
	                }
				}
            }

            // Adding -z + beamDistance sets the z scale to exactly beamDistance and leaves x and y
            // unchanged.
            beamObject.transform.localScale += new Vector3(0, 0, -beamObject.transform.localScale.z + beamDistance);

            if (sourceWeapon)
            {
                if (!sourceWeapon.enabled || !sourceWeapon.IsAttacking())
                {
                    StopAttacking();
                }
            }
        }
    }

    public void StopAttacking()
    {
        Singleton<ProjectileGenerator>.Instance.ReleaseProjectile(this);
        hookTransform = null;
    }

    public override void Release()
    {
        base.Release();
        hookTransform = null;
    }

    void OnCollisionEnter(Collision collision)
    {
    }
}
