/*
 * Gives the player a shield that blocks on shoot input, cutting incoming damage and regaining
 * energy, and fires a draining laser on special input that damages enemies in front of it. Awake
 * hooks the input and UI overrides to this component's methods. Update runs the block and cooldown
 * timers, FixedUpdate deals beam damage and drains energy, and LateUpdate keeps the beam
 * unrotated. Energy is split into equal divisions, and each burst of firing is charged down to a
 * division boundary. Starting a block cancels firing and starting to fire cancels a block.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UIOverride))]
[RequireComponent(typeof(InputOverride))]
public class LaserShield : DamageShield
{
    public float blockDuration;
    public float cooldown;
    public float dmgReduction;
    public float capacity;
    public float drainTime;

    [System.Obsolete("No longer used but needed for asset bundle compatibility")]
    public float dps;

    private ThriftDataModel.WeaponRanged baseWeaponDefinition;
    private ThriftProtocol.RangedWeapon baseWeapon;

    public ThriftProtocol.RangedWeapon BaseWeapon
    {
        get { return baseWeapon; }
        set
        {
            baseWeapon = value;
            // Setting a weapon also looks up its definition, which FixedUpdate reads for the
            // affinity; a weapon has to be set before firing, since FixedUpdate reads baseWeapon
            // without a null check.
            baseWeaponDefinition = Singleton<DataModelManager>.Instance.DataModel.RangedWeaponDefinitionForId(baseWeapon.DefinitionId);
        }
    }

    public int energyDivisions = 4;

    public int superDivisions;
    public float superDamageMod;

    public GameObject laserObj;
    public ParticleSystem impactParticles;
    public GameObject blockActiveVFX;
    public GameObject blockFadingVFX;

    public AudioSource blockAudio;
    public AudioSource bashAudio;
    public AudioSource laserStart;
    public AudioSource laserLoop;

    public float loopDelay;


    private float beamDist = 600f;

    private bool blocking;
    private bool firing;
    private bool holdingFireButton;

    private float currentCapacity;
    private float cdTimer;
    private float blockTimer;

    private float drainRate;

    private float[] divisionPoints;
    private float targetDrainLevel;

    private AttackInfo damageInfo;
    private HashSet<Enemy> hitEnemies;

    public float blockFadeStartTime = 0.25f;

    private bool usable = true;

    private void Awake()
    {
        damageInfo = new AttackInfo();
        damageInfo.damageType = DamageSourceType.Continuous;
        damageInfo.targetVector = Vector3.zero;

        hitEnemies = new HashSet<Enemy>();

        // Example: capacity 100 and drainTime 5 give a drain of 20 per second, and energyDivisions
        // 4 gives divisionPoints 0, 25, 50, 75; capacity itself is not a point.
        drainRate = capacity / drainTime;
        float divisionChunk = capacity / energyDivisions;
        divisionPoints = new float[energyDivisions];

        for (int i = 0; i < energyDivisions; i++)
        {
            divisionPoints[i] = divisionChunk * i;
        }

        currentCapacity = capacity;

        InputOverride input = GetComponent<InputOverride>();
        input.onShootStart = StartBlocking;
        input.onSpecialStart = Fire;
        input.onSpecialEnd = StopFiring;
        input.onTransformStart = TransformStart;
        input.onTransformEnd = TransformEnd;
        input.onJumpStart = JumpStart;
        input.onMeleeStart = MeleeStart;

        UIOverride ui = GetComponent<UIOverride>();
        ui.specialBarFill = CapacityPerc;
    }

    public bool StartBlocking()
    {
        if (cdTimer <= 0 && !blocking && usable)
        {
            // Raising the shield stops any beam first, which also sets energy down to that beam's
            // target level.
            CancelFire();

            blocking = true;
            blockTimer = blockDuration;

            PlayerController.instance.TriggerAnimationNamed("RaiseShield");

            if (blockActiveVFX != null)
            {
                blockActiveVFX.SetActive(true);
            }
        }

        return true;
    }

    public bool Fire()
    {
        // Only the first call of a press starts the beam; if StartFiring refuses it, the held flag
        // makes FixedUpdate retry it every physics step.
        if (!holdingFireButton)
        {
            StartFiring();
            CancelBlock();
        }

        holdingFireButton = true;

        return true;
    }

    public bool StopFiring()
    {
        holdingFireButton = false;

        return true;
    }

    public bool TransformStart()
    {
        CancelFire();
        CancelBlock();

        // Blocking and firing stay refused until TransformEnd sets this back.
        usable = false;

        return false;
    }

    public bool TransformEnd()
    {
        usable = true;

        return false;
    }

    public bool JumpStart()
    {
        CancelFire();

        return false;
    }

    public bool MeleeStart()
    {
        CancelFire();

        return false;
    }

    private void StartFiring()
    {
        if (currentCapacity > 0 && !firing && usable)
        {
            firing = true;
            // The beam will stop at the division below the current energy unless the button is
            // still held.
            targetDrainLevel = NextTargetEnergyLevel();
            laserObj.SetActive(true);

            PlayerController.instance.TriggerAnimationNamed("specialAttack");

            if (laserStart != null)
            {
                Singleton<VolumeController>.Instance.PlaySFX(laserStart);
            }

            if (laserLoop != null)
            {
                Singleton<VolumeController>.Instance.PlaySFXDelayed(laserLoop, loopDelay);
            }
        }
    }

    private void StopBlocking()
    {
        PlayerController.instance.TriggerAnimationNamed("LowerShield");
        // The cooldown starts when the block ends, so StartBlocking is refused for cooldown
        // seconds.
        cdTimer = cooldown;
        blocking = false;

        if (blockActiveVFX != null)
        {
            blockActiveVFX.SetActive(false);
        }

        if (blockFadingVFX != null)
        {
            blockFadingVFX.SetActive(false);
        }
    }

    private void StopLaser()
    {
        firing = false;
        laserObj.SetActive(false);
        PlayerController.instance.TriggerAnimationNamed("specialAttackEnd");
    }

    private void CancelFire()
    {
        if (firing)
        {
            StopLaser();
            // An interrupted beam still costs the whole division: stopped at 58 with a target of
            // 50, energy drops to 50.
            currentCapacity = targetDrainLevel;
        }
    }

    private void CancelBlock()
    {
        if (blocking)
        {
            StopBlocking();
        }
    }

    public override float AbsorbDamage(AttackInfo info)
    {
        if (!blocking)
        {
            return info.damageAmount;
        }

        if (impactParticles != null)
        {
            impactParticles.Play();
        }

        if (blockAudio != null)
        {
            Singleton<VolumeController>.Instance.PlaySFX(blockAudio);
        }

        // Each blocked hit adds 1 energy, clamped to capacity; with dmgReduction 0.25 a 40 damage
        // hit returns 30.
        currentCapacity += 1f;
        currentCapacity = Mathf.Min(currentCapacity, capacity);

        // get & apply the damage reduction from the armor
        float reducedDamageAmount = info.damageAmount * (1 - dmgReduction);

        return reducedDamageAmount;
    }

    private void FixedUpdate()
    {
        if (firing)
        {
            // Damage is dealt per physics step, so DpRanged acts as damage per second: 10 with a
            // step of 0.02 deals 0.2 each step to each enemy in the beam.
            damageInfo.damageAmount = baseWeapon.DpRanged * Time.fixedDeltaTime;
            damageInfo.weaponId = baseWeapon.DefinitionId;

            if (baseWeaponDefinition != null)
            {
                damageInfo.affinityId = baseWeaponDefinition.AffinityId;
            }

            GetAllHitEnemies();

            // The set holds each enemy once even when several of its colliders are hit, and is
            // cleared so the next step starts empty.
            foreach (Enemy hitEnemy in hitEnemies)
            {
                Battle.AttackEnemy(hitEnemy, damageInfo);
            }

            hitEnemies.Clear();

            currentCapacity -= drainRate * Time.fixedDeltaTime;

            // At zero the beam stops; after release it stops when the target is reached and snaps
            // to it; while held, reaching the target picks the next lower division and the beam
            // keeps going.
            if (currentCapacity <= 0)
            {
                StopLaser();
                currentCapacity = 0f;
            }
            else if (!holdingFireButton && (currentCapacity <= targetDrainLevel))
            {
                StopLaser();
                currentCapacity = targetDrainLevel;
            }
            else if (holdingFireButton && (currentCapacity <= targetDrainLevel))
            {
                targetDrainLevel = NextTargetEnergyLevel();
            }
        }
        else if (holdingFireButton)
        {
            StartFiring();
        }
    }

    private void Update()
    {
        // Both timers keep falling below zero; cdTimer <= 0 is what Ready and StartBlocking test.
        cdTimer -= Time.deltaTime;
        blockTimer -= Time.deltaTime;

        // Once blockFadeStartTime seconds or less remain, the active effect is swapped for the
        // fading one; at zero the block ends.
        if (blockTimer <= 0 && blocking)
        {
            StopBlocking();
        }
        else if (blockTimer <= blockFadeStartTime && blocking)
        {
            if (blockActiveVFX != null)
            {
                blockActiveVFX.SetActive(false);
            }

            if (blockFadingVFX != null)
            {
                blockFadingVFX.SetActive(true);
            }
        }
    }


    private void LateUpdate()
    {
        if (firing)
        {
            // Resetting the rotation each frame keeps the beam on world axes, matching the
            // world-forward sweep in GetAllHitEnemies.
            laserObj.transform.rotation = Quaternion.identity;
        }
    }

    public float CapacityPerc()
    {
        return (currentCapacity / capacity);
    }

    public bool Ready()
    {
        return (cdTimer <= 0f);
    }

    private float NextTargetEnergyLevel()
    {
        // Example with points 0, 25, 50, 75: energy 60 returns 50, 10 returns 0, 100 falls through
        // to 75, and exactly 50 returns 25, so a value on a boundary drops a full division.
        if (currentCapacity == 0)
        {
            return 0;
        }

        for (int i = 1; i < divisionPoints.Length; i++)
        {
            if (currentCapacity <= divisionPoints[i])
            {
                return divisionPoints[i - 1];
            }
        }

        return divisionPoints[divisionPoints.Length - 1];
    }

    private void GetAllHitEnemies()
    {
        Vector3 startPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        // Sweeps a sphere of radius 5 from the shield along world forward for beamDist on the
        // enemy layer; hits on child colliders are traced up to their Enemy.
        RaycastHit[] hits = Physics.SphereCastAll(startPos, 5, Vector3.forward, beamDist, Constants.LayerMasks.Enemy);

        for (int i = 0; i < hits.Length; i++)
        {
            GameObject colliderObj = hits[i].collider.gameObject;
            Enemy enemyComp = Utilities.GetComponentInParents<Enemy>(colliderObj.transform);

            if (enemyComp != null)
            {
                hitEnemies.Add(enemyComp);
            }
        }
    }
}
