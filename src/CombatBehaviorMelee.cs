using UnityEngine;

public class CombatBehaviorMelee : CombatBehavior
{
    // Melee collider that will cause the damage.
    // All the other objects must have their colliders set to not trigger so the melee collider
    // will not collide with them and trigger attacks on the player.
    public Collider meleeCollider;

    public float attackTime = 1;
    public float coolDownTime = 3;
    private Actor baseActor;
    private EnemyAnimationController animController;
    private Actor playerActor;
    private bool attacking;
    public AttackInfo attackDamage;
    private float currentAttackTime;

    void Awake()
    {
    }

    void Start()
    {
        Transform actorTransf = transform;
        baseActor = actorTransf.GetComponent<Actor>();

        // Walks up the parents until it finds an Actor.
        while (!baseActor && actorTransf.parent)
        {
            actorTransf = actorTransf.parent;
            baseActor = actorTransf.GetComponent<Actor>();
        }

        if (!baseActor)
        {
            Debug.LogError("Could not find base Actor for CombatBehavior");
        }

        // If no Actor is found this throws right after the logged error.
        animController = baseActor.GetComponent<EnemyAnimationController>();

        playerActor = PlayerController.instance.gameObject.GetComponent<Actor>();

        Initialize();
    }

    public override void Initialize()
    {
        base.Initialize();

        meleeCollider.enabled = false;
        attacking = false;
        currentAttackTime = 0f;
    }

    void Update()
    {
        // The timer keeps counting down in every state and is reused for both attack length and
        // cooldown.
        currentAttackTime -= Time.deltaTime;
        if (attacking)
        {
            if (currentAttackTime <= 0f)
            {
                attacking = false;
                currentAttackTime = coolDownTime;
                meleeCollider.enabled = false;
            }
        }
        else
        {
            if (currentAttackTime <= 0f)
            {
                // Check if we're in close-range, in the same X (left-right) Ground plane and in front of us (greater Z becase we're running away from it).
                if (baseActor.transform.position.z > playerActor.transform.position.z)
                {
                    if (baseActor.transform.position.z - playerActor.transform.position.z < 10f)
                    {
                        if (Mathf.Abs(baseActor.transform.position.x - playerActor.transform.position.x) < 3f)
                        {
                            attacking = true;
                            currentAttackTime = attackTime;
                            // The collider is not enabled here, so it must be enabled elsewhere
                            // during the attack.
                            animController.TriggerMeleeAttack();
                        }
                    }
                }
            }
        }
    }
    
    public override void SetDamage(float damage)
    {
        attackDamage.damageAmount = damage;
    }

    /// <summary>
    /// Ends the attack early on a hit and starts the cooldown.
    /// </summary>
    public void DealtDamage()
    {
        meleeCollider.enabled = false;
        attacking = false;
        currentAttackTime = coolDownTime;
    }

    public bool IsAttacking()
    {
        return attacking;
    }
}
