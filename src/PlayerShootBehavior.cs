/*
 * Fires the player's ranged gun while the player is shooting in robot form and is not robot
 * attack-dashing. Init supplies the state machine, controller, AimIK and gun that RealUpdate uses.
 * Holding fire longer than acquisitionTime triggers the ranged weapon each frame. After that, a
 * shot goes out at most once per fireRate seconds, and only once AimIK, if present, is almost
 * fully weighted. Each shot goes at whatever enemy a forward sphere cast finds and may be a
 * critical.
 */
using UnityEngine;
using RootMotion.FinalIK;

[RequireComponent(typeof(PlayerStateMachine))]
[RequireComponent(typeof(PlayerController))]
public class PlayerShootBehavior : LateLoadedBehavior
{
    public bool playerShoots = true;
    private GunController gun;

    public float critChance;
    public float fireRate;
    public float acquisitionTime;
    public float acquisitionRange;
    public float sphereCastRadius;
    public float targetingHeightOffset = 4f;

    private float currentFiringTime;
    private float currentShotSpacing;

    private PlayerStateMachine stateMachine;
    private PlayerController playerController;
    private PlayerTransformer playerTransformer;
    private AimIK aimIK;

    #region Init

    public void Init(PlayerTransformer transformer)
    {
        stateMachine = GetComponent<PlayerStateMachine>();
        playerController = GetComponent<PlayerController>();
        playerTransformer = GetComponentInChildren<PlayerTransformer>();
	
       	 	
        if (playerTransformer)
        {
	        aimIK = playerTransformer.RobotNode.GetComponentInChildren<AimIK>();
        }

        currentFiringTime = 0;
        // Starting the spacing at fireRate lets the first shot leave as soon as acquisition
        // completes.
        currentShotSpacing = fireRate;

        gun = transformer.gunController;
        // The configured ranged targeting time replaces the inspector value.
        acquisitionTime = (float)Singleton<DataModelManager>.Instance.DataModel.Config.RangedTargetTime;

        Init();
    }

    protected override void RealUpdate()
    {
        // Spacing keeps growing even while the player is not shooting, so after a pause fireRate
        // does not hold back the next shot.
        currentShotSpacing += Time.deltaTime;

        if (playerShoots
            && stateMachine.InState(PlayerActionState.RobotForm)
            && !stateMachine.InState(PlayerActionState.RobotAttackDash)
            )
        {
            if (stateMachine.InState(PlayerActionState.Shooting))
            {
                RaycastHit hit;
                bool enemyWasHit = Physics.SphereCast(transform.position + Vector3.up * targetingHeightOffset, sphereCastRadius, transform.forward, out hit, acquisitionRange, Constants.LayerMasks.Enemy);
                currentFiringTime += Time.deltaTime;

                if (currentFiringTime > acquisitionTime)
                {
                    playerController.TriggerUseRangedWeapon();
                   
                    if (currentShotSpacing >= fireRate)
                    {
                        if (aimIK == null || aimIK.GetIKSolver().GetIKPositionWeight() > .95f) //make sure aimik is targeting before we shoot
                        {
                            // Raised before each shot; PlayerStatTracker's registered handler
                            // counts these as ranged attacks.
                            Singleton<EventObserver>.Instance.PlayerAttacked(AttackType.Ranged);
							
							// critChance is a percentage: with 25, a roll from 0 to 100 that lands
							// at or below 25 gives a crit about one time in four.
							bool showCrit = Random.Range(0f,100f) <= critChance;
							
                            currentShotSpacing = 0;
                            Actor targetedEnemy = null;
                            if (enemyWasHit)
                            {
                                // If the sphere cast hit nothing, targetedEnemy stays null and the
                                // gun is fired with null.
                                targetedEnemy = hit.collider.transform.GetComponentInParents<Actor>();
                            }

                            playerController.TriggerFireProjectile();

                            // determine if we are firing a crit
                            if( showCrit )
                            {
                                gun.FireCritical(targetedEnemy);
                            }
                            else
                            {
                                gun.FireAtActor(targetedEnemy);
                            }
                        }
                    }
                }
            }
            else
            {
				//Reset the timer so we don't fire on first time trigger pulled
                currentFiringTime = 0;
            }
        }
        else
        {
			//Reset the timer so we don't fire on first time trigger pulled
            currentFiringTime = 0;
        }
    }

    #endregion
}
