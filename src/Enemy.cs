/*
 * Controls a pooled enemy actor from spawn through damage to death. Awake caches the sibling
 * components, and Initialize then resets the object for each use from a data definition: behavior
 * object, drops, audio, forms, move events, HP and speed. While the enemy is live, Update advances
 * its path distance, and TakeDamage subtracts HP and drives animations and VFX; a killing hit runs
 * a DeathBehavior or Die, which calls Reset and notifies the spawner. A static helper picks spawn
 * points by entrance-sequence priority and distance from the player or camera, and per-layer
 * collision counts are kept for other code to query.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ThriftDataModel;

/// <summary>
/// An enemy is an actor that's on an enemy layer, is damageable by the
/// player actor, and has some "live/dead" criteria.
///
/// We still expect enemies to do stuff with physics like walk or fly or
/// move down rivers for the purposes of framerate etc
/// </summary>
public class Enemy : Actor, ICacheable
{
    /// <summary>
    /// Only ranged hits use this throttle in TakeDamage. The first ranged hit shows VFX and sets
    /// dmgVfxTimer to 0.25, and Update counts it down. A second ranged hit 0.1s later shows none,
    /// while one 0.3s later shows VFX again.
    /// </summary>
    const float dmgVfxThrottle = 0.25f; // Interval for combat damage VFX (bullets/swipes) to show, after the first one

    GameObject prefab;
    public bool isLive; //whether this enemy is alive & should be updated etc

    public PathTraversalState traversalState;
    float speed; // target speed; must be initailized by derived class.
    protected Mover mover;
    protected EnemyStateMachine stateMachine;
    EnemyAnimationController animController;
    private static int lastUniqueId = 0;
    /// <summary>
    /// Each read pre-increments a counter shared by all enemies, so the first read returns 1 and
    /// every read uses up a number. Initialize takes one for each use of a pooled instance.
    /// </summary>
    private static int nextUniqueId { get { return ++lastUniqueId; } }
    private int _uniqueId;
    public int uniqueId { get { return _uniqueId; } }

    private int enemyId;
    private ThriftDataModel.Enemy enemyDef;
    /// <summary>
    /// Reads enemyDef, so it needs Initialize to have run first.
    /// </summary>
    public int affinityId { get { return enemyDef.AffinityId; } }

	private int damage; //I don't know how this related to enemy's unity existence, hence private. Change later if we also want this public

    public int sparks;

    // Normally we want to spawn enemies intelligently, but sometimes
    // this fails, so in those cases we'll accept the first valid spawn
    // point that we find.
    bool spawnedSuccessfully;
    public bool SpawnedSuccessfully { get { return spawnedSuccessfully; } set { spawnedSuccessfully = value; } }

    bool _forceSpawnEntry;
    public bool forceSpawnEntry { get { return _forceSpawnEntry; } set { _forceSpawnEntry = value; } }

    public float nextSpawnDelay;
    DropData drops;

    UnityEngine.GameObject _behaviorPrefab = null;
    public UnityEngine.GameObject behaviorPrefab { get { return _behaviorPrefab; } set { _behaviorPrefab = value; } }

    public UnityEngine.GameObject Prefab {get { return prefab; } set {prefab = value; } }
    bool _livedAFullLife = false;
    public bool livedAFullLife { get { return _livedAFullLife; } set { _livedAFullLife = value; } }
    /// <summary>
    /// Sets livedAFullLife after enemyDef.Ltv seconds. Reset calls StopAllCoroutines, which cancels
    /// a pending timer, and then clears the flag.
    /// </summary>
    public void StartLifeTimer( ) {
        StartCoroutine( StartLifeTimerInternal() );
    }
    IEnumerator StartLifeTimerInternal( ) {
        yield return new WaitForSeconds( enemyDef.Ltv );
        livedAFullLife = true;
    }
    List<string> entranceSequenceNames = null;
    bool canFireWhileMoving, canFireWhileMoving2;
    RigidbodyConstraints origConstraints;
    TumbleBehavior tumbleBehavior; // Null protect

    /// <summary>
    /// Set on every accepted hit, not only the fatal one, so after death it holds the killing
    /// attack.
    /// </summary>
    AttackInfo lastAttack; //So that if this thing explodes, we know who's fault it was (for scoring and what-not)

    EnemyBehavior behavior;

	/// <summary>
	/// The setter discards any assigned value; the id comes only from Initialize.
	/// </summary>
	public int Id {get { return enemyId; }
		set { ; }
	}
    public DropData Drops { get { return drops; } }
    public GameObject moveEventsObject;
    // Default move sequence gets run after entrance sequences.
    MoveSequence defaultMoveSequence = null;

    // To override attack sequences.
    public EnemyAudio enemyAudioOverride;

    /// <summary>
    /// Maps a layer to the number of colliders on that layer currently touching this enemy. Ground,
    /// Wall and Obstacle layers are not counted.
    /// </summary>
    private Dictionary<int, int> collisions; // Tracks currently colliding layers and how many count of each
    public int idNum;

    public void Awake() {
        base.Awake();
        // Captured before any Reset, so Initialize can restore these constraints after Reset has
        // frozen rotation.
        origConstraints = rigidbody.constraints;
        mover = GetComponent<Mover>();
		stateMachine = GetComponent<EnemyStateMachine>();
        // State definitions are set up here, before Initialize calls stateMachine.Reset.
        stateMachine.InitStateDefs();
		animController = GetComponent<EnemyAnimationController>();
        tumbleBehavior = GetComponent<TumbleBehavior>();

        collisions = new Dictionary<int, int>();
        // Random eight-digit number, separate from uniqueId and not checked for clashes between
        // enemies.
        idNum = UnityEngine.Random.Range( 10000000, 99999999 );
    }

	DamageFlyoffController flyoffs;
	void Start() {
		flyoffs = GetComponentInChildren<DamageFlyoffController>();
	}

    void OnEnable()
    {
        RefreshHealthFlashers();
    }

    public virtual void Initialize(GameObject prefabIn, 
                                   int enemyIdIn, 
                                   ThriftDataModel.Enemy enemyDefIn,
                                   EnemyAudio enemyAudioIn, 
                                   GameObject moveEventsPrefab,
                                   GameObject behaviorPrefab) {
        // Same as the full overload with zero sparks of each colour.
        Initialize(prefabIn, enemyIdIn, enemyDefIn, enemyAudioIn, moveEventsPrefab, behaviorPrefab, 0, 0, 0);
    }
    public virtual void Initialize(GameObject prefabIn, 
                                   int enemyIdIn, 
                                   ThriftDataModel.Enemy enemyDefIn,
                                   EnemyAudio enemyAudioIn, 
                                   GameObject moveEventsPrefab,
                                   GameObject behaviorPrefab,
                                   int blueSparksIn,
                                   int greenSparksIn,
                                   int redSparksIn) {
        // Every call, including reuse of a pooled instance, takes a fresh uniqueId, which replaces
        // the -1 or -2 left by Reset or Die.
        base.Initialize();
        this._uniqueId = nextUniqueId;
        prefab = prefabIn;
        enemyId = enemyIdIn;
		enemyDef = enemyDefIn;

        // Movement events.
        if (moveEventsPrefab != null && moveEventsObject == null) {
            // Instantiated only on the first use that has a prefab; later uses keep the same child
            // object and only reactivate it.
            moveEventsObject = Instantiate(moveEventsPrefab) as GameObject;
            moveEventsObject.transform.parent = transform;
        }
        else if (moveEventsObject != null) {
            moveEventsObject.SetActive(true);
        }

        // Behavior FSM
        if (this.behavior != null) {
            // This is a pooled Enemy, so despawn the old behavior.
            this.behavior.transform.parent = null;
            // The old behavior is unparented first, so it no longer hangs under this enemy while
            // it waits to be destroyed.
            Destroy(this.behavior.gameObject);
            this.behavior = null;
        }
        if (behaviorPrefab != null) {
            GameObject newBehaviorGO = Instantiate(behaviorPrefab) as GameObject;
            // The new behavior object is created here but not started; StartBehaviorFSM starts it.
            this.behavior = newBehaviorGO.GetComponent<EnemyBehavior>(); // failure would be a post spawn event throw exception
            this.behavior.transform.parent = transform;
        }

        GenerateDropData(blueSparksIn, greenSparksIn, redSparksIn);

        animController.overrideLayerName = prefabIn.name;
        // Once enemyAudioOverride is set, either in the inspector or by this else branch on the
        // first Initialize, later calls ignore enemyAudioIn and keep that first audio.
        if ((enemyAudioOverride != null)) {
            animController.enemyAudio = enemyAudioOverride;
        }
        else {
            enemyAudioOverride = enemyAudioIn;
            animController.enemyAudio = enemyAudioIn;
        }

        // Undoes the FreezeRotation and rotation changes from Reset or a tumble.
        rigidbody.constraints = origConstraints;
        transform.rotation = Quaternion.identity;

        this.stateMachine.Reset();

        // Every form is hidden and loses its situational weapon. The first EnemyWeaponRanged found
        // in its children, inactive ones included, becomes its secondaryWeapon.
        foreach (CharacterFormInfo form in this.characterForms) {
            form.gameObject.SetActive(false);
            form.AttachWeaponObject(null); // clear any situational weapon
            EnemyWeaponRanged[] secondaryWeapons = form.gameObject.GetComponentsInChildren<EnemyWeaponRanged>(true);
            if (secondaryWeapons.Length > 0)
            {
                form.secondaryWeapon = secondaryWeapons[0];
            }
        }

        // Removes move sequences and entrance names left from a previous use, so
        // GetValidSpawnPoints sees only the names added after this call.
        this.mover.ClearMoveSequences();
        if (this.entranceSequenceNames != null) {
            this.entranceSequenceNames.Clear();
        }

        this.spawnedSuccessfully = false;
        this._forceSpawnEntry = false;

        // All move events start disabled; EnableMoveEvent or EnableMoveEventFamily turns them back
        // on.
        if (this.moveEventsObject != null) {
            MoveEvent[] events = this.moveEventsObject.GetComponentsInChildren<MoveEvent>();
            foreach (MoveEvent moveEvent in events) {
                moveEvent.enabled = false;
            }
        }

        // maxHP is set before currentHP, so the RefreshHealthFlashers call below reports a full
        // 1.0 level.
        this.maxHP = enemyDef.Hp;
        SetSpeeds((float)enemyDef.LateralSpeed);
        isLive = true;
        currentHP = maxHP;
        this.mover.moverEnabled = true;

        RefreshHealthFlashers();
    }

    /// <summary>
    /// Each use builds a new DropData, so counts from a previous use do not carry over.
    /// </summary>
    void GenerateDropData(int blueSparks, int greenSparks, int redSparks) {
        this.drops = new DropData();
        this.drops.SetDropCount(CollectibleType.SparkBlue, blueSparks);
        this.drops.SetDropCount(CollectibleType.SparkGreen, greenSparks);
        this.drops.SetDropCount(CollectibleType.SparkRed, redSparks);
    }

    /// <summary>
    /// Sends every child HealthFlasher the health fraction currentHP / maxHP; for example, 30 of
    /// 120 HP gives 0.25. It does nothing while maxHP is negative. OnEnable, Update, TakeDamage and
    /// Initialize all call it.
    /// </summary>
    void RefreshHealthFlashers() {
        if (maxHP < 0.0f) {
            return;
        }
        HealthFlasher[] flashers = GetComponentsInChildren<HealthFlasher>();
        float pct = currentHP / maxHP;
        foreach (HealthFlasher flasher in flashers) {
            flasher.TriggerNewHealthLevel(pct);
        }
    }

    float dmgVfxTimer;

    /// <summary>
    /// Counts down the ranged VFX throttle and adds motor speed times frame time to the path
    /// distance; a speed of 10 over a 0.02s frame adds 0.2.
    /// </summary>
    public void Update() {
        if (dmgVfxTimer > 0f) {
            dmgVfxTimer -= Time.deltaTime;
        }

        traversalState.distance += (motor.Speed() * Time.deltaTime);

        RefreshHealthFlashers();

    }

    public float Speed()
    {
        return motor.Speed();
    }

    // Set properties to their "reset" values in preparation for re-use.
    public void Reset() {
        rigidbody.velocity = Vector3.zero;
        // Lock rotation.
        rigidbody.constraints = RigidbodyConstraints.FreezeRotation;

		gameObject.SetActive( false );
        gameObject.layer = Constants.Layers.Enemy;
        transform.rotation = Quaternion.identity;
        transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
        StopAllCoroutines();
        livedAFullLife = false;
        _uniqueId = -1;
    }

    /// <summary>
    /// The activeSelf guard makes a second call a no-op, because Reset deactivates the object. Die
    /// then sets uniqueId to -2 to tell a death apart from a plain Reset.
    /// </summary>
    public void Die() {
        if( !gameObject.activeSelf ) {
            return;
        }
        LogBehavior("Die");
        Reset();
        this._uniqueId = -2;
        // Uses Unity's overloaded comparison, so a destroyed enemy is not reported to the spawner.
        if (EnemySpawner.instance != null && this != null) {
            EnemySpawner.instance.NotifyEnemyDeath(this);
        }
    }

    public int GetMoveSequenceIndex(string moveSequenceName) {
        return this.mover.GetMoveSequenceIndex(moveSequenceName);
    }
    public bool IsMoveUnbounded() {
        return this.mover.IsMovementUnbounded();
    }
    /// <summary>
    /// These five trigger methods share one mapping. A null weapon, or the current form's CMS
    /// weapon, goes to the Primary animation slot, and any other weapon goes to Secondary.
    /// </summary>
    public void TriggerUseRangedWeapon(EnemyWeaponRanged weapon = null)
    {
        if (weapon == null || weapon == curFormInfo.CMSWeapon()) {
		    animController.TriggerUseRangedWeapon(EnemyWeaponSlot.Primary);
        }
        else {
            animController.TriggerUseRangedWeapon(EnemyWeaponSlot.Secondary);
        }
    }

    public void TriggerRaiseRangedWeapon(EnemyWeaponRanged weapon = null) {
        if (weapon == null || weapon == curFormInfo.CMSWeapon()) {
            animController.TriggerRaiseRangedWeapon(EnemyWeaponSlot.Primary);
        } else {
            animController.TriggerRaiseRangedWeapon(EnemyWeaponSlot.Secondary);
        }
    }

    public void TriggerLowerRangedWeapon(EnemyWeaponRanged weapon = null) {
        if (weapon == null || weapon == curFormInfo.CMSWeapon()) {
            animController.TriggerLowerRangedWeapon(EnemyWeaponSlot.Primary);
        } else {
            animController.TriggerLowerRangedWeapon(EnemyWeaponSlot.Secondary);
        }
    }

    public void TriggerFireRangedWeapon(EnemyWeaponRanged weapon = null, EnemyAudio.RangedWeaponClip.AudioType audioType= EnemyAudio.RangedWeaponClip.AudioType.None)
    {
        if (weapon == null || weapon == curFormInfo.CMSWeapon()) {
            animController.TriggerFireRangedWeapon(EnemyWeaponSlot.Primary, audioType);
        }
        else {
            animController.TriggerFireRangedWeapon(EnemyWeaponSlot.Secondary, audioType);
        }
    }

    public void TriggerStopFiringRangedWeapon(EnemyWeaponRanged weapon = null, EnemyAudio.RangedWeaponClip.AudioType audioType= EnemyAudio.RangedWeaponClip.AudioType.None)
    {

        if (weapon == null || weapon == curFormInfo.CMSWeapon()) {
            animController.TriggerStopFiringRangedWeapon(EnemyWeaponSlot.Primary, audioType);
        }
        else {
            animController.TriggerStopFiringRangedWeapon(EnemyWeaponSlot.Secondary, audioType);
        }
    }

    void OnCollisionEnter(Collision collision) {
        // Object-placed colliders require some special handling
        if (collision.gameObject.layer == Constants.Layers.Ground) {
            rigidbody.AddForce( new Vector3( 0,  -rigidbody.velocity.y, 0 ), ForceMode.VelocityChange);
        }
        if (collision.gameObject.layer == Constants.Layers.Obstacle ||
            collision.gameObject.layer == Constants.Layers.ObstacleAmbient) {
            Transform objTransform = collision.transform;
            TF2Environment.Obstacle obstacle = objTransform.GetComponent<TF2Environment.Obstacle>();
            // Walks up the parents until an Obstacle component is found; the result is null if no
            // ancestor has one, and OnHitObstacle ignores null.
            while (!obstacle && objTransform.parent) {
                objTransform = objTransform.parent;
                obstacle = objTransform.GetComponent<TF2Environment.Obstacle>();
            }
            OnHitObstacle(obstacle);

            // The DamageVFX is expected on the parent of the bottom animator's transform, the same
            // lookup TakeDamage uses.
            DamageVFX vfx = animController.botAnimator.transform.parent.GetComponent<DamageVFX>();
            if (vfx != null) {
                vfx.TriggerDamageType(DamageType.ObjectCollision);
            }
        }

        // Stay count track for non-core collisions
        if (collision.gameObject.layer != Constants.Layers.Ground &&
            collision.gameObject.layer != Constants.Layers.Wall &&
            collision.gameObject.layer != Constants.Layers.Obstacle) {
            // ObstacleAmbient and all other layers except the three core ones are counted,
            // starting at 1 on the first contact.
            if (!this.collisions.ContainsKey(collision.gameObject.layer)) {
                this.collisions.Add(collision.gameObject.layer, 1);
            }
            else {
                this.collisions[collision.gameObject.layer] += 1;
            }
        }
    }

    void OnCollisionExit(Collision collision) {
        // Stay count track for non-core collisions
        if (collision.gameObject.layer != Constants.Layers.Ground &&
            collision.gameObject.layer != Constants.Layers.Wall &&
            collision.gameObject.layer != Constants.Layers.Obstacle) {
            // Exits that have no matching enter are logged, and the count is clamped at 0 so it
            // never goes negative.
            if (!this.collisions.ContainsKey(collision.gameObject.layer)) {
                Debug.LogWarning("Unmatched OnCollisionExit for layer " + collision.gameObject.layer);
            }
            else {
                this.collisions[collision.gameObject.layer] -= 1;
                if (this.collisions[collision.gameObject.layer] < 0) {
                    Debug.LogWarning("Unmatched OnCollisionExit for layer " + collision.gameObject.layer);
                    this.collisions[collision.gameObject.layer] = 0;
                }
            }
        }
    }

    /// <summary>
    /// Layers never touched return 0, as do layers whose contacts have all exited.
    /// </summary>
    public int NumCollisionsWithLayer(int layer) {
        if (this.collisions.ContainsKey(layer)) {
            return this.collisions[layer];
        }
        return 0;
    }

    void OnHitObstacle(TF2Environment.Obstacle obstacle) {
        if (obstacle != null) { 
            // Yes I hit it
            LogBehavior("Hit obstacle");
            // Breaking the obstacle is passed this enemy's transform.
            obstacle.Break(transform);
        }
    }

    /// <summary>
    /// Runs only when a TumbleBehavior is present and HP is above zero, so a dying enemy does not
    /// tumble. The mover and weapons stay off until OnTumbleEnd turns the mover back on.
    /// </summary>
    void StartTumble() {
        if ( tumbleBehavior != null && currentHP > 0 ) {
            LogBehavior("Start tumbling");
            mover.moverEnabled = false;
            SetActiveWeapon(WeaponChoice.NoFire);
            tumbleBehavior.StartTumble(OnTumbleEnd);
        }
    }

    void OnTumbleEnd() {
        if (mover != null) {
            LogBehavior("Stop tumbling");
            mover.moverEnabled = true;
        }
    }

    ////////////////////////////////// Receive damage/knockback 

    protected void FireCritFlash() {
        ActorUI3D ui3d = GetComponentInChildren<ActorUI3D>();
        if (ui3d != null) {
            ui3d.FireCritTween();
        }
    }

    /// <summary>
    /// Hits after death are ignored. HP is reduced first, and diedFromHit is then computed; for
    /// example, 10 HP minus 15 gives -5, which counts as a kill. Death clears isLive right away, so
    /// a second fatal hit in the same frame cannot kill again.
    /// </summary>
    public override void TakeDamage(AttackInfo damage) {
        if (!isLive) {
            return;
        }
        LogBehavior("TakeDamage type=" + damage.damageType + " amt=" + damage.damageAmount + " vec=" + damage.targetVector);

        animController.TriggerDamage();
        lastAttack = damage; //If this attack is what kills us, save this bad boy as our last attack
        currentHP -= damage.damageAmount;
        if (flyoffs) flyoffs.LaunchNumber(damage);
        RefreshHealthFlashers();
        bool diedFromHit = currentHP <= 0 && isLive;
        if (damage.IsCrit) {
            FireCritFlash();
        }

        if (damage.damageType == DamageSourceType.Melee) {
            animController.TriggerKnockBack();
        }
        else if (damage.damageType == DamageSourceType.Dino) {
            animController.TriggerKnockBack();
        }
        // A kill with a zero target vector is given a default vector of (20, 0, 50), so later
        // users of this attack see a non-zero direction.
        if (diedFromHit && damage.targetVector.magnitude == 0f) {
            damage.targetVector = new Vector3(20f, 0f, 50f);
        }

        DamageVFX vfx = animController.botAnimator.transform.parent.GetComponent<DamageVFX>();
        if (vfx != null) {
            // Only one VFX branch runs, in this order of precedence: death, then melee, then dino,
            // then other damage. Only the last branch is throttled by dmgVfxTimer.
            if (diedFromHit) {
                vfx.TriggerDamageType(DamageType.Died);
            }
            else if (damage.damageType == DamageSourceType.Melee)
            {
                vfx.TriggerDamageType(DamageType.Damage);
                vfx.TriggerDamageType(DamageType.DamageMelee);
            }
            else if (damage.damageType == DamageSourceType.Dino)
            {
                vfx.TriggerDamageType(DamageType.Damage);
                vfx.TriggerDamageType(DamageType.DamageDino);
            }
            else {
                if ( dmgVfxTimer <= 0 ) {
                    vfx.TriggerDamageType(DamageType.Damage);
                    vfx.TriggerDamageType(DamageType.DamageRanged);
                    dmgVfxTimer = dmgVfxThrottle;
                }
            }
        }

        if (diedFromHit) {
            isLive = false; //Keep this up-to-date for later actions

			// Send zee death signal
            animController.TriggerDie();
        	// Listeners get the kill while the enemy is still active, before Die resets it.
        	Singleton<EventObserver>.Instance.EnemyKilled (this, damage);

            // If implemented, begin the death process (like an animation or explosion), then clean up.
            DeathBehavior deathBehavior = GetComponent<DeathBehavior>();
            if (deathBehavior != null) {
                LogBehavior("Dying");
                SetActiveWeapon(WeaponChoice.NoFire);
                // Die is passed as a callback, so the death animation or explosion finishes before
                // cleanup.
                deathBehavior.StartDeath(Die);
            }
            else {
                Die();
            }
        }

        // The hit reaction is skipped while tumbling; it still fires on the hit that kills.
        if (tumbleBehavior == null || !tumbleBehavior.IsTumbling()) {
            animController.TriggerHitReact();
        }
    }

    /// <summary>
    /// Adds the difference between the target velocity v and the current velocity, so the final
    /// velocity equals v. For example, v = (0,0,10) with a current velocity of (0,0,4) adds
    /// (0,0,6).
    /// </summary>
    public override void TakeKnockBack(Vector3 v) {
        Vector3 adjusted = v - rigidbody.velocity;
        rigidbody.AddForce(adjusted, ForceMode.VelocityChange);
        StartTumble();
    }

    public void SetMeleeKnockBackEnable(bool enable) {
        this.knockBackEnabled = enable;
    }

    public AttackInfo GetLastAttack() {
        return lastAttack; //So that if this thing explodes, we know who's fault it was (for scoring and what-not)
    }

    /// <summary>
    /// The pool groups instances by the prefab they were made from.
    /// </summary>
    public GameObject CacheKey() {
        return prefab;
    }

    public void SetDefaultMoveSequence(MoveSequence moveSequence) {
        this.defaultMoveSequence = moveSequence;
    }
    /// <summary>
    /// Does nothing until SetDefaultMoveSequence has supplied a sequence.
    /// </summary>
    public void RunDefaultMoveSequence() {
        if (defaultMoveSequence != null) {
            RunMoveSequence(defaultMoveSequence);
        }
    }
    public void RunMoveSequence(MoveSequence moveSequence) {
        LogBehavior("Entrance move sequence '" + moveSequence.name + "' (Enemy)");
        mover.Go(moveSequence, null);
    }

    /// <summary>
    /// Every EnemyDataLoader child receives enemyDef before the behavior starts, so the behavior
    /// runs with loaded data. It needs Initialize to have set enemyDef and created the behavior.
    /// </summary>
    public void StartBehaviorFSM() {
        var dataLoaders = GetComponentsInChildren<EnemyDataLoader>();
        foreach (var dataLoader in dataLoaders) {
            Debug.Log("Loading enemy data");
            dataLoader.LoadEnemyData(this.enemyDef);
        }
        if (behavior != null) {
            behavior.StartEnemyBehavior();
        }
    }

    #region Model Forms

    /// <summary>
    /// If the machine is in neither idle form state, the target form state is set directly. From an
    /// idle form, the change goes through AttemptXform. Skid marks are shown only in Alt form.
    /// </summary>
    public override void TransformTo(CharacterForm formIn) {
        // Disallow form transition during base transitions
        // (motionless alt-form)
        EnemyActionState idleState = 
            formIn == CharacterForm.Robot ? EnemyActionState.RobotForm : EnemyActionState.AltForm;
        if (!stateMachine.InState(EnemyActionState.RobotForm) &&
            !stateMachine.InState(EnemyActionState.AltForm))
        {
            stateMachine.AttemptSetState(idleState);
        }
        else {
            stateMachine.AttemptXform(idleState);
        }

        SkidMarks skidMarks = GetComponent<SkidMarks>();
        if (skidMarks) {
            skidMarks.enableSkidMarks = (formIn == CharacterForm.Alt);
        }
        
        base.TransformTo (formIn);
    }

    #endregion

    public IEnumerator OnJump() {
        yield return null;
    }

    /// <summary>
    /// Every Alt form plays its enter transition and every other form plays the robot exit. The
    /// transitions are instant when the current form is NoChange.
    /// </summary>
    public IEnumerator OnEnterAltForm() {
        stateMachine.AttemptSetState(EnemyActionState.Transforming);
        bool immediate = CurrentForm() == CharacterForm.NoChange;
        foreach (CharacterFormInfo formInfo in characterForms) {
            if (formInfo.form == CharacterForm.Alt) {
                StartCoroutine(animController.AltTransformEnter(formInfo.gameObject, immediate));
            }
            else {
                StartCoroutine(animController.RobotTransformExit(formInfo.gameObject, immediate));
            }
        }
        yield return null;
    }

    /// <summary>
    /// Every Robot form plays its enter transition, and any other form plays the alt exit. With no
    /// non-Robot form, no exit animation runs, so Transforming is ended here.
    /// </summary>
    public IEnumerator OnEnterRobotForm() {
        stateMachine.AttemptSetState(EnemyActionState.Transforming);
        bool immediate = CurrentForm() == CharacterForm.NoChange;
        bool foundAlt = false;
        foreach (CharacterFormInfo formInfo in characterForms) {
            if (formInfo.form == CharacterForm.Robot) {
                StartCoroutine(animController.RobotTransformEnter(formInfo.gameObject, immediate));
            }
            else {
                foundAlt = true;
                StartCoroutine(animController.AltTransformExit(formInfo.gameObject, immediate));
            }
        }
        if (!foundAlt) {
            stateMachine.AttemptEndState(EnemyActionState.Transforming);
        }
        yield return null;
    }

    public IEnumerator OnGotHit() {
        yield return null;
    }

	#region EnemyBehaviorInterface

    /// <summary>
    /// The body is empty, so messages are built by callers and then dropped.
    /// </summary>
    public void LogBehavior(string str) {
    }

    /// <summary>
    /// The list is created on first use. Order of addition is the priority order
    /// GetValidSpawnPointsInternal uses, and duplicates are kept.
    /// </summary>
    public void AddEntranceSequence(string sequenceName) {
        this.LogBehavior("Adding entrance sequence '" + sequenceName + "'");
        if (this.entranceSequenceNames == null) {
            this.entranceSequenceNames = new List<string>();
        }
        this.entranceSequenceNames.Add(sequenceName);
    }

    /// <summary>
    /// Adds new sequence to movement library
    /// - normally we'll use the MoverObject "playlist" to get new move sequences,
    /// - but sometimes we wish to do some dynamic behavior, where we generate a new sequence and give
    ///   it to the enemy to run.
    ///
    /// You'll normally want to call this and then GoMoveSequence()
    /// </summary>
    public void AddMovementSequence(MoveSequence moveSequence) {
        this.LogBehavior("Adding move sequence '" + moveSequence.name + "'");
        this.mover.AddMovementSequence(moveSequence);
    }

    /// <summary>
    /// Enables all move events.
    /// </summary>
    public void EnableMoveEvents(bool enable)
    {
        // Needs moveEventsObject to exist, meaning Initialize was given a move events prefab at
        // least once.
        this.moveEventsObject.SetActive(enable);
    }

    public MoveEvent EnableMoveEvent(string moveEventName) {
        this.LogBehavior("Enabling move event '" + moveEventName + "'");
        // The name must match exactly; GetMoveEvent logs an error and returns null when nothing
        // matches.
        MoveEvent moveEvent = this.GetMoveEvent<MoveEvent>(moveEventName);
        moveEvent.enabled = true;
        return moveEvent;
    }

    /// <summary>
    /// Enables each MoveEvent in this enemy's children whose name starts with the root. For
    /// example, "Jump" matches "Jump1" and "JumpHigh" but not "BigJump".
    /// </summary>
    public void EnableMoveEventFamily(string moveEventNameRoot) {
        this.LogBehavior("Enabling move event family '" + moveEventNameRoot + "'");
        MoveEvent[] moveEvents = this.GetComponentsInChildren<MoveEvent>();
        foreach (MoveEvent moveEvent in moveEvents) {
            if (moveEvent.eventName.IndexOf(moveEventNameRoot) == 0) {
                moveEvent.enabled = true;
            }
        }
    }

    public T GetMoveEvent<T>(string eventName) where T : MoveEvent
    {
        MoveEvent[] events = this.GetComponentsInChildren<MoveEvent>();
        foreach(MoveEvent moveEvent in events)
        {
            if (moveEvent.eventName == eventName) {
                // Returns the first event with an exact name match; the as cast gives null if that
                // event is not of type T.
                return moveEvent as T;
            }
        }
        Debug.LogError("Could not find move event '" + eventName + "'");
        return null;
    }

    public List<EnemySpawnPoint> GetValidSpawnPoints(List<EntranceMoveSequence> moveEntrances) {
        return GetValidSpawnPointsInternal(moveEntrances, entranceSequenceNames, _forceSpawnEntry);
    }

    /// <summary>
    /// Entrance names are tried in list order as priorities. For the first name that has at least
    /// one valid unused spawn point, all of that name's valid points are returned, and lower
    /// priorities are never checked. An empty list comes back when there are no names or no name
    /// qualifies.
    /// </summary>
    public static List<EnemySpawnPoint> GetValidSpawnPointsInternal(List<EntranceMoveSequence> moveEntrances, 
        List<string> entranceSequenceNames, 
        bool _forceSpawnEntry = false) {

        List<EnemySpawnPoint> spawnPoints = PathManager.instance.AllUnusedSpawnPoints();
        List<EnemySpawnPoint> validSpawnPoints = new List<EnemySpawnPoint>();

        if (entranceSequenceNames == null || entranceSequenceNames.Count == 0) {
            // There's no where this enemy should go
            return validSpawnPoints;
        }

        float playerZ = PlayerController.instance.transform.position.z;
        float cameraZ = CameraManager.instance.camera.transform.position.z;
        float cameraMaxDistance = CameraManager.instance.camera.farClipPlane;
        for (int i = 0; i < entranceSequenceNames.Count; i++) {
            foreach (EnemySpawnPoint spawnPt in spawnPoints) {
                float spawnPtZ = spawnPt.transform.position.z;
                if (spawnPt.moveSequence == entranceSequenceNames[i]) {
                    foreach (EntranceMoveSequence moveEntry in moveEntrances) {
                        if (moveEntry.name == spawnPt.moveSequence) {
                            bool isValid = true;
                            // An infinite minimum means offscreen only: the point must lie at
                            // least the far clip distance past the camera. With the camera at z 0
                            // and a far plane of 500, a point at 520 passes and one at 480 fails.
                            if (moveEntry.minDistanceToSpawn == float.PositiveInfinity) {
                                // Special case; offscreen only
                                if (spawnPtZ - cameraZ < cameraMaxDistance) {
                                    isValid = false;
                                }
                            }
                            else {
                                // Otherwise the distance ahead of the player must fall between min
                                // and max. With the player at z 100, min 30 and max 80, a point at
                                // 150 (50 ahead) passes, while 120 (20 ahead) and 200 (100 ahead)
                                // fail.
                                if (spawnPtZ - playerZ < moveEntry.minDistanceToSpawn) {
                                    isValid = false;
                                }
                            }
                            if (moveEntry.maxDistanceToSpawn != float.PositiveInfinity &&
                                spawnPtZ - playerZ > moveEntry.maxDistanceToSpawn) {
                                isValid = false;
                            }
                            if (isValid) {
                                validSpawnPoints.Add(spawnPt);
                                // Stops checking entries once this point is accepted, so a point
                                // is added at most once for the current name.
                                break;
                            }
                        }
                    }
                }
            }
            if (validSpawnPoints.Count > 0) {
                // Don't use enemies with a higher priority if there's at least 1 use location for
                // an earlier priority enemy. (E.g., don't use an offscreen enemy is there's a
                // onscreen enemy that can be used.)
                break;
            }
        }

        return validSpawnPoints;
    }

    /// <summary>
    /// Copies data values onto each form's weapons and melee behaviors. Rate of fire becomes a
    /// seconds-per-shot interval; for example, RateOfFire 4 gives fireRate 0.25. The boss values
    /// and canFireWhileMoving2 are applied only when bossDef is non-null.
    /// </summary>
    public void UpdateCombatParameters(ThriftDataModel.Enemy enemyDef, 
            ThriftDataModel.Boss bossDef) {
        this.canFireWhileMoving = enemyDef.FireMovement;

        foreach (CharacterFormInfo form in this.characterForms) {
            EnemyWeaponRanged weapon = form.CMSWeapon();
            if (weapon != null) {
                // Only some forms have a primary weapon
                weapon.fireRate = 1.0f / (float)enemyDef.RateOfFire;
                weapon.attackTime = (float)enemyDef.LengthOfAttack;
                weapon.coolDownTime = (float)enemyDef.FrequencyOfAttack;
                weapon.tellTime = (float)enemyDef.WarningDuration;
                weapon.SetDamage((float)enemyDef.DpRanged);
            }

            foreach (CombatBehavior behavior in form.combatBehaviors) {
                CombatBehaviorMelee melee = behavior as CombatBehaviorMelee;
                if (melee != null) {
                    melee.SetDamage((float)enemyDef.DpMelee);
                }
            }

            if (bossDef != null) {
                this.canFireWhileMoving2 = bossDef.FireMovement2;
                EnemyWeaponRanged weapon2 = form.secondaryWeapon;
                if (weapon2 != null) {
                    // Only some forms have a secondary weapon
                    weapon2.fireRate = 1.0f / (float)bossDef.RateOfFire2;
                    weapon2.attackTime = (float)bossDef.LengthOfAttack2;
                    weapon2.coolDownTime = (float)bossDef.FrequencyOfAttack2;
                    weapon2.tellTime = (float)bossDef.WarningDuration2;
                    weapon2.SetDamage((float)bossDef.DpRanged2);
                }
            }
        }
    }
    /// <summary>
    /// RangedOther uses the boss secondary flag; every other choice uses the main flag.
    /// </summary>
    public bool CanFireWhileMoving(WeaponChoice weaponChoice) {
        return ((weaponChoice == WeaponChoice.RangedOther) ?
                this.canFireWhileMoving2 : this.canFireWhileMoving);
    }
    /// <summary>
    /// Does nothing if no Motor is present on this object.
    /// </summary>
    public void SetSpeeds(float lateralSpeed) {
        Motor motor = GetComponent<Motor>();
        if (motor != null) {
            motor.lateralSpeed = lateralSpeed;
        }
    }

	#endregion

    public bool IsBoss() {
        return this.enemyDef.IsBoss;
    }

    public int EnemyId() {
        return this.enemyDef.EnemyId;
    }

    public virtual UnityEngine.AudioClip GetMusicClip() {
        return null;
    }

    /// <summary>
    /// Joins the names with a trailing separator, so ["a","b"] gives "a - b - ". A null list gives
    /// "NULL" and an empty list gives an empty string.
    /// </summary>
    public string EntranceSequenceDebugString() {
        if (entranceSequenceNames != null)
        {
            string str = string.Empty;
            for (int i = 0; i < entranceSequenceNames.Count; i++)
            {
                str += entranceSequenceNames[i] + " - ";
            }
            return str;
        }
        return "NULL";
    }
}
