/*
 * Gives the player a whirlwind special that, once its battery is full, damages every enemy within
 * radius at a fixed interval until the battery drains. Awake wires the input and UI overrides and
 * picks the charge time from the character's evolution count. Special input starts the attack,
 * FixedUpdate deals the hits, and LateUpdate ends it when the battery has no energy. While
 * attacking, the shoot, jump and transform input hooks return true.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(InputOverride))]
[RequireComponent(typeof(UIOverride))]
public class WhirlwindSpecial : MonoBehaviour
{
    [SerializeField] private Battery battery;
    [SerializeField] private TimeCharger charger;
    [SerializeField] private TimeDrainer drainer;

    [SerializeField] private GameObject mods;

    public float damageMultiplier;

    public float radius;
    public float timeBetweenHits;

    public float timeToBatteryCharge1, timeToBatteryCharge2, timeToBatteryCharge3;

    private bool canAttack;
    private bool attacking;
    private float hitTimer;

    private AttackInfo damage;
    private HashSet<Enemy> hitEnemies;

    private void Awake()
    {
        hitTimer = timeBetweenHits;
        canAttack = true;
        attacking = false;
        hitEnemies = new HashSet<Enemy>();

        damage = new AttackInfo();
        damage.damageType = DamageSourceType.Melee;

        InputOverride input = GetComponent<InputOverride>();
        input.onShootStart = ShootStart;
        input.onJumpStart = JumpStart;
        input.onTransformStart = TransformStart;
        input.onTransformEnd = TransformEnd;
        input.onTransformCancel = TransformEnd;
        input.onSpecialStart = InputStart;
        input.onSpecialEnd = InputEnd;

        UIOverride ui = GetComponent<UIOverride>();
        ui.specialBarFill = battery.PercentCharge;

        // time to charge battery - depends on evolution count
        int evoCount = Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter.EvoCount + 1;

        switch (evoCount)
        {
            case 1:
                charger.timeToCharge = timeToBatteryCharge1;
                break;
            case 2:
                charger.timeToCharge = timeToBatteryCharge2;
                break;
            case 3:
                charger.timeToCharge = timeToBatteryCharge3;
                break;
        }
    }
    
    private void FixedUpdate()
    {
        // The timer runs even when idle, so an attack begins with an immediate hit; after that,
        // hits come every timeBetweenHits, about every 25 steps for 0.5 at 0.02 per step.
        hitTimer += Time.fixedDeltaTime;

        if (hitTimer >= timeBetweenHits && attacking)
        {
            GetHitEnemies();

            // damage was fixed in StartAttack, so each hit deals the same amount for the whole
            // attack.
            foreach (Enemy enemy in hitEnemies)
            {
                Battle.AttackEnemy(enemy, damage);
            }

            hitEnemies.Clear();
            hitTimer = 0;
        }
    }
    
    private void GetHitEnemies()
    {
        // An enemy with several colliders in the sphere is added only once by the set.
        Collider[] colliders = Physics.OverlapSphere(transform.position, radius, Constants.LayerMasks.Enemy);

        for (int i = 0, iEnd = colliders.Length; i < iEnd; i++)
        {
            Enemy enemy = Utilities.GetComponentInParents<Enemy>(colliders[i].transform);

            if (enemy != null)
            {
                hitEnemies.Add(enemy);
            }
        }
    }

    private void LateUpdate()
    {
        if (attacking && !battery.HasEnergy())
        {
            StopAttack();
        }
    }

    public bool ShootStart()
    {
        return attacking;
    }

    public bool JumpStart()
    {
        return attacking;
    }

    public bool TransformStart()
    {
        if (attacking)
        {
            return true;
        }

        // Outside an attack, transforming blocks new attacks until TransformEnd or a cancel;
        // during one, the hook returns true and canAttack is left alone.
        canAttack = false;

        return false;
    }

    public bool TransformEnd()
    {
        if (!attacking)
        {
            canAttack = true;
        }

        return false;
    }

    public bool InputStart()
    {
        StartAttack();

        return true;
    }

    public bool InputEnd()
    {
        // Releasing does not stop the attack; only LateUpdate ends it, once the battery is empty.
        return true;
    }

    private bool CanAttack()
    {
        // An attack needs CompareCapacity against totalCapacity to return 0, and the player must
        // not be jumping or dash attacking.
        if (!canAttack || battery.CompareCapacity(battery.totalCapacity) != 0 || PlayerController.instance.Jumping() || PlayerController.instance.DoingDashAttack())
        {
            return false;
        }

        return true;
    }

    private void StartAttack()
    {
        if (!CanAttack())
        {
            return;
        }

        // Example: dash damage 20 with damageMultiplier 1.5 gives 30 per hit.
        damage.damageAmount = (PlayerController.instance.dashDamageData.damageAmount * damageMultiplier);

        drainer.StartDrain();
        mods.SetActive(true);

        PlayerController.instance.StopShooting();
        PlayerController.instance.TriggerAnimationNamed("specialAttack");

        attacking = true;
    }

    private void StopAttack()
    {
        attacking = false;
        drainer.StopDrain();
        mods.SetActive(false);

        PlayerController.instance.TriggerAnimationNamed("specialAttackEnd");
    }
}
