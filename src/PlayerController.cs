/*
 * Drives the player actor. Initialize reads stats from the inventory and data model into attack
 * records, motor speeds and pickup radii, and wires up components found under the player
 * transformer. A PlayerStateMachine holds the action states, and the On... coroutines here set or
 * end further states on it as they run. The attack code shares two enemy sets: SeekTarget fills
 * targetObjects from a sphere cast, DealDamage hands each hit to Battle, and
 * alreadyTargetedObjects keeps an enemy from being hit twice in one attack. Input calls such as
 * StartShooting and StartCarForm only change counters, and LateUpdate turns those counters into
 * form and shooting state requests every frame. Initialize must run after Awake and before any
 * other method, since most of them use the references it caches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ThriftProtocol;
using ThriftDataModel;
using Character = ThriftProtocol.Character;
using Armor = ThriftProtocol.Armor;

/// <summary>
/// Unity adds these components to the object automatically, and Initialize relies on that when it
/// fetches several of them with GetComponent.
/// </summary>
[RequireComponent(typeof(PlayerStateMachine))]
[RequireComponent(typeof(PlayerCollectiblesHandler))]
[RequireComponent(typeof(ComboController))]
[RequireComponent(typeof(PlayerAnimationController))]
[RequireComponent(typeof(PlayerShootBehavior))]
[RequireComponent(typeof(PlayerMotor))]
public class PlayerController : Actor
{
    /// <summary>
    /// Set in Awake, so the last player to wake wins. ResumeGameAfterDying and Die reach the player
    /// through this reference rather than through this.
    /// </summary>
    public static PlayerController instance;

	/// <summary>
	/// Copied to the transformer's ShowAttackVolumes in Initialize. Probe materials are also
	/// recolored while it is set: green on a hit, translucent white when reset.
	/// </summary>
	public bool debugShowAttackVolumes = true;
	public bool tireSquealOnObstacleImpact = false;
	
	/// <summary>
	/// Filled by SeekTarget and cleared by each attack after use. Being a set, an enemy with
	/// several colliders hit by one cast appears only once.
	/// </summary>
	public HashSet<Enemy> targetObjects = new HashSet<Enemy>();
	/// <summary>
	/// Enemies already damaged during the current ram, dash or flame burst. Each attack subtracts
	/// it from targetObjects so that no enemy is hit twice.
	/// </summary>
	public HashSet<Enemy> alreadyTargetedObjects = new HashSet<Enemy>();
	
	public ParticleSystem damageVfx;
    public ParticleSystem heavyDamageVfx;
	/// <summary>
	/// Fraction of maxHP below which the heavy damage effect starts. With 0.3 and maxHP 100, a hit
	/// taking HP from 35 to 25 crosses 30 and calls ShowDamageEffect, while a later hit from 25 to
	/// 15 only pulses.
	/// </summary>
	public float heavyDamageRatio;
    public float minHeavyDamageEmissionRate;
    public float maxHeavyDamageEmissionRate;
    [HideInInspector]
    public ParticleSystem heavyDamageVfxInstance;
	
	public GameObject playerTransformerNode;
	public Transform DashOffsetNode;
	[HideInInspector]
	public PlayerTransformer playerTransformer;

    public float nightmareAttackDist;
	/// <summary>
	/// Overwritten in Initialize from the data model for the active character.
	/// </summary>
	public float dashDuration;
	
	public int roadRageRate;
	/// <summary>
	/// Upper limit, in seconds, on the ram-seeking loop in OnEnterRoadRage.
	/// </summary>
	public float roadRageDuration;
	
	public Character activeCharacter;
	
	/// <summary>
	/// Damage for ram and alt-melee hits. Its targetVector is shared: DoAltMeleeAttack overwrites
	/// it with left or right, and OnAttackRam fills it only while it is zero.
	/// </summary>
	public AttackInfo ramDamageData;
	public AttackInfo dashDamageData;
	public AttackInfo critDashDamageData;
	/// <summary>
	/// Clone of dashDamageData with knockback override. PrepNextAttack rescales it before each
	/// chain step.
	/// </summary>
	private AttackInfo currentChainDamageData;
	
	/// <summary>
	/// Multiplier applied to dash damage when the dash came from an alt-to-melee attack.
	/// OnAttackDashEnd never lets it reduce damage.
	/// </summary>
	private float altToMeleeDamageScale = 1.0f;
	
	public PlayerInventory.GearSet currentGear;

	/// <summary>
	/// Cached in Initialize. SetDestHorizontalPos reads it, so that method fails if called before
	/// Initialize.
	/// </summary>
	private Transform thisTransform;
	
	private PlayerMotor playerMotor;
	
	[SerializeField]
	private PlayerStateMachine stateMachine;
	PlayerCollectiblesHandler collectiblesHandler;
	ComboController comboController;
	PlayerAnimationController animController;

	[SerializeField]
	private PlayerShootBehavior shootBehavior;
	
	/// <summary>
	/// The next three fields are set by PrepNextAttack. DoNextAttack, ApplyChainAttackDamage and
	/// DealDamage consume them.
	/// </summary>
	string currentAttackTrigger;
	bool currentAttackTimeScaleEnabled;
    int currentAttackNumber;

	[HideInInspector]
	public float destHorizontalPos;
	float currDashTime;
	
	[HideInInspector]
	public float rotImpulse;
	
	/// <summary>
	/// Crit and luck chances are percentages compared against random rolls in 0..100.
	/// </summary>
	float meleeCritChance ;
	float rangeCritChance;
	float sparkLuck;
	float bonusHeal;
	float horizontalSpeedMagnitude;
	
	/// <summary>
	/// Compared with 1 in OnHitObstacle. Any other value makes obstacle hits crash the player.
	/// </summary>
	int obstacleBehavior;

	SkidMarksPlayer skidMarks;
	
	CharacterWeaponPlacementManager weaponPlacementMgr;

	public UIController uiController;
    public PlayerStateAudioController audioController;

	float lateralSpeedScale = 1.0f;
    /// <summary>
    /// StartShooting resets the timer and Update advances it. LateUpdate ends shooting only after
    /// the delay, so a quick tap still shoots for 0.5 s. The timer starts above the delay so
    /// nothing is pending at spawn.
    /// </summary>
    float shootTapDelay = 0.5f;
    float shootTapTimer = 1.0f;
    /// <summary>
    /// True while the current dash came from OnAltToMelee. OnDash and DoNextAttack clear it. It
    /// selects the alt-to-melee branch in OnDashDamagePoint and the damage scale in
    /// OnAttackDashEnd.
    /// </summary>
    bool altToMeleeAttack;
    bool canAltMelee;
    bool canAltRanged;
    AttackInfo altRangedDamageData;
    /// <summary>
    /// Keeps DealFireDamage looping. Cleared by StopDealFireDamage, which ends that coroutine on
    /// its next frame.
    /// </summary>
    bool isAltShooting;
    /// <summary>
    /// Stored inverted by DashDelayEnable. While true, OnDash skips the DashDelay state.
    /// </summary>
    bool disableDashDelay = false;
    /// <summary>
    /// Every DamageShield under the transformer, inactive ones included. TakeDamage runs incoming
    /// damage through each in turn.
    /// </summary>
    DamageShield[] shields;

    /// <summary>
    /// Assigned outside this class. DashButtonPressed, ApplyChainAttackDamage and OnAttackAnimEnd
    /// check it for null, but OnJump, OnEnterCarForm, OnDashDamagePoint and OnAltToMelee call it
    /// directly, so it must be set before those run.
    /// </summary>
    public FSM.StateMachine chainAttackFSM;
    CharacterAudioOverride characterAudio;
    bool invincible;

    [HideInInspector]
    public Vector3 prevPosition = Vector3.zero;
    public PlayerShootBehavior ShootBehavior { get { return shootBehavior; } set { } }
    /// <summary>
    /// Counts of active shoot and car-form holds. Start calls raise them and Stop calls lower them,
    /// never below zero, and LateUpdate reads them each frame.
    /// </summary>
    short shootCount;
    short carFormCount;

    float altRangedDamageAmount;

	#region INITIALIZATION
	/// <summary>
	/// Calls the Actor's Awake first, then publishes this object as the shared instance.
	/// </summary>
	public void Awake()
	{
        base.Awake();
        instance = this;
	}
    /// <summary>
    /// Order matters here: the state machine definitions and maxHP must exist before Reset, and
    /// dashDamageData must be complete before it is cloned into the crit and chain records.
    /// </summary>
    public void Initialize(PlayerTransformer playerTransformer, GameObject meleeWeaponPrefab, GameObject rangedWeaponPrefab, DataModel dataModel, Character character, MeleeWeapon meleeWeapon, RangedWeapon rangedWeapon, Armor armor)
	{
        thisTransform = base.transform;

		    playerMotor = GetComponent<PlayerMotor>();
		collectiblesHandler = GetComponent<PlayerCollectiblesHandler>();
		       comboController = GetComponent<ComboController>();
		     animController = GetComponent<PlayerAnimationController>();
		
		     skidMarks = GetComponentInChildren<SkidMarksPlayer>();
		// Weapon placement lives on the robot node, not on this object.
		weaponPlacementMgr = playerTransformer.RobotNode.GetComponent<CharacterWeaponPlacementManager>();
		
		// Must precede Reset, which calls stateMachine.Reset.
		stateMachine.InitStateDefs();

        activeCharacter = character;

		currentGear = new PlayerInventory.GearSet(meleeWeapon, rangedWeapon, armor);

		// Computed before Reset so that Reset fills currentHP to this value.
		maxHP = PlayerInventory.GetMaxHP(character, currentGear);

		meleeCritChance = PlayerInventory.GetMeleeCritChance(character, currentGear);
		rangeCritChance = PlayerInventory.GetRangedCritChance(character, currentGear);
		sparkLuck = PlayerInventory.GetLuckySparkChance(character, currentGear);

        obstacleBehavior = (int)Singleton<DataModelManager>.Instance.DataModel.ObstacleBehaviorForCharacterId(character.DefinitionId);
        
		dashDuration = (float)Singleton<DataModelManager>.Instance.DataModel.DashDurationForCharacterId(character.DefinitionId);
		
        /* Initialize Dash Data */
		dashDamageData.damageAmount = PlayerInventory.GetMeleeDamageAmount(character, meleeWeapon);
		dashDamageData.weaponId = meleeWeapon.DefinitionId;
		WeaponMelee weaponDefn = dataModel.MeleeWeaponDefinitionForId(meleeWeapon.DefinitionId);
		// With no definition the affinity keeps whatever value the record already held.
		if (weaponDefn != null)
		{
			dashDamageData.affinityId = weaponDefn.AffinityId;
		}
        // Cloned so crit damage can differ from the base record. With base 40 and
        // CritMeleeMultiplier 1.5, crit dash damage is 60.
        critDashDamageData = dashDamageData.Clone() as AttackInfo;
		critDashDamageData.damageAmount = dashDamageData.damageAmount * (float)Singleton<DataModelManager>.Instance.DataModel.Config.CritMeleeMultiplier;
		critDashDamageData.IsCrit = true;
		
        /* Initialize Ram Data */
        ramDamageData.damageAmount = (float)Singleton<DataModelManager>.Instance.DataModel.AltMeleeDamageForCharacterId(character.DefinitionId) * character.DpMelee;


		/* Initialize Ranged Weapon Data */
		shootBehavior.fireRate = PlayerInventory.GetRateOfFire(rangedWeapon, dataModel);
		shootBehavior.critChance = rangeCritChance;

        // Clears state, HP, horizontal target and combo count. It sits mid-initialization because
        // the values above are now set.
        Reset();
        altToMeleeDamageScale = (float)Singleton<DataModelManager>.Instance.DataModel.GetAltToMeleeFactorForCharacterId(character.DefinitionId);
		this.playerTransformer = playerTransformer;
		this.playerTransformer.ShowAttackVolumes = debugShowAttackVolumes;

		weaponPlacementMgr.Initialize(meleeWeaponPrefab, rangedWeaponPrefab);

		// A transformer with no gunController uses a custom gun. The first LaserShield found,
		// inactive ones included, receives the ranged weapon.
		if (playerTransformer.gunController != null)
			playerTransformer.gunController.BaseWeapon = rangedWeapon;
		else
		{
			// We're not using the default gun controller and instead we're using a custom configured gun.
			// We need to initialize the custom gun
			LaserShield gun = playerTransformer.GetComponentsInChildren<LaserShield>(true)[0];
			if (gun != null)
			{
				gun.BaseWeapon = rangedWeapon;
			}
		}


		playerMotor.moveSpeed = PlayerInventory.GetMoveSpeed(character, dataModel);
		playerMotor.carSpeed = PlayerInventory.GetCarSpeed(character, dataModel);
		playerMotor.carAcceleration = PlayerInventory.GetCarAcceleration(character, dataModel);
		horizontalSpeedMagnitude = PlayerInventory.GetHorizontalSpeed(character, dataModel);
        // Runs after the speed fields are assigned, since deceleration is derived from them.
        playerMotor.CalculateDeceleration();
		shootBehavior.Init(playerTransformer);
		animController.Init(playerTransformer, character, meleeWeapon, rangedWeapon);
		
		// Car and robot forms use the same pickup radius.
		playerTransformer.carCollectorCollider.radius = PlayerInventory.GetPickupRadius(character, dataModel);
		playerTransformer.robotCollectorCollider.radius = PlayerInventory.GetPickupRadius(character, dataModel);
        
        //Alt Attack/Alt Ranged
        canAltMelee = Singleton<DataModelManager>.Instance.DataModel.AltMeleeAttackEnabledForCharacterId(character.DefinitionId);
        ((Component)playerTransformer.RamProbe).gameObject.SetActive(canAltMelee);
        canAltRanged = true;
        Singleton<DataModelManager>.Instance.DataModel.AltRangedAttackEnabledForCharacterId(character.DefinitionId);

        altRangedDamageData = new AttackInfo();
        altRangedDamageData.damageType = DamageSourceType.Dino;
        // Flame damage is the character's alt-ranged base scaled by its ranged damage power.
        altRangedDamageData.damageAmount = Singleton<DataModelManager>.Instance.DataModel.AltRangedDamageForCharacterId(character.DefinitionId) * character.DpRanged;
        altRangedDamageData.targetVector = Vector3.forward;//range knock back not being used atm: targetVector uninitialized bug

        // Cloned after dashDamageData is complete, so chain hits carry the weapon id and affinity.
        // OverrideKnockback lets PrepNextAttack's targetVector control the push.
        currentChainDamageData = (AttackInfo)dashDamageData.Clone();
        currentChainDamageData.OverrideKnockback = true;

        //Input Override;
        var inputOverrides = playerTransformer.GetComponentsInChildren<InputOverride>(true);
        InputController.instance.Overrides = inputOverrides;

        //UI Override
        var overrides = playerTransformer.GetComponentsInChildren<UIOverride>(true);
        for (int i = 0, n = overrides.Length; i < n; i++)
            overrides[i].OverrideUI(uiController);

        /* Character Audio Override */
        characterAudio = playerTransformer.GetComponent<CharacterAudioOverride>();

        /* Damage Shield */
        shields = playerTransformer.GetComponentsInChildren<DamageShield>(true);

        // The hold counters start at zero so LateUpdate requests robot form and no shooting.
        shootCount = 0;
        carFormCount = 0;

    }
    #endregion

    #region SAVE / RESET
    /// <summary>
    /// Restores a fresh run: state machine reset, full HP, centered lane target and zero combo.
    /// </summary>
    public void Reset()
	{
		stateMachine.Reset();
		currentHP = maxHP;
		destHorizontalPos = 0;
        comboController.ResetComboCount();
	}

	/// <summary>
	/// Used on revive. It also stops the damage screen effect that TakeDamage may have started.
	/// </summary>
	public void ResetHP()
	{
		currentHP = maxHP;
		DamageUI.instance.StopDamageEffect();
	}

	#endregion

	#region ATTACK
	
	/* Ram Attack */
	public IEnumerator OnAttackRam()
	{
        targetObjects.ExceptWith(alreadyTargetedObjects);
        foreach (Enemy targetObject in targetObjects)
        {
			// Default knockback is set only while the vector is zero, so it persists afterwards.
			// With currSpeed 10 it is (0, 9, 20).
			if (ramDamageData.targetVector.magnitude == 0)
			{
				ramDamageData.targetVector = new Vector3(0, 30 * 0.3f, playerMotor.currSpeed * 2);
			}
           
			DealDamage(ramDamageData, targetObject, false);
        }
        alreadyTargetedObjects.UnionWith(targetObjects);
        targetObjects.Clear();

        yield return new WaitForSeconds(0.3f);

        if (debugShowAttackVolumes)
            playerTransformer.RamProbe.renderer.material.color = new Color(1f, 1f, 1f, 0.5f);
        stateMachine.AttemptEndState(PlayerActionState.AttackRam);
	}
	
	
	/* Dash Attack */
	public void DashButtonPressed()
	{
		if(stateMachine.InState(PlayerActionState.RobotForm) && chainAttackFSM != null)
		{
			chainAttackFSM.SendFSMMessage("FIRE_ATTACK");
		}
		else
		{
			stateMachine.AttemptSetState(PlayerActionState.AltMelee);
		}
	}

	/// <summary>
	/// Moves enemies already in range into alreadyTargetedObjects, then each frame steers toward
	/// the first one the set yields until AttackDash ends. If the set is empty at the start, it
	/// recenters at once.
	/// </summary>
	public IEnumerator OnAttackDash()
	{
		/* Prevent double attack by adding already targeted enemies */
		alreadyTargetedObjects.UnionWith(targetObjects);
		targetObjects.Clear();

		/* Keep searching for enemies ahead to attack */
		while (stateMachine.InState(PlayerActionState.AttackDash) && alreadyTargetedObjects.Count > 0)
		{
			foreach (Actor targetObject in alreadyTargetedObjects)
			{
				// Both slide states are ended first so that SetDestHorizontalPos chooses the
				// direction afresh.
				stateMachine.AttemptEndState(PlayerActionState.SlideLeft);
				stateMachine.AttemptEndState(PlayerActionState.SlideRight);

				// Aims 1.5 units to the player's side of the enemy. An enemy at x=-4 with the
				// player at 0 gives -2.5, passed as -0.25 and scaled back to -2.5.
				float targetOffset = (targetObject.transform.position.x < base.transform.position.x) ? 1.5f : -1.5f;
				SetDestHorizontalPos((targetObject.transform.position.x + targetOffset) / 10.0f);
				break;
			}
			yield return null;
		}

		/* Go back to center */
		SetDestHorizontalPos(0f);
		stateMachine.AttemptEndState(PlayerActionState.SlideLeft);
		stateMachine.AttemptEndState(PlayerActionState.SlideRight);
		
		yield return null;
	}

	/// <summary>
	/// The animation's hit frame. An alt-to-melee dash ends and informs the chain FSM, while a
	/// normal chain step applies its damage.
	/// </summary>
	public void OnDashDamagePoint()
	{
		if (altToMeleeAttack)
		{
			stateMachine.AttemptEndState(PlayerActionState.AttackDash);
            chainAttackFSM.SendFSMMessage("ALT_ATTACK_DONE");
		}	
		else
		{
			ApplyChainAttackDamage();
		}
	}

	/// <summary>
	/// Resolves the dash's final hit on enemies in the forward probe, then clears both sets and
	/// enters DashAtkShootDelay.
	/// </summary>
	public IEnumerator OnAttackDashEnd()
	{
		if (debugShowAttackVolumes)
		{
			playerTransformer.ForwardProbe.gameObject.SetActive(true);
			playerTransformer.ForwardProbe.renderer.material.color = new Color(1f, 1f, 1f, 0.5f);
		}

		targetObjects.Clear();

		if (SeekTarget(playerTransformer.ForwardProbe))
		{
			if (altToMeleeAttack)
			{
				Singleton<TimeScaler>.Instance.AddTimeScale("playermelee", Singleton<TimeScaler>.Instance.meleeScale, Singleton<TimeScaler>.Instance.meleeDuration);
			}

			foreach(Enemy targetObject in targetObjects)
			{
				// Each enemy rolls separately, so one dash can crit some targets and not others.
				bool isCrit = UnityEngine.Random.Range(0f, 100f) <= meleeCritChance;

				// dataToUse is one of the shared records, so damageAmount is scaled for this hit
				// and restored afterwards.
				AttackInfo dataToUse = isCrit ? critDashDamageData : dashDamageData;
				float damageOrig = dataToUse.damageAmount;

				float altToMeleeDamageScaleCur = (altToMeleeAttack ? altToMeleeDamageScale : 1.0f);
				// Clamp(x, 1, x) yields x when x is at least 1 and 1 otherwise. A scale of 0.8
				// leaves damage unchanged, while 1.5 raises 40 to 60.
				dataToUse.damageAmount *= Mathf.Clamp(altToMeleeDamageScaleCur, 1.0f, altToMeleeDamageScaleCur);
				
				if (dataToUse.targetVector.magnitude == 0)
				{
					// Default dash knockback of (0, 18, dashSpeed), kept in the record for later
					// hits.
					dataToUse.targetVector = new Vector3(0, 0.6f*30, playerMotor.dashSpeed);
				}
				DealDamage(dataToUse, targetObject, true);

				dataToUse.damageAmount = damageOrig;
			}
		}

		targetObjects.Clear();
		alreadyTargetedObjects.Clear();


		stateMachine.AttemptSetState(PlayerActionState.DashAtkShootDelay);


		// The debug probe stays visible one extra frame before it is hidden.
		yield return null;
        if (debugShowAttackVolumes)
            playerTransformer.ForwardProbe.gameObject.SetActive(false);
        yield return null;
	}
	
	/// <summary>
	/// Chooses the side of the alt-melee swing from where enemies are, then ends AltMelee. Damage
	/// comes later through DoAltMeleeAttack.
	/// </summary>
	public IEnumerator OnAltMeleeAttack()
	{
        const float directionThreshold = 90.0f;
        bool left = true;

        if (SeekTarget(playerTransformer.RamProbe))
        {
			/* Compute average vector between you and the enemies; enough to tell
             * which direction you should launch */
            float avg = 0;
            foreach (Actor targetObject in targetObjects)
            {
                Vector3 diff = targetObject.transform.position - base.transform.position;
                // Atan2(z, x) in degrees puts straight ahead at 90 and the player's left above 90.
                // An enemy at offset (-1, 0, 1) gives 135, so the swing goes left. An average of
                // exactly 90 goes right.
                float angle = Mathf.Atan2(diff.z, diff.x) * Mathf.Rad2Deg;
                avg += angle;
            }
            avg /= targetObjects.Count;

			targetObjects.Clear();

            left = (avg > directionThreshold) ? true : false;
        }
        else
        {
			/* Random a direction if you are targeting no enemies */
            left = (UnityEngine.Random.value < 0.5f) ? true : false;
        }

		/* Trigger Attack Here */
		animController.TriggerAltMelee(left);
        stateMachine.AttemptEndState(PlayerActionState.AltMelee);

        yield return null;
    }

    /// <summary>
    /// Applies ram damage to enemies in the ram probe, with knockback pointing to the chosen side.
    /// The vector stays in ramDamageData for later rams.
    /// </summary>
    public void DoAltMeleeAttack(bool left)
    {
        if (SeekTarget(playerTransformer.RamProbe))
        {
            animController.PlayAltMeleeSound();
            ramDamageData.targetVector = left ? Vector3.left : Vector3.right;
            foreach (Enemy g in targetObjects)
            {
                DealDamage(ramDamageData, g, false);
            }
            targetObjects.Clear();
        }
    }
	#endregion

	#region ALT ATTACK
	/// <summary>
	/// Starts one flame burst only while in AltShooting and none is running. Clearing the hit set
	/// lets each new burst damage the same enemies again.
	/// </summary>
	public void StartDealFireDamage()
	{
		if(isAltShooting == false)
		{
            if (stateMachine.InState(PlayerActionState.AltShooting))
            {
				isAltShooting = true;
				alreadyTargetedObjects.Clear();
				animController.PlayAltRangedSound();
				StartCoroutine(DealFireDamage());
            }
		}
	}

	/// <summary>
	/// Clearing the flag ends the burst loop on its next frame. The sound stops here only if
	/// AltShooting has already ended; otherwise OnAltShootingEnd stops it, whichever of the two
	/// comes last.
	/// </summary>
	public void StopDealFireDamage()
	{
		if (isAltShooting)
		{
			isAltShooting = false;
			alreadyTargetedObjects.Clear();
			if (!stateMachine.InState(PlayerActionState.AltShooting))
			{
				animController.StopAltRangedSound();
			}

		}
	}

	/// <summary>
	/// Each frame, damages enemies in the alt-ranged probe that this burst has not hit yet.
	/// </summary>
	private IEnumerator DealFireDamage()
	{
		while (isAltShooting)
		{
            if (playerTransformer.AltRangedProbe != null && SeekTarget(playerTransformer.AltRangedProbe))
            {
                targetObjects.ExceptWith(alreadyTargetedObjects);
                foreach (Enemy targetObject in targetObjects)
                {
                    DealDamage(altRangedDamageData, targetObject, false);
                }
                alreadyTargetedObjects.UnionWith(targetObjects);
                targetObjects.Clear();
            }
			yield return null;
		}
	}

	public IEnumerator OnAltShootingBegin()
	{
		// When canAltRanged is false, entering and leaving AltShooting leaves the animation
		// untouched.
		if (canAltRanged)
		{
			animController.SetAltRanged(true);
        }

        yield return null;
    }

	public IEnumerator OnAltShootingEnd()
    {
        if (canAltRanged)
        {
			animController.SetAltRanged(false);
			if (!isAltShooting)
			{
				animController.StopAltRangedSound();
			}
        }

        yield return null;
    }
	#endregion

	
	/// <summary>
	/// Plays the character's hit sound for the current chain step, or the melee impact animation
	/// when there is no audio override, and then hands the hit to Battle.
	/// </summary>
	void DealDamage(AttackInfo attackInfo, Enemy targetObject, bool comboKill)
	{
        if (characterAudio != null)
        {
            AudioSource hitAudio = characterAudio.AudioForAttack(currentAttackNumber);
            if (hitAudio != null)
                Singleton<VolumeController>.Instance.PlaySFX(hitAudio);
        }
        else
		animController.TriggerMeleeImpact();
		

		if (comboKill)
		{
            // The kill is counted before Battle applies the hit. An enemy at 30 HP hit for 40
            // counts, but one already at 0 does not.
            if (targetObject.GetCurrentHP() > 0f && targetObject.GetCurrentHP() <= attackInfo.damageAmount)
			{
				comboController.IncreaseKillCount(1);
			}
		}
		
		Battle.AttackEnemy(targetObject, attackInfo);
    }

	/// <summary>
	/// Damage is dropped while invincible or while the HUD is inactive, then reduced by shields.
	/// Continuous damage applies even in LavaInvincible, while other damage applies only outside
	/// it.
	/// </summary>
	public override void TakeDamage(AttackInfo damage)
	{
		if (stateMachine.InState(PlayerActionState.DamageInvincible) || invincible)
		{
			return;
		}

        if (!uiController.HUD.activeSelf)
        {
            return;
        }

        for (int i = 0, n = shields.Length; i < n; i++)
        {
            // Shields run in order, each receiving the amount left by the one before. Reaching
            // zero or below means no damage is taken.
            damage.damageAmount = shields[i].AbsorbDamage(damage);
        }

	    if (damage.damageAmount <= 0)
	        return;
		
		if (damage.damageType == DamageSourceType.Continuous || stateMachine.InState(PlayerActionState.LavaInvincible) == false)
		{
			// take damage unless player is in invincible mode

			if (!stateMachine.InState(PlayerActionState.GotHit))
			{
			    // The shake is skipped while already in GotHit, so hits in quick succession do not
			    // restack it.
			    CameraManager.instance.SetCameraEffect(CameraEffect.Shake, 0.012f);
			}
			
			if (damage.damageType != DamageSourceType.Continuous)
			{
				animController.TriggerHitReact();
			}
			
			currentHP -= damage.damageAmount;

			if (damage.damageType == DamageSourceType.LandMine)
			{
				// A land mine forces the player back to robot form.
				InterruptTransform();
			}

			if (currentHP <= 0)
			{
                audioController.OnDefeated();
                // Only one revive popup at a time. Further lethal hits while it is open do nothing
                // beyond lowering HP.
                if (ContinueAfterDyingPopupModel.Instance == null)
                {
                    Singleton<TF2Analytics>.Instance.ReviveStart();
                    ContinueAfterDyingPopupModel model = new ContinueAfterDyingPopupModel();
                    ContinueAfterDyingPopupModel.Instance = model;
                    model.scene = SceneRegistry.Scene.ReviveAfterDyingPopup;
                    // Declining the revive calls Die, and accepting calls ResumeGameAfterDying.
                    model.cancelAction = Die;
                    model.resumeAction = ResumeGameAfterDying;
                    model.damage = damage;
                    uiController.Hide();
                    Singleton<TimeScaler>.Instance.Pause();


                    Singleton<VolumeController>.Instance.MuteSFXTemporary();


                    PopupManager.Show(model);
                }
			}
			else if(currentHP < heavyDamageRatio*maxHP && (currentHP + damage.damageAmount) >= heavyDamageRatio*maxHP)
			{
                DamageUI.instance.ShowDamageEffect();
			}
            else
            {
                DamageUI.instance.PulseDamageEffect();
            }
		}
	}

    /// <summary>
    /// Revive path: restores the UI, refills HP through ResetHP and unpauses time.
    /// </summary>
    public void ResumeGameAfterDying()
    {
        Debug.LogWarning("Resume Game");
        uiController.UnHide();
        instance.ResetHP();
        Singleton<TimeScaler>.Instance.Unpause();
    }

	/// <summary>
	/// The Dead check makes repeated calls harmless. Otherwise it ends shooting, hides the UI,
	/// disables the camera and ends the mission.
	/// </summary>
	void Die()
	{
        if (stateMachine.InState(PlayerActionState.Dead))
		{
			return;
		}
		InterruptShooting();
        stateMachine.AttemptSetState(PlayerActionState.Dead);
        instance.uiController.Hide();
        CameraManager.instance.camera.enabled = false;

        Singleton<MissionManager>.Instance.EndMission();
	}

	#region MOVEMENT ABILITIES
	
	/* Jump */
	public IEnumerator OnJump()
	{
		chainAttackFSM.Interrupt("RESET_CHAIN");
		InterruptTransform();
		targetObjects.Clear();
		
		StartCoroutine(playerMotor.Jump());
		yield return null;
	}
	
	# endregion
	#region ATTACK METHOD

	/* Player single target seek */
	bool SeekTarget(Transform attackVolume)
	{
		Vector3 origin;
		origin = base.transform.position;
		// The sweep starts half a volume width behind the player. With scale x 4, player z 0 and
		// probe z 3, it starts at z -2 with radius 2 and travels 5.
		origin.z -= attackVolume.localScale.x * 0.5f;//Forward Probe's collider's size
		origin.y = playerTransformer.ForwardProbe.transform.position.y;

		// The end point and height always come from the forward probe, whichever volume is passed
		// in. Only the radius and start offset use attackVolume.
		Vector3 center = playerTransformer.ForwardProbe.transform.position;
		float radius = attackVolume.localScale.x * 0.5f;

		RaycastHit[] results = Physics.SphereCastAll(origin, radius, Vector3.forward, (center.z - origin.z), Constants.LayerMasks.Enemy | Constants.LayerMasks.EnemyNoWalls);
		Debug.DrawRay(origin, Vector3.forward * (center.z - origin.z));
		for (int i = 0; i < results.Length; i++)
		{

            Enemy e = Utilities.GetComponentInParents<Enemy>(results[i].collider.transform);
			targetObjects.Add(e);
			if (debugShowAttackVolumes)
				attackVolume.renderer.material.color = new Color(0, 1f, 0, 0.5f);//Debug purpose only
		}
		return (results.Length > 0);
	}
	
	#endregion
	
	#region METHODS TO TRIGGER ANIMAIONS
    public IEnumerator OnEnterTransforming()
    {

        yield return null;
    }

	/// <summary>
	/// Breaks the melee chain, turns on skid marks and enters Transforming. The camera switches to
	/// car follow except during road rage, which keeps its own mode.
	/// </summary>
	public IEnumerator OnEnterCarForm()
	{
		chainAttackFSM.Interrupt("RESET_CHAIN");
		
		if (skidMarks)
		{
			skidMarks.enableSkidMarks = true;
		}

		stateMachine.AttemptSetState(PlayerActionState.Transforming);
		
		if (!stateMachine.InState(PlayerActionState.RoadRage))
		{
			CameraManager.instance.SetCameraMode(CameraMode.CarFollow);
		}

		StartCoroutine(animController.CarTransformEnter(playerTransformer.CarNode));
		StartCoroutine(animController.RobotTransformExit(playerTransformer.RobotNode));
		
		if (debugShowAttackVolumes)
			playerTransformer.RamProbe.renderer.material.color = new Color(1f, 1f, 1f, 0.5f);

		yield return null;
	}
	
	/// <summary>
	/// Cancels alt attacks and runs the robot transform animations. After 0.6 s it resets the
	/// camera, but only if the player is still in robot form.
	/// </summary>
	public IEnumerator OnEnterRobotForm()
	{
		if (skidMarks)
		{
			skidMarks.enableSkidMarks = false;
		}

		stateMachine.AttemptEndState(PlayerActionState.AltMelee);
		stateMachine.AttemptEndState(PlayerActionState.AltShooting);
		stateMachine.AttemptSetState(PlayerActionState.Transforming);

		StartCoroutine(animController.RobotTransformEnter(playerTransformer.RobotNode));
		StartCoroutine(animController.CarTransformExit(playerTransformer.CarNode));
		yield return new WaitForSeconds(.6f);
		if (stateMachine.InState(PlayerActionState.RobotForm))
		{
			SwitchToFollowCamera();
		}
    }

	/// <summary>
	/// Stopping while in car form forces robot form before the stationary animation starts.
	/// </summary>
	public IEnumerator OnStationaryStart()
	{
		if (stateMachine.InState(PlayerActionState.CarForm))
		{
			InterruptTransform();
		}
			
		animController.SetStationary(true);
		yield return null;
	}
	
	public IEnumerator OnStationaryEnd()
	{
		animController.SetStationary(false);
		yield return null;
	}
	
	public void TriggerUseMeleeWeapon()
	{
		animController.TriggerUseMeleeWeapon();
	}
	
	public void TriggerUseRangedWeapon()
	{
		animController.TriggerUseRangedWeapon();
	}
	
	public void TriggerFireProjectile()
	{
		animController.TriggerFireProjectile();
	}
	
	/// <summary>
	/// Runs to completion in one frame. It enters AttackDash, triggers the dash animation in robot
	/// form, ends Dash and sets the delay states. The camera leaves DashFollow only if nothing else
	/// changed it meanwhile.
	/// </summary>
	public IEnumerator OnDash()
	{
		CameraManager.instance.SetCameraMode(CameraMode.DashFollow);
		altToMeleeAttack = false;
		targetObjects.Clear();
		alreadyTargetedObjects.Clear();
		bool firstTarget = true;
		
		stateMachine.AttemptSetState(PlayerActionState.AttackDash);
		
		if (playerTransformer.RobotNode.activeSelf && firstTarget)
		{
			animController.TriggerMeleeAttack("dashAttack");
			firstTarget = false;
		}
		stateMachine.AttemptEndState(PlayerActionState.Dash);
		
		// DashDelay is skipped when DashDelayEnable(false) has been called. DashShootDelay is
		// always set.
		if (!disableDashDelay)
		{
			stateMachine.AttemptSetState(PlayerActionState.DashDelay);
		}
		stateMachine.AttemptSetState(PlayerActionState.DashShootDelay);

		if (CameraManager.instance.mode == CameraMode.DashFollow)
		{
			CameraManager.instance.SetCameraMode(CameraMode.Follow);
		}
		yield break;
	}
	
	/// <summary>
	/// Forces car form, then for up to roadRageDuration seconds rams any enemy found in the ram
	/// probe. It stops early if car form ends, then returns to robot form.
	/// </summary>
	public IEnumerator OnEnterRoadRage()
	{
		CameraManager.instance.SetCameraMode(CameraMode.RoadRageFollow);

        if (debugShowAttackVolumes)
            playerTransformer.RamProbe.renderer.material.color = new Color(1f, 1f, 1f, 0.5f);
        targetObjects.Clear();
        alreadyTargetedObjects.Clear();

        if (stateMachine.InState(PlayerActionState.RobotForm))
        {
            stateMachine.AttemptXform(PlayerActionState.CarForm);
        }

        float currTime = 0;
		while (stateMachine.InState(PlayerActionState.CarForm) && currTime < roadRageDuration)
		{
			// The probe is reactivated every frame, so it stays on even if another path turned it
			// off mid-rage.
			playerTransformer.RamProbe.gameObject.SetActive(true);
            currTime += Time.deltaTime;
			
			//Seek here rammable target
			if (SeekTarget(playerTransformer.RamProbe))
			{
				stateMachine.AttemptSetState(PlayerActionState.AttackRam);
			}
			yield return null;
		}

		playerTransformer.RamProbe.gameObject.SetActive(false);
        if (debugShowAttackVolumes)
            playerTransformer.RamProbe.renderer.material.color = new Color(1f, 1f, 1f, 0.5f);

		stateMachine.AttemptEndState(PlayerActionState.RoadRage);
		stateMachine.AttemptXform(PlayerActionState.RobotForm);

		yield return null;
	}
	
	/// <summary>
	/// Marks the coming dash as an alt-to-melee attack, so OnDashDamagePoint and OnAttackDashEnd
	/// take their alt branches.
	/// </summary>
	public IEnumerator OnAltToMelee()
	{
        altToMeleeAttack = true;
		stateMachine.AttemptSetState(PlayerActionState.AttackDash);
		stateMachine.AttemptEndState(PlayerActionState.AltToMelee);

		animController.TriggerMeleeAttack("altToMeleeAttack");
        chainAttackFSM.SendFSMMessage("ALT_ATTACK");

		yield return null;
	}
	#endregion
	
	#region COLLISION

	/// <summary>
	/// Dispatches physical collisions by layer. Obstacles are found on the collider or one of its
	/// parents.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.layer == Constants.Layers.Collectible)
		{
			Collectible collectible = collision.gameObject.GetComponent<Collectible>();
			OnHitCollectible(collectible);
		}
		else if (collision.gameObject.layer == Constants.Layers.Obstacle)
		{
			TF2Environment.Obstacle obstacle = Utilities.GetComponentInParents<TF2Environment.Obstacle>(collision.transform);
			OnHitObstacle(obstacle);
		}
		else if (collision.gameObject.layer == Constants.Layers.ObstacleAmbient)
		{
			TF2Environment.Obstacle obstacle = Utilities.GetComponentInParents<TF2Environment.Obstacle>(collision.transform);
			OnHitObstacleAmbient(obstacle);
		}
		else if(collision.gameObject.layer == Constants.Layers.ObstacleTumble)
		{
			TF2Environment.Obstacle obstacle = Utilities.GetComponentInParents<TF2Environment.Obstacle>(collision.transform);
			OnHitObstacleTumble(obstacle);
		}
	}
	
	/// <summary>
	/// Disabled colliders are ignored. An enemy collider tagged EnemyMelee damages the player with
	/// the enemy's melee attack, stamped with that enemy's affinity.
	/// </summary>
	void OnTriggerEnter(Collider collider)
	{
		if(!collider.enabled) return;

		if (collider.gameObject.layer == Constants.Layers.EnemyProjectile)
		{
			Projectile projectile = Utilities.GetComponentInParents<Projectile>(collider.transform);
			if (projectile)
			{
				Log.Error("I don't think this code path happens.");
				Battle.AttackPlayer(projectile.damage);
			}
		}
		else if (collider.gameObject.layer == Constants.Layers.ObstacleTumble)
		{
		}
        else if (collider.gameObject.layer == Constants.Layers.Enemy)
        {
           
            if (collider.gameObject.tag == "EnemyMelee")
            {
                Enemy actor = Utilities.GetComponentInParents<Enemy>(collider.transform);
                if (actor)
                {

                    CombatBehaviorMelee e = actor.GetComponentInChildren<CombatBehaviorMelee>();
                    if (e)
                    {
                        e.DealtDamage();
                        e.attackDamage.affinityId = actor.affinityId;
                        Battle.AttackPlayer(e.attackDamage);
                    }
                }
            }
        }
		else
		{
			Debug.Log("Unhandled Player trigger: layer=" + LayerMask.LayerToName(collider.gameObject.layer) + ", tag=" + collider.gameObject.tag);
		}

	}
	#endregion
	
	#region INTERACTABLE OBJECTS
	void OnHitCollectible(Collectible collectible)
	{
		collectiblesHandler.Collect(collectible);
		animController.OnPickUpCollectible();
	}
	
	/// <summary>
	/// Breaks the obstacle and applies its damage only when it is positive. Unless obstacleBehavior
	/// is 1 or the mission is ending, the player also crashes out of car form into CrashThru and
	/// DashDelay.
	/// </summary>
	void OnHitObstacle(TF2Environment.Obstacle obstacle)
	{
		// only deal damage if the OC sets the damage amount in the structure.
		if (obstacle != null)
		{
			if (obstacle.damageStruct.damageAmount > 0)
			{
				Battle.AttackPlayer(obstacle.damageStruct);
			}

			obstacle.Break(base.transform);
		}
		
        if (obstacleBehavior != 1 && !stateMachine.InState(PlayerActionState.MissionEnd)) // 1 is Continue
        {	
            animController.TriggerObstacleVFX();
            InterruptTransform();
            stateMachine.AttemptSetState(PlayerActionState.CrashThru);
            stateMachine.AttemptSetState(PlayerActionState.DashDelay);
            
            CameraManager.instance.SetCameraEffect(CameraEffect.Shake, 0.012f);
        }
	}
	
	/// <summary>
	/// Ambient obstacles break but never damage or crash the player.
	/// </summary>
	void OnHitObstacleAmbient(TF2Environment.Obstacle obstacle)
	{
		// Only break the obstacle.  Do not apply damage.
		if (obstacle != null)
		{
			obstacle.Break(this.transform);
		}
	}
	
	void OnHitObstacleTumble(TF2Environment.Obstacle obstacle)
	{
		if (obstacle != null)
		{
			obstacle.OnHit();
		}
	}
	
	#endregion

	/// <summary>
	/// The integer Range(-1, 2) yields -1, 0 or 1, so the node's yaw is -5, 0 or 5 degrees.
	/// </summary>
	private IEnumerator HandleSkid()
	{
		//set the animation to the skidding state and randomize which direction to skid
		DashOffsetNode.eulerAngles = new Vector3(0, UnityEngine.Random.Range(-1, 2) * 5, 0);
		yield return null;
	}
	
    #region Player Controller Methods
	/// <summary>
	/// Takes a normalized lane value and scales it to world x, then picks the slide state from the
	/// side the target lies on. An exact match ends both slides.
	/// </summary>
	public void SetDestHorizontalPos(float normalizedTargetVal)
	{		
		destHorizontalPos = normalizedTargetVal * 10f;
		
		if (stateMachine.InState(PlayerActionState.CarForm))
		{
			// 6 per unit of distance, clamped. With the player at 0 and dest 2.5, 15 clamps to 6.
			rotImpulse = Mathf.Clamp(6f*(destHorizontalPos - base.transform.position.x), -6f, 6f);
		}
		
		if(thisTransform.position.x < destHorizontalPos)
		{
			stateMachine.AttemptSetState(PlayerActionState.SlideRight);
			stateMachine.AttemptEndState(PlayerActionState.SlideLeft);
		}
		else if (thisTransform.position.x > destHorizontalPos)
		{
			stateMachine.AttemptSetState(PlayerActionState.SlideLeft);
			stateMachine.AttemptEndState(PlayerActionState.SlideRight);
		}
		else
		{
			stateMachine.AttemptEndState(PlayerActionState.SlideRight);
			stateMachine.AttemptEndState(PlayerActionState.SlideLeft);
		}
	}
	
	/// <summary>
	/// Sets the motor's lateral speed from the input magnitude and picks a slide state. Inputs
	/// within ±0.2 count as no steering.
	/// </summary>
	public void SetHorizontalSpeed(float normalizedTargetVal)
	{	
		const float dv = 0.2f;
		playerMotor.horizontalSpeed = Mathf.Abs(normalizedTargetVal * horizontalSpeedMagnitude * lateralSpeedScale);
		
		if (stateMachine.InState(PlayerActionState.CarForm))
		{
			// The branches below overwrite rotImpulse in every form, so this car-form value does
			// not last past this call.
			rotImpulse = normalizedTargetVal * 6f;
		}
		
		if (normalizedTargetVal < -dv)
		{
			stateMachine.AttemptEndState(PlayerActionState.SlideRight);
			stateMachine.AttemptSetState(PlayerActionState.SlideLeft);
			rotImpulse = -6f;
			
			// Remaps input beyond the dead zone onto -1..1. Input -0.6 gives (-0.6+0.2)/0.8 =
			// -0.5, and -1 gives -1.
			animController.SetHorizontalLean((normalizedTargetVal+dv)/(1f-dv)); //Contain in (-1, 1)
		}
		else if (normalizedTargetVal > dv)
		{
			stateMachine.AttemptEndState(PlayerActionState.SlideLeft);
			stateMachine.AttemptSetState(PlayerActionState.SlideRight);
			rotImpulse = 6f;
			
			animController.SetHorizontalLean((normalizedTargetVal-dv)/(1f-dv)); //Contain in (-1, 1)
		}
		else
		{
			stateMachine.AttemptEndState(PlayerActionState.SlideLeft);
			stateMachine.AttemptEndState(PlayerActionState.SlideRight);
			rotImpulse = 0;
			
			animController.SetHorizontalLean(0); //Reset
		}
		
	}
	
    #endregion

	#region Robot Form / Touch Control Methods
	/// <summary>
	/// Rolls 1..100 against sparkLuck as a percent. A sparkLuck below 1 never drops.
	/// </summary>
	public bool NeedsLuckySparkDrop()
	{
		return (UnityEngine.Random.Range(1f, 100f) <= sparkLuck);
	}
	
	public void MakePlayerStop()
	{
		stateMachine.AttemptSetState(PlayerActionState.Stationary);
	}
	
	public void MakePlayerRun()
	{
		stateMachine.AttemptEndState(PlayerActionState.Stationary);
	}
	
	public void StopLateralMovement()
	{
		stateMachine.AttemptEndState(PlayerActionState.SlideLeft);
		stateMachine.AttemptEndState(PlayerActionState.SlideRight);
	}
	
	public void SetLateralSpeedScale(float value)
	{
		lateralSpeedScale = value;
	}
	
	/// <summary>
	/// Inverted: passing false makes OnDash skip its DashDelay state.
	/// </summary>
	public void DashDelayEnable(bool value)
	{
		disableDashDelay = !value;
	}
	
	/// <summary>
	/// Returns early if the camera manager or state machine is already gone. Otherwise it picks the
	/// follow mode for the current form.
	/// </summary>
	public void SwitchToFollowCamera()
	{
		if (CameraManager.instance == null || stateMachine == null)// Quit game while transform, null error.
		    return;
		
		if (stateMachine.InState(PlayerActionState.RobotForm))
		{
			CameraManager.instance.SetCameraMode(CameraMode.Follow);
		}
		else
		{
			CameraManager.instance.SetCameraMode(CameraMode.CarFollow);
		}
	}
	#endregion
	
	#region COMBOS
	
	/// <summary>
	/// Expects the keys damageMultiplier, trigger, timeScaleEnabled and attackNumber. A missing key
	/// or wrong type throws. Damage is always scaled from dash damage, not compounded: 40 with
	/// multiplier 1.5 gives 60.
	/// </summary>
	public void PrepNextAttack(Dictionary<string, object> attackData)
	{
		currentChainDamageData.damageAmount = dashDamageData.damageAmount * (float)attackData["damageMultiplier"];
		currentChainDamageData.targetVector = (Vector3)attackData["targetVector"];

		currentAttackTrigger = (string)attackData["trigger"];
		currentAttackTimeScaleEnabled = (bool)attackData["timeScaleEnabled"];
        currentAttackNumber = (int)attackData["attackNumber"];
    }
	
	/// <summary>
	/// Clears the alt flag so the coming dash hit is treated as a normal chain step.
	/// </summary>
	public void DoNextAttack()
	{
        /* Reset */
        altToMeleeAttack = false;
		animController.TriggerMeleeAttack(currentAttackTrigger);
	}
	
	/// <summary>
	/// Reports ATTACK_HIT or ATTACK_MISS to the chain FSM depending on the forward seek. On a hit
	/// it damages each target with its own crit roll.
	/// </summary>
	void ApplyChainAttackDamage()
	{
		if (chainAttackFSM != null)
		{
            targetObjects.Clear();
            
            if (SeekTarget(playerTransformer.ForwardProbe))
            {
                chainAttackFSM.SendFSMMessage("ATTACK_HIT");       
                
                if (currentAttackTimeScaleEnabled)
                    Singleton<TimeScaler>.Instance.AddTimeScale("melee", Singleton<TimeScaler>.Instance.meleeScale, Singleton<TimeScaler>.Instance.meleeDuration);
                
                foreach (Enemy targetObject in targetObjects)
                {
                    float origDamage = currentChainDamageData.damageAmount;
                    float critMultiplier = (float)Singleton<DataModelManager>.Instance.DataModel.Config.CritMeleeMultiplier;
                    // The crit multiplier is applied for this target only. The next line restores
                    // the stored amount, so later targets and steps start from the base value.
                    currentChainDamageData.damageAmount *= (UnityEngine.Random.Range(0f, 100f) <= meleeCritChance ? critMultiplier : 1f);
                    DealDamage(currentChainDamageData, targetObject, true);
                    currentChainDamageData.damageAmount = origDamage;
                }

            }
            else
            {
                chainAttackFSM.SendFSMMessage("ATTACK_MISS");
            }
		}
		else
		{
			Debug.LogError("Chain Attack FSM is null!");
		}
		
		// Both sets are cleared whatever the outcome, so the next attack starts clean.
		targetObjects.Clear();
		alreadyTargetedObjects.Clear();
	}
	
   	public void TriggerPlayerAnimation(Dictionary<string, object> data)
	{
		string trigger = (string)data["trigger"];
		animController.TriggerAnimation(trigger);
	}

	/// <summary>
	/// Tells the chain FSM the attack animation finished so it can advance or reset the combo.
	/// </summary>
	public void OnAttackAnimEnd()
	{
		if (chainAttackFSM != null)
		{
			chainAttackFSM.SendFSMMessage("ANIM_DONE");
		}
		else
		{
			Debug.LogError("Chain Attack FSM is null!");
		}
		
	}
	#endregion

	#region Misc methods
	
	public void SetInvincible(bool state)
	{
		invincible = state;
	}
	
	public void TriggerAnimationNamed(string name)
	{
		animController.AnimationTriggerByName(name);
	}
	
	/// <summary>
	/// Each press adds a hold and restarts the tap timer. LateUpdate starts shooting while any hold
	/// is active.
	/// </summary>
	public void StartShooting()
	{
        shootCount++;
        shootTapTimer = 0f;
	}
	
	/// <summary>
	/// Floors at zero, so an unmatched stop cannot leave the count negative.
	/// </summary>
	public void StopShooting()
	{
        shootCount--;
        if (shootCount < 0)
            shootCount = 0;
    }

	public void InterruptShooting()
	{
		stateMachine.AttemptEndState(PlayerActionState.Shooting);
	}
	
	/// <summary>
	/// Each car-form hold also stops robot shooting at once. LateUpdate then requests car form.
	/// </summary>
	public void StartCarForm()
	{
		carFormCount++;
		InterruptShooting();
	}
	
	public void StopCarForm()
	{
        carFormCount--;
        if (carFormCount < 0)
            carFormCount = 0;
    }
	
	public void InterruptTransform()
	{
		stateMachine.AttemptXform(PlayerActionState.RobotForm);
	}
	
	public void StartJump()
	{
		InterruptShooting();
		stateMachine.AttemptSetState(PlayerActionState.Jump);
	}
	
	public void StartAltToMelee()
	{
		stateMachine.AttemptSetState(PlayerActionState.AltToMelee);
	}
	#endregion
    /// <summary>
    /// Converts the hold counters into states each frame. The form follows carFormCount, and
    /// shooting starts in the mode for the current form. Shooting ends only once no holds remain
    /// and the tap delay has passed.
    /// </summary>
    void LateUpdate()
    {
        if(stateMachine == null)
        {
            return; // Quit game while transform, null reference.
        }
        if(carFormCount > 0 && !stateMachine.InState(PlayerActionState.CarForm))
        {
            stateMachine.AttemptXform(PlayerActionState.CarForm);
        }
        else if (carFormCount == 0 && !stateMachine.InState(PlayerActionState.RobotForm))
        {
            stateMachine.AttemptXform(PlayerActionState.RobotForm);
        }
        
        if(shootCount > 0 && !stateMachine.InState(PlayerActionState.Shooting) && !stateMachine.InState(PlayerActionState.AltShooting))
        {
            if(!stateMachine.InState(PlayerActionState.CarForm))
            {
                stateMachine.AttemptSetState(PlayerActionState.Shooting);
            }
            else
            {
                stateMachine.AttemptSetState(PlayerActionState.AltShooting);
            }
        }
        else if(shootCount == 0 && shootTapTimer >= shootTapDelay)
        {
            stateMachine.AttemptEndState(PlayerActionState.Shooting);
            stateMachine.AttemptEndState(PlayerActionState.AltShooting);
        }
    }
    
    /// <summary>
    /// Entered and exited with the Shooting state, these two play the start and stop shooting
    /// animations.
    /// </summary>
    public IEnumerator EnterShootingState()
    {
        TriggerAnimationNamed("startShooting");
        yield return null;
    }

    public IEnumerator ExitShootingState()
    {
        TriggerAnimationNamed("stopShooting");
        yield return null;
    }

    public void HideWeapons()
    {
		weaponPlacementMgr.HideWeapons();
    }
    
    public void ShowWeapons()
    {
        weaponPlacementMgr.ShowAllWeapons();
    }
    public bool Jumping()
    {
        return stateMachine.InState(PlayerActionState.Jump);
    }

    public bool DoingDashAttack()
    {
        return stateMachine.InState(PlayerActionState.AttackDash);
    }
    /// <summary>
    /// Advances the tap timer that LateUpdate compares with shootTapDelay.
    /// </summary>
    void Update()
    {
        shootTapTimer += Time.deltaTime;
    }

}
