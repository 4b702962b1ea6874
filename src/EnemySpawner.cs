/*
 * Spawns a mission's enemies in ordered groups, taken either from a debug spawn asset or from
 * mission waves loaded through the data model and asset bundles. Initialize resets the counters.
 * On the data-model path it then waits until every wave's prefabs are loaded and every group's
 * enemies are pre-built and hidden; the debug path builds only the groups and creates each group's
 * enemies when that group is reached. Once started, Update counts down to the next group and moves
 * that group's enemies either straight into the spawn queue (Waves) or into a waiting list
 * (GroupPower), which releases them one at a time while total group power stays under the group's
 * limit. Whenever the per-enemy delay runs out, Update spawns one queued enemy, which moves to the
 * active list and goes back to the shared pool on death. After the last group, the mission is
 * reported finished once no queued enemies, active enemies or live collectibles remain.
 */
using System.Collections;
using ThriftProtocol.Mission;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Needs EnemyAudio, which is handed to every enemy it creates, and EnemyBehaviorHolder, the second
/// place a named behavior is looked up before the default behavior is used.
/// </summary>
[RequireComponent(typeof(EnemyAudio))]
[RequireComponent(typeof(EnemyBehaviorHolder))]
public class EnemySpawner : MonoBehaviour
{
    /// <summary>
    /// Update does nothing while this is false; Initialize sets it back to false, and nothing in
    /// this class sets it to true.
    /// </summary>
    [HideInInspector]
    public bool started = false;

    /// <summary>
    /// Assigned in Awake and cleared by CleanData, so at any time it points at the most recently
    /// awakened spawner, or is null.
    /// </summary>
    public static EnemySpawner instance;
    /// <summary>
    /// In Waves mode, stops the next group from being spawned early when every queued and live
    /// enemy is gone; the group timer still advances groups.
    /// </summary>
    public bool waitSpawnNextGroup;
    /// <summary>
    /// When set, every frame kills non-boss active enemies that have fallen more than killDistance
    /// behind the player along z.
    /// </summary>
    public bool killLaggards;
    public float killDistance;

    /// <summary>
    /// Counts down in Update; when it reaches zero or below, the next group spawns and the timer is
    /// reloaded from that group's timeLimit.
    /// </summary>
    private float timeToNextGroupSpawn;
    /// <summary>
    /// Gates queue spawns; after a successful spawn it is set to that enemy's nextSpawnDelay, and
    /// it keeps going negative while nothing can spawn.
    /// </summary>
    private float timeToNextEnemySpawn;

    /// <summary>
    /// Pool that enemy objects are taken from in CreateEnemiesFromSpawnGroup and PreloadEnemies and
    /// returned to in DestroyEnemy and SpawnNextEnemyGroup.
    /// </summary>
    public InstanceCache enemyCache;

    /// <summary>
    /// GroupPower holding list. CheckActiveGroupPower moves its first entry into the spawn queue
    /// while power allows, and anything left when the next group starts is sent back to the pool.
    /// </summary>
    private List<Enemy> enemiesWaiting;
    /// <summary>
    /// Loaded prefabs keyed first by asset bundle id and then by asset name, so different enemy
    /// asset ids that share one bundle asset reuse a single load.
    /// </summary>
    private Dictionary<int, Dictionary<string, GameObject>> enemyPrefabCache = new Dictionary<int, Dictionary<string, GameObject>>();
    /// <summary>
    /// Enemies that are queued but not yet placed in the world; they count toward group power and
    /// toward the mission-end check.
    /// </summary>
    private List<Enemy> enemiesToSpawn;
    /// <summary>
    /// Enemies that have been placed by TryToSpawnEnemy or the emergency path, until DestroyEnemy
    /// removes them.
    /// </summary>
    private List<Enemy> activeEnemies;

    public List<EntranceMoveSequence> moveEntrances;
    /// <summary>
    /// Built in Awake from moveEntrances by name; Dictionary.Add throws if two entrances share a
    /// name, and spawn code looks up spawn points' move sequences here.
    /// </summary>
    private Dictionary<string, EntranceMoveSequence> moveEntrancesDict;

    /// <summary>
    /// Templates for per-enemy movement; GetCopyOfMoveSequence deep-copies them, so edits made
    /// while setting up one enemy never reach the template.
    /// </summary>
    public List<MoveSequence> movePatterns;

    public GameObject moveEventsPrefab;

    public List<EnemyWeaponPrefab> weaponPrefabs;
    /// <summary>
    /// Used when neither the enemy prefab's EnemyBehaviorHolder nor the spawner's own holder has
    /// the behavior named in the enemy data.
    /// </summary>
    public EnemyBehavior defaultEnemyBehavior;

    /// <summary>
    /// Replaced with an empty list in Awake, so any inspector contents are discarded; it is filled
    /// by CreateEnemyWavesDebug or GetEnemyWavesCoroutine.
    /// </summary>
    public List<SpawnGroup> sequentialSpawnGroups;

    /// <summary>
    /// Runs parallel to sequentialSpawnGroups on the data-model path: index i holds group i's
    /// pre-built enemies, and the entry is set to null once that group is spawned.
    /// </summary>
    private List<List<Enemy>> spawnGroupEnemySets;

    /// <summary>
    /// Prefabs keyed by enemy asset id; this is the first cache GetEnemyPrefabFromAssetBundle
    /// checks.
    /// </summary>
    private Dictionary<int, GameObject> enemyPrefabs;

    /// <summary>
    /// -1 means no group has spawned yet; SpawnNextEnemyGroup increments it before use, so the
    /// first spawn uses index 0, and it keeps climbing past the last index.
    /// </summary>
    private int currSpawnGroupIndex = -1;

    /// <summary>
    /// Set true only at the end of GetEnemyWavesCoroutine; Initialize waits on it, and the
    /// data-model branch of SpawnNextEnemyGroup refuses to advance without it.
    /// </summary>
    private bool initialized = false;

    /// <summary>
    /// When assigned, every data lookup in this class uses its wave and enemy definitions instead
    /// of the data model and asset bundles.
    /// </summary>
    public EnemySpawnDebugData debugEnemySpawnData;

    private SpawnMethod _spawnMethod;

    /// <summary>
    /// Starts as the enum's default and is switched to GroupPower only by survival missions or by
    /// debug waves with a positive group power; nothing here sets it back.
    /// </summary>
    public SpawnMethod spawnMethod
    {
      get
      {
         return _spawnMethod;
      }
      set 
      {
        _spawnMethod = value;
      }

      
    }


    public PlayerController playerController;
    public PlayerCollectiblesHandler collectiblesHandler;

    private int _waveCount = 0;
    /// <summary>
    /// Incremented each time a group's enemies are handed to SpawnEnemyList and reset to 0 by
    /// Initialize.
    /// </summary>
    public int waveCount
    {
        get
        {
            return _waveCount;
        }
        set
        {        
            _waveCount = value;
        }
    }

    private int _lastEnemyId;
    /// <summary>
    /// Id of the last enemy placed in the world by either spawn path; Initialize resets it to -1.
    /// </summary>
    public int lastEnemyId
    {
        get
        {
            return _lastEnemyId;
        }
        set
        {
            _lastEnemyId = value;
        }
    }

    private EnemyBehaviorHolder behaviorHolder;

    /// <summary>
    /// Creates the pool and lists, indexes the entrance sequences and subscribes MissionEnded,
    /// which OnDestroy unsubscribes.
    /// </summary>
    public void Awake() 
    {
        instance = this;
        enemyCache = new InstanceCache(this.gameObject);
        enemiesWaiting = new List<Enemy>();
        enemiesToSpawn = new List<Enemy>();
        activeEnemies = new List<Enemy>();

        sequentialSpawnGroups = new List<SpawnGroup>();
        spawnGroupEnemySets = new List<List<Enemy>>();
        moveEntrancesDict = new Dictionary<string, EntranceMoveSequence>();
        foreach (EntranceMoveSequence sequence in moveEntrances)
        {
            moveEntrancesDict.Add(sequence.name, sequence);
        }

        enemyPrefabs = new Dictionary<int, GameObject>();

        behaviorHolder = GetComponent<EnemyBehaviorHolder>();

        Singleton<EventObserver>.Instance.AddMissionEndDelegate(MissionEnded);

    }

    /// <summary>
    /// Only clears the static reference; the lists and caches are left as they are.
    /// </summary>
    public void CleanData()
    {
        instance = null;
    }

    /// <summary>
    /// Coroutine that resets group progress and builds the spawn data; the caller can yield on it
    /// to know the data is ready before setting started.
    /// </summary>
    public IEnumerator Initialize()
    {
        initialized = false;
        started = false;
        timeToNextGroupSpawn = 0;
        currSpawnGroupIndex = -1;
        waveCount = 0;
        lastEnemyId = -1;

        if (debugEnemySpawnData != null)
        {
            // Runs synchronously, and initialized stays false on this path; the debug branch of
            // SpawnNextEnemyGroup does not check it.
            CreateEnemyWavesDebug();
        }
        else
        {
            // Call this once the DataModelManager has been initialized
            Singleton<StartupManager>.Instance.Callback(InitializeFromDataModel);

            // Released when GetEnemyWavesCoroutine sets initialized after every prefab has loaded
            // and every group's enemies have been built.
            while (!initialized)
            {
                yield return null;
            }

        }
    }

    /// <summary>
    /// Turns each debug wave into a SpawnGroup with prefab references only; the enemies themselves
    /// are created later by SpawnEnemyGroup when the group is reached.
    /// </summary>
    void CreateEnemyWavesDebug()
    {
        sequentialSpawnGroups.Clear();

        foreach (DebugEnemyWave wave in debugEnemySpawnData.debugWaves)
        {
            // Set mission to use group power if any wave has it
            if (wave.GroupPower > 0)
            {
                spawnMethod = SpawnMethod.GroupPower;
            }

            var group = new SpawnGroup(wave.SpawnTime, wave.GroupPower);
            group.groupPower = wave.GroupPower;
            sequentialSpawnGroups.Add(group);

            foreach (var enemy in wave.Enemies)
            {
                // Copies the debug entry into a protocol Enemy so the group keeps the spark values
                // the same way it does on the data-model path.
                var waveEnemy = new ThriftProtocol.Mission.Enemy { EnemyId = enemy.EnemyId, TimeDelay = enemy.TimeDelay,
                    BlueSparks = enemy.BlueSparks, GreenSparks = enemy.GreenSparks, RedSparks = enemy.RedSparks };
                // GetEnemyPrefabDebug returns null when no definition matches, and the group then
                // stores a null prefab.
                group.Add(enemy.EnemyId, GetEnemyPrefabDebug(enemy.EnemyId), enemy.TimeDelay, waveEnemy);
            }
        }
    }

    /// <summary>
    /// Linear scan returning the first definition with the id, or null when there is none.
    /// </summary>
    GameObject GetEnemyPrefabDebug(int id)
    {
        foreach (EnemyDef def in debugEnemySpawnData.enemyDefinitions)
        {
            if (def.enemyId == id)
            {
                return def.prefab;
            }
        }

        return null;
    }

    /// <summary>
    /// Runs through the StartupManager callback; the wave request is answered asynchronously, and
    /// the loading coroutine starts only once the wave list arrives.
    /// </summary>
    private void InitializeFromDataModel()
    {
        Singleton<MissionManager>.Instance.GetEnemyWaves((System.Collections.Generic.List<ThriftProtocol.Mission.EnemyWave> wave) =>
        {
            StartCoroutine(GetEnemyWavesCoroutine(wave));
        });
    }

    /// <summary>
    /// Loads every wave's prefabs one enemy at a time, then pre-builds every group's enemies.
    /// Setting initialized at the end is what lets Initialize finish.
    /// </summary>
    IEnumerator GetEnemyWavesCoroutine(System.Collections.Generic.List<ThriftProtocol.Mission.EnemyWave> waves)
    {
        // Set mission to use group power if survival mission
        if (Singleton<MissionManager>.Instance.missionDef.IsSurvival)
        {
            spawnMethod = SpawnMethod.GroupPower;
        }


        // Setup spawn group prefab references
        if (sequentialSpawnGroups == null)
        {
            sequentialSpawnGroups = new List<SpawnGroup>();
        }

        sequentialSpawnGroups.Clear();

        foreach (ThriftProtocol.Mission.EnemyWave wave in waves)
        {
            // Each wave is awaited in turn, so the groups end up in the same order as the waves.
            yield return StartCoroutine(AddSpawnGroupToSequence(wave, sequentialSpawnGroups));
        }

        //prepare sets of enemies for each spawn group. If group power is used, then
        //all minions in the group will be shoved into a waiting list, then added to
        //the spawning queue when the group power is low enough
        if (spawnGroupEnemySets == null)
        {
            spawnGroupEnemySets = new List<List<Enemy>>();
        }

        spawnGroupEnemySets.Clear();

        // All groups' enemies are created here and deactivated by CreateEnemiesFromSpawnGroup, so
        // later group spawns only move existing objects into the queue or the waiting list.
        for (int i = 0; i < sequentialSpawnGroups.Count; i++)
        {
            SpawnGroup spawnGroup = sequentialSpawnGroups[i];
            List<Enemy> enemies;
            CreateEnemiesFromSpawnGroup(spawnGroup, out enemies);
            spawnGroupEnemySets.Add(enemies);
        }

        initialized = true;
    }

    /// <summary>
    /// The group is added to the sequence before its enemies load, and any enemy the data model
    /// flags as a boss marks the whole mission as a boss mission.
    /// </summary>
    private IEnumerator AddSpawnGroupToSequence(ThriftProtocol.Mission.EnemyWave wave, List<SpawnGroup> sequence)
    {
        SpawnGroup group = new SpawnGroup((float)wave.SpawnTime, wave.GroupPower);
        sequence.Add(group);

        foreach (var enemy in wave.Enemies)
        {
            if (Singleton<DataModelManager>.Instance.DataModel.Enemies[enemy.EnemyId].IsBoss)
            {
                Singleton<MissionManager>.Instance.IsBossMission = true;
            }
            yield return StartCoroutine(AddEnemyToSpawnGroup(enemy, group));
        }
    }

    /// <summary>
    /// Turns the callback-based prefab load into a coroutine wait; if the callback were never
    /// invoked, this loop would keep yielding.
    /// </summary>
    private IEnumerator AddEnemyToSpawnGroup(ThriftProtocol.Mission.Enemy enemy, SpawnGroup group)
    {
        var isComplete = false;

        GetEnemyPrefabFromAssetBundle(enemy.EnemyId, (GameObject go) =>
        {
            // On a failed load the callback passes null, so the group then holds a null prefab for
            // this enemy.
            group.Add(enemy.EnemyId, go, enemy.TimeDelay, enemy);
            isComplete = true;
        });

        while (!isComplete)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Resolves a prefab through three levels: enemyPrefabs by asset id, then enemyPrefabCache by
    /// bundle id and asset name, then an asynchronous bundle load that fills both caches.
    /// </summary>
    private void GetEnemyPrefabFromAssetBundle(int enemyId, System.Action<GameObject> onComplete)
    {
        ThriftDataModel.Enemy enemy = Singleton<DataModelManager>.Instance.DataModel.Enemies[enemyId];

        // The first level is used only when a callback was given; without one, the lookup drops to
        // the bundle cache instead.
        if (enemyPrefabs.ContainsKey(enemy.EnemyAssetId) && onComplete != null)
        {
            onComplete(enemyPrefabs[enemy.EnemyAssetId]);
        }
        else
        {
            ThriftDataModel.EnemyAsset enemyAsset = Singleton<DataModelManager>.Instance.DataModel.EnemyAssets[enemy.EnemyAssetId];
            int bundleId = Singleton<DataModelManager>.Instance.DataModel.GetEnemyAssetBundleId(enemyAsset);
 
            if (enemyPrefabCache.ContainsKey(bundleId) && enemyPrefabCache[bundleId].ContainsKey(enemyAsset.Asset))
            {
                if (onComplete != null)
                {
                    onComplete(enemyPrefabCache[bundleId][enemyAsset.Asset]);
                }
                // A bundle-cache hit returns without adding the asset id to enemyPrefabs, so the
                // next request for this id comes through this branch again.
                return;
            }

            // Memory snapshot taken before the load, so the profiler can log the size this enemy
            // added once the load completes.
            SimpleEditorProfiler.MemFootprint memBeforeNewEnemy = SimpleEditorProfiler.MemoryProf.GetFootprint("");

            Singleton<AssetBundleManager>.Instance.GetAssetBundle(bundleId, (err, ab, m) =>
            {
                if (err == null)
                {
                    var go = ab.Load(enemyAsset.Asset, typeof(GameObject)) as GameObject;

                    // The first asset loaded from a bundle creates that bundle's inner dictionary.
                    if(!enemyPrefabCache.ContainsKey(bundleId))
                    {
                        var assetsCache = new Dictionary<string, GameObject>();
                        enemyPrefabCache.Add(bundleId,assetsCache);
                        
                    }

                    if(!enemyPrefabCache[bundleId].ContainsKey(enemyAsset.Asset))
                    {
                        enemyPrefabCache[bundleId].Add(enemyAsset.Asset, go);
                    }
                    else
                    {                
                        Log.Error("Enemy Prefab created but there is already one in the cache!");
                    }

                    // Dictionary.Add throws if this asset id is already present, so this id must
                    // not already be in enemyPrefabs when the load finishes.
                    enemyPrefabs.Add(enemy.EnemyAssetId, go);
                    SimpleEditorProfiler.MemoryProf.LogSizeFromFootprintTillNow(memBeforeNewEnemy,"EnemySpawner/"+go.name);

                    if (onComplete != null)
                    {
                        onComplete(go);
                    }
                }
                else
                {
                    // Errors still invoke the callback, with null, so a waiting
                    // AddEnemyToSpawnGroup can continue.
                    Debug.LogError(err);
                    if (onComplete != null)
                    {
                        onComplete(null);
                    }
                }
            });
        }
    }

    /// <summary>
    /// Creates count instances of every loaded prefab and stores them all back, leaving the pool
    /// warm; for example, 3 prefabs with count 4 means 12 objects.
    /// </summary>
    void PreloadEnemies(int count)
    {
        // Perform a dummy generation of some enemies to get the
        // memory allocation the first time out of the way
        foreach (KeyValuePair<int, GameObject> pair in enemyPrefabs)
        {
            GameObject prefab = pair.Value;

            // All instances are taken before any is stored, otherwise RetrieveOrCreate could keep
            // handing back the same pooled object.
            List<GameObject> enemyObjects = new List<GameObject>();

            for (int i = 0; i < count; i++)
            {
                enemyObjects.Add(enemyCache.RetrieveOrCreate<Enemy>(prefab));
            }

            for (int i = 0; i < count; i++)
            {
                Enemy enemy = enemyObjects[i].GetComponent<Enemy>();
                enemy.Prefab = prefab;
                enemyCache.Store<Enemy>(enemy);
            }
        }

    }

    /// <summary>
    /// Each frame: maybe advance the group timer, maybe spawn one queued enemy, then apply the
    /// mode's rule for feeding or advancing groups, and optionally cull laggards.
    /// </summary>
    void Update()
    {
        if (!started)
        {
            return;
        }

        var spawnGroups = sequentialSpawnGroups;
        bool goToNextGroup = false;

        switch (spawnMethod)
        {
            case SpawnMethod.Waves:
                //complete the mission within 5 secs of spawning last wave
                if (currSpawnGroupIndex >= (spawnGroups.Count - 1))
                {
                    timeToNextGroupSpawn = Mathf.Min(timeToNextGroupSpawn, 5.0f);
                }
                break;
            case SpawnMethod.GroupPower:
                //there is no timer for the last wave in group power
                break;
        }

        timeToNextGroupSpawn -= Time.deltaTime;

        // goToNextGroup allows at most one group advance per frame, whether from the timer or from
        // the Waves empty-field check below.
        if (!goToNextGroup && timeToNextGroupSpawn <= 0.0f)
        {
            goToNextGroup = true;
            SpawnNextEnemyGroup();
        }

        // Queue spawning, mode checks and laggard culling all require a PathManager to exist.
        if (PathManager.instance != null)
        {
            timeToNextEnemySpawn -= Time.deltaTime;
            if (timeToNextEnemySpawn <= 0.0f)
            {
                // The pick is random. If TryToSpawnEnemy finds no valid spawn point, the timer
                // stays at or below zero, so another random pick is tried next frame.
                if (enemiesToSpawn.Count > 0)
                {
                    // Spawn an enemy at this random placement if one is available
                    TryToSpawnEnemy(enemiesToSpawn[Random.Range(0, enemiesToSpawn.Count)]);

                }
            }

            switch (spawnMethod)
            {
                case SpawnMethod.Waves:
                    // Counts queued enemies plus live active ones; when this total is zero and
                    // waitSpawnNextGroup is off, the next group starts without waiting for the
                    // timer.
                    int numActiveEnemies = enemiesToSpawn.Count;
                    foreach (Enemy enemy in activeEnemies)
                    {
                        if (enemy.isLive)
                        {
                            numActiveEnemies++;
                        }
                    }

                    if (!waitSpawnNextGroup && !goToNextGroup && numActiveEnemies == 0)
                    {
                        goToNextGroup = true;
                        SpawnNextEnemyGroup();
                    }

                    break;
                case SpawnMethod.GroupPower:
                    // GroupPower mode releases at most one waiting enemy per frame.
                    CheckActiveGroupPower();
                    break;

            }

            if (killLaggards)
            {
                KillLaggards();
            }
        }

    }

    /// <summary>
    /// Only zeroes the timer; the group spawns on the next Update that runs while started is true.
    /// </summary>
    public void SpawnNextEnemyGroupNow()
    {
        timeToNextGroupSpawn = 0.0f;
    }

    /// <summary>
    /// Advances to the next group index, sending unreleased waiting enemies back to the pool first.
    /// Past the last group, every call checks whether the mission can end instead of spawning.
    /// </summary>
    void SpawnNextEnemyGroup()
    {
        //get rid of anyone left over in the waiting list
        foreach (Enemy enemy in enemiesWaiting)
        {
            enemyCache.Store<Enemy>(enemy);
        }
        // Enemies from the previous group that the power limit never released are dropped here and
        // never spawn.
        enemiesWaiting.Clear();

        if (debugEnemySpawnData != null)
        {
            currSpawnGroupIndex += 1;
            // The timer is not reloaded past the end, so the index keeps growing and this check
            // repeats on every frame that the timer fires.
            if (currSpawnGroupIndex >= sequentialSpawnGroups.Count)
            {
                // Mission complete if there aren't any enemies left
                if ((activeEnemies.Count + enemiesToSpawn.Count) <= 0 && CollectibleGenerator.instance.NumLiveInstances() == 0)
                {
                    Singleton<MissionManager>.Instance.OutOfEnemies();
                }
            }
            else
            {
                SpawnEnemyGroup(sequentialSpawnGroups[currSpawnGroupIndex]);

                waveCount++;

                timeToNextGroupSpawn = sequentialSpawnGroups[currSpawnGroupIndex].timeLimit;
            }
        }
        else
        {
            // The data-model path advances only after initialization and while the mission is in
            // progress; otherwise nothing changes, not even the index.
            if (initialized == true && Singleton<MissionManager>.Instance.inProgress)
            {
                currSpawnGroupIndex += 1;
				if (currSpawnGroupIndex >= sequentialSpawnGroups.Count)
                {
                    // Mission complete if there aren't any enemies left
                    if ((activeEnemies.Count + enemiesToSpawn.Count) <= 0 && CollectibleGenerator.instance.NumLiveInstances() == 0)
                    {
                        // Hide the icons but don't remove the gui panels (to avoid asset pool shenanigans)
                        PlayerController.instance.uiController.Hide();
                        Singleton<MissionManager>.Instance.EndMission();
                    }
                }
                else
                {
					SpawnEnemyList(spawnGroupEnemySets[currSpawnGroupIndex]);
					// Clearing the slot means this list is no longer referenced from here once its
					// enemies are in the queue or the waiting list.
					spawnGroupEnemySets[currSpawnGroupIndex] = null;     //so we don't hold on to the list
                    waveCount++;

                    timeToNextGroupSpawn = sequentialSpawnGroups[currSpawnGroupIndex].timeLimit;
                }
            }
        }
    }

    /// <summary>
    /// Debug path only: builds the group's enemies at the moment they are needed and hands them to
    /// SpawnEnemyList.
    /// </summary>
    void SpawnEnemyGroup(SpawnGroup group)
    {
        List<Enemy> enemies;
        CreateEnemiesFromSpawnGroup(group, out enemies);

        SpawnEnemyList(enemies);
    }

    /// <summary>
    /// Waves mode queues every enemy at once, each with its emergency watchdog; GroupPower mode
    /// only parks them in the waiting list for CheckActiveGroupPower.
    /// </summary>
    void SpawnEnemyList(List<Enemy> enemies) 
    {
        foreach(Enemy enemy in enemies)
        {
            switch (spawnMethod)
            {
                case SpawnMethod.Waves:
                    AddEnemyToSpawningQueue(enemy);
                    break;
                case SpawnMethod.GroupPower:
                    enemiesWaiting.Add(enemy);
                    break;
            }
        }
    }

    /// <summary>
    /// For each spawn entry, fills in model and boss data, takes a pooled object and sets up its
    /// behavior, entrances, movement and weapons, then leaves it deactivated in the returned list.
    /// </summary>
    void CreateEnemiesFromSpawnGroup(SpawnGroup group, out List<Enemy> enemies)
    {
        enemies = new List<Enemy>();

        for (int i = 0; i < group.spawns.Count; i++)
        {
            string editKey;

            EnemyEntrance entrance;
            EnemyAttackPattern attackPattern;
            EnemyWeaponType enemyWeapon;
            float targetDistance;

            // Fresh objects so that, on the debug path, an enemy with no matching boss definition
            // gets an empty Boss record.
            ThriftDataModel.Enemy modelData = new ThriftDataModel.Enemy();
            ThriftDataModel.Boss bossData = new ThriftDataModel.Boss();

            if (debugEnemySpawnData != null)
            {
                // Only the first definition with a matching id is copied, and the boss data comes
                // from the first boss definition with the same id.
                foreach (EnemyDef def in debugEnemySpawnData.enemyDefinitions)
                {
                    if (def.enemyId == group.spawns[i].enemyId)
                    {
                        modelData.EnemyId = def.enemyId;
                        modelData.AppearType = def.entrance.ToString();
                        modelData.TargetDistance = def.targetDistance;
                        modelData.MoveType = def.attackPattern.ToString();
                        modelData.FlyerDuration = (int)def.altDuration;
                        modelData.InitialMode = def.startingForm.ToString();
                        modelData.Ltv = (int)def.lifetime;
                        modelData.RateOfFire = def.rateOfFire;
                        modelData.LengthOfAttack = def.lengthOfAttack;
                        modelData.FrequencyOfAttack = def.frequencyOfAttack;
                        modelData.WarningDuration = def.warningDuration;
                        modelData.DpRanged = def.dpRanged;
                        modelData.DpMelee = def.dpMelee;
                        modelData.Hp = def.hp;
                        modelData.LateralSpeed = def.lateralSpeed;
                        modelData.FireMovement = def.fireMovement;
                        modelData.WeaponType = def.weaponType.ToString();
                        modelData.IsBoss = def.isBoss;
                        modelData.KeepDistance = def.keepDistance;
                        modelData.Reenter = def.reenter;
                        modelData.DartAhead = def.dartAhead;

                        modelData.EnemyBehavior = def.enemyBehavior;

                        foreach (BossDef bossDef in debugEnemySpawnData.bossDefinitions)
                        {
                            if (bossDef.enemyId == group.spawns[i].enemyId)
                            {
                                bossData.RateOfFire2 = bossDef.rateOfFire2;
                                bossData.LengthOfAttack2 = bossDef.lengthOfAttack2;
                                bossData.FrequencyOfAttack2 = bossDef.frequencyOfAttack2;
                                bossData.WarningDuration2 = bossDef.warningDuration2;
                                bossData.DpRanged2 = bossDef.dpRanged2;
                                bossData.FireMovement2 = bossDef.fireMovement2;
                                break;
                            }
                        }

                        break;
                    }
                }
            }
            else
            {
                // On the data-model path, Enemies must contain the id; boss data is replaced only
                // when the id is in Bosses.
                modelData = Singleton<DataModelManager>.Instance.DataModel.Enemies[group.spawns[i].enemyId];
                if (Singleton<DataModelManager>.Instance.DataModel.Bosses.ContainsKey(group.spawns[i].enemyId))
                {
                    bossData = Singleton<DataModelManager>.Instance.DataModel.Bosses[group.spawns[i].enemyId];
                }
            }

            // The pooled object is reparented under the spawner.
            GameObject enemyObject = enemyCache.RetrieveOrCreate<Enemy>(group.spawns[i].prefab);

            enemyObject.transform.parent = this.transform;

            Enemy enemy = enemyObject.GetComponent<Enemy>();

            // Find out the different move sequence profiles that this
            // enemy can take
            GameObject enemyBehavior = null;

            // Behavior lookup order: the prefab's own EnemyBehaviorHolder, then the spawner's
            // holder, then defaultEnemyBehavior. An empty behavior name goes straight to the
            // default.
            EnemyBehaviorHolder groupHolder = group.spawns[i].prefab.GetComponent<EnemyBehaviorHolder>();
            string behaviorName = modelData.EnemyBehavior;
            if ((groupHolder != null) && !string.IsNullOrEmpty(behaviorName))
            {
                enemyBehavior = groupHolder.GetBehaviorByName(modelData.EnemyBehavior);
            }

            if (enemyBehavior == null && !string.IsNullOrEmpty(behaviorName))
            {
                enemyBehavior = behaviorHolder.GetBehaviorByName(modelData.EnemyBehavior);
            }

            if (enemyBehavior == null)
            {
                enemyBehavior = defaultEnemyBehavior.gameObject;
            }

            // The spark counts come from the wave entry, not from the enemy definition, so the
            // same enemy type can carry different sparks in different waves.
            enemy.Initialize(group.spawns[i].prefab, group.spawns[i].enemyId, modelData, GetComponent<EnemyAudio>(),
                moveEventsPrefab, enemyBehavior,group.spawns[i].enemyInfo.BlueSparks, group.spawns[i].enemyInfo.GreenSparks, group.spawns[i].enemyInfo.RedSparks);
            // Once this enemy spawns, TryToSpawnEnemy copies this delay into timeToNextEnemySpawn.
            enemy.nextSpawnDelay = group.spawns[i].timeDelay;

            // Enum.Parse throws unless AppearType exactly names an EnemyEntrance member, and the
            // same applies to WeaponType and MoveType below.
            entrance = (EnemyEntrance)(System.Enum.Parse(typeof(EnemyEntrance), modelData.AppearType));
            EnemyEntrance fakeEntrance = entrance;

            // A Side entrance picks one side at random and adds the other side afterwards. With
            // InitialMode "Robot" and SideRight chosen, the keys are "SideRight_Robot" and then
            // "SideLeft_Robot".
            if (entrance == EnemyEntrance.Side)
            {
                bool rightSideFirst = Random.Range(0, 2) == 0;

                if (rightSideFirst)
                {
                    fakeEntrance = EnemyEntrance.SideRight;
                }
                else
                {
                    fakeEntrance = EnemyEntrance.SideLeft;
                }
            }
            else if(entrance == EnemyEntrance.Parked)
            {
                // Parked enemies are usually just grounded robots when they defenestrate.
                modelData.InitialMode = "Car";
            }

            // Keys take the form entrance_mode, such as "Front_Flyer"; a missing key logs an error
            // and the entrance is skipped.
            editKey = fakeEntrance + "_" + modelData.InitialMode;
            if (EntranceMoveSequenceExists(editKey))
            {
                enemy.AddEntranceSequence(editKey);
            }

            // Add the left side as a behavior option also
            if (entrance == EnemyEntrance.Side)
            {
                if (fakeEntrance == EnemyEntrance.SideRight)
                {
                    fakeEntrance = EnemyEntrance.SideLeft;
                }
                else
                {
                    fakeEntrance = EnemyEntrance.SideRight;
                }

                editKey = fakeEntrance + "_" + modelData.InitialMode;
                if (EntranceMoveSequenceExists(editKey))
                {
                    enemy.AddEntranceSequence(editKey);

                }
            }

            enemyWeapon = (EnemyWeaponType)(System.Enum.Parse(typeof(EnemyWeaponType), modelData.WeaponType));
            attackPattern = (EnemyAttackPattern)(System.Enum.Parse(typeof(EnemyAttackPattern), modelData.MoveType));

            if (attackPattern == EnemyAttackPattern.Random)
            {
                // Random resolves to TowardPlayer or Leap with equal chance, once per enemy at
                // creation.
                attackPattern = (Random.Range(0, 2) == 0) ? EnemyAttackPattern.TowardPlayer : EnemyAttackPattern.Leap;
            }

            // Maps TargetDistance onto 50 to 130 when it lies in 0 to 1; for example, 0.5 gives 50
            // + 40 = 90.
            targetDistance = 50f + 80f * (float)modelData.TargetDistance;

            SetupMoveEvents(modelData, enemy, entrance, enemyWeapon, attackPattern, targetDistance);

            enemy.EnableMoveEvents(false);

            // Add weapons
            if (enemyWeapon != EnemyWeaponType.Fist && enemyWeapon != EnemyWeaponType.None)
            {
                foreach (CharacterFormInfo formInfo in enemy.characterForms)
                {
                    if (formInfo.form == CharacterForm.Robot)
                    {
                        EnemyWeaponRanged weapon = CreateRangedWeapon(formInfo, enemyWeapon);
                        // hacky, but bosses are given the Stationary move type to keep them still, but they should face the player
                        if (attackPattern == EnemyAttackPattern.Stationary)
                        {
                            weapon.turnWhenNotFiring = false;
                        }
                    }

                    // Give an upgrade-able flyer a ranged attack
                    if (modelData.InitialMode == "Flyer")
                    {
                        if (formInfo.form == CharacterForm.Alt)
                        {
                            EnemyWeaponRanged weapon = CreateRangedWeapon(formInfo, enemyWeapon);
                        }
                    }
                }
            }

            // Non-boss enemies receive the empty or unmatched Boss record created above.
            enemy.UpdateCombatParameters(modelData, bossData);

            // Hide until spawn
            enemyObject.SetActive(false);

            // The list holds enemies in the group's spawn order, but spawning later picks from the
            // queue at random.
            enemies.Add(enemy);
        }
    }

    /// <summary>
    /// Copies and attaches the movement sequences and enables the move events that match the
    /// enemy's entrance, starting form, weapon, attack pattern and option flags. A Custom attack
    /// pattern gets none of them.
    /// </summary>
    public void SetupMoveEvents(ThriftDataModel.Enemy enemyDef, Enemy enemy, EnemyEntrance entrance, EnemyWeaponType enemyWeapon,
        EnemyAttackPattern attackPattern, float targetDistance)
    {

        if (attackPattern != EnemyAttackPattern.Custom)
        {
            // This must be enabled for the spawning to work correctly
            enemy.EnableMoveEventFamily(entrance + "_" + ((enemyDef.InitialMode == "Flyer") ? "Flyer" : "Ground") + "_Done");

            string editKey;
            MoveSequence sequence;

            // Front and Behind entrances drive the enemy to targetDistance along z and fire their
            // done event at that same value, which is 90 when TargetDistance is 0.5.
            if (entrance == EnemyEntrance.Front || entrance == EnemyEntrance.Behind)
            {
                // This must be enabled for the enemy to work correctly
                editKey = "GetInPosition_" + entrance + "_" + ((enemyDef.InitialMode == "Flyer") ? "Flyer" : "Ground");
                sequence = GetCopyOfMoveSequence(editKey);
                // The named template must exist in movePatterns, because a missing name returns
                // null and the moveActions access would then throw.
                sequence.moveActions[0].zPosition.value = targetDistance;
                enemy.AddMovementSequence(sequence);
                enemy.EnableMoveEventFamily("GetInPosition_" + entrance);
                MoveEventTransform inPosition = enemy.EnableMoveEvent("GetInPosition_" + entrance + "_Done") as MoveEventTransform;
                if (inPosition)
                {
                    inPosition.triggerValue = targetDistance;
                }
            }

            if (entrance == EnemyEntrance.Parked)
            {
                // This must be enabled for the enemy to work correctly
                enemy.EnableMoveEventFamily("Parked");
                // The proximity event's front range uses targetDistance, so a parked enemy reacts
                // when the player comes within that distance in front.
                MoveEventProximity prox = enemy.EnableMoveEvent("Parked_PlayerClose") as MoveEventProximity;
                if (prox)
                {
                    prox.front = targetDistance;
                }
            }

            // InitialMode must name an EnemyStartingForm member; a Car start gets a Transform
            // sequence and from then on uses Robot sequences.
            EnemyStartingForm threshold = (EnemyStartingForm)(System.Enum.Parse(typeof(EnemyStartingForm), enemyDef.InitialMode));

            // Cars must first transform into robots
            if (threshold == EnemyStartingForm.Car)
            {
                threshold = EnemyStartingForm.Robot;

                string car2robot = "Transform";
                enemy.AddMovementSequence(GetCopyOfMoveSequence(car2robot));
            }

            // The key is attackPattern_threshold, such as "Leap_Robot", and any Fist weapon
            // overrides it with "Charge_Robot". The copy is renamed after it is added, because the
            // sequence name is matched later as Move_Robot or Move_Alt.
            editKey = attackPattern + "_" + threshold;
            if (enemyWeapon == EnemyWeaponType.Fist)
            {
                editKey = "Charge_Robot";
            }
            sequence = GetCopyOfMoveSequence(editKey);

            enemy.AddMovementSequence(sequence);
            if (threshold == EnemyStartingForm.Robot)
            {
                sequence.name = "Move_Robot";
            }
            else
            {
                sequence.name = "Move_Alt";
            }

            if (attackPattern == EnemyAttackPattern.Stationary)
            {
                editKey = "StationaryOnLeft";
                sequence = GetCopyOfMoveSequence(editKey);
                enemy.AddMovementSequence(sequence);
                enemy.EnableMoveEvent("StationaryOnLeft");

            }

            editKey = "Escape_Robot";
            sequence = GetCopyOfMoveSequence(editKey);
            enemy.AddMovementSequence(sequence);

            // A non-Robot start with a positive FlyerDuration switches to robot movement after
            // that many seconds. A Flyer with FlyerDuration 10 and Leap gets an AltToRobot timer
            // of 10 and a "Leap_Robot" copy renamed Move_Robot.
            if (threshold != EnemyStartingForm.Robot && enemyDef.FlyerDuration > 0)
            {
                editKey = "Transform";
                enemy.AddMovementSequence(GetCopyOfMoveSequence(editKey));
                MoveEventTimer timer = enemy.EnableMoveEvent("AltToRobot") as MoveEventTimer;
                // The event must be a MoveEventTimer; otherwise the cast gives null and this
                // assignment throws. The same holds for the other timer casts below.
                timer.time = (float)enemyDef.FlyerDuration;

                editKey = attackPattern + "_Robot";
                sequence = GetCopyOfMoveSequence(editKey);
                enemy.AddMovementSequence(sequence);
                sequence.name = "Move_Robot";
            }


            // Every weapon type except None, including Fist, gets the Melee sequence.
            if (enemyWeapon != EnemyWeaponType.None)
            {
                sequence = GetCopyOfMoveSequence("Melee");
                enemy.AddMovementSequence(sequence);
                enemy.EnableMoveEventFamily("Melee");
            }

            if (enemyDef.KeepDistance)
            {
                sequence = GetCopyOfMoveSequence("KeepDistance1");
                if (entrance == EnemyEntrance.Front || entrance == EnemyEntrance.Behind)
                {
                    // For Front and Behind entrances, the second keep-distance action holds the
                    // same targetDistance from the target that the entrance used.
                    sequence.moveActions[1].zPosition.relativeTo = Relation.Target;
                    sequence.moveActions[1].zPosition.value = targetDistance;
                }
                enemy.AddMovementSequence(sequence);

                sequence = GetCopyOfMoveSequence("KeepDistance2");
                enemy.AddMovementSequence(sequence);
                enemy.EnableMoveEventFamily("KeepDistance");
            }

            if (enemyDef.Reenter)
            {
                sequence = GetCopyOfMoveSequence("Re-Enter");

                // The fourth action of Re-Enter returns the enemy to targetDistance, so the
                // template needs at least four actions.
                sequence.moveActions[3].zPosition.value = targetDistance;
                enemy.AddMovementSequence(sequence);
                enemy.EnableMoveEventFamily("Re-Enter");


            }

            if (enemyDef.DartAhead)
            {
                sequence = GetCopyOfMoveSequence("DartAhead_FromBehind");
                enemy.AddMovementSequence(sequence);

                sequence = GetCopyOfMoveSequence("DartAhead");


                sequence.moveActions[0].zPosition.value = targetDistance;
                enemy.AddMovementSequence(sequence);

                enemy.EnableMoveEventFamily("DartAhead");

                MoveEventTimer timer = enemy.EnableMoveEvent("DartAhead") as MoveEventTimer;
                // DartAhead fires after the attack length plus the warning, so a LengthOfAttack of
                // 3 and a WarningDuration of 1 give 4 seconds; DartAhead_Done uses
                // FrequencyOfAttack.
                timer.time = (float)enemyDef.LengthOfAttack + (float)enemyDef.WarningDuration;

                timer = enemy.EnableMoveEvent("DartAhead_Done") as MoveEventTimer;
                timer.time = (float)enemyDef.FrequencyOfAttack;
            }

            // A positive Ltv sets a leave timer: Escape_Flyer for a Flyer that never turns into a
            // robot (FlyerDuration 0), and ChargeEscape for every other case, both set to Ltv
            // seconds.
            if (enemyDef.Ltv > 0)
            {
                if (threshold == EnemyStartingForm.Flyer && enemyDef.FlyerDuration == 0)
                {
                    editKey = "Escape_Flyer";
                    sequence = GetCopyOfMoveSequence(editKey);
                    enemy.AddMovementSequence(sequence);

                    MoveEventTimer timer = enemy.EnableMoveEvent("Escape_Flyer") as MoveEventTimer;
                    timer.time = (float)enemyDef.Ltv;
                }
                else
                {
                    editKey = "ChargeEscape";
                    sequence = GetCopyOfMoveSequence(editKey);
                    enemy.AddMovementSequence(sequence);

                    MoveEventTimer timer = enemy.EnableMoveEvent("ChargeEscape") as MoveEventTimer; 
                    timer.time = (float)enemyDef.Ltv;
                }
            }

            // have to add all these, so it can follow the enemy around to avoid obstacles,
            // and all events would get cancelled if there are moving trains in the world...
            enemy.AddMovementSequence(GetCopyOfMoveSequence("GotHit"));
            enemy.EnableMoveEvent("GotHit");

            enemy.EnableMoveEvent("HitOtherEnemy");
        }
    }

    /// <summary>
    /// True when the pooled object now holds a different enemy or when this enemy already spawned,
    /// meaning the emergency watchdog has nothing left to do.
    /// </summary>
    bool shouldAbortForceSpawnPoint(Enemy enemy, int enemyUniqueId)
    {
        // if the id of the enemy has changed, it is a new enemy, but unity optimizes cpu state by reusing
        // the old memory which may help the coroutine prematurely die
        if (enemyUniqueId != enemy.uniqueId)
        {
            return true;
        }

        // enemy has spawned, our job is done!
        if (enemy.SpawnedSuccessfully)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Watchdog started for each queued enemy. After the delay it checks once, waits one frame and
    /// then, if the enemy is still unspawned, places it at an emergency spawn point.
    /// </summary>
    IEnumerator UseEmergencySpawnPoints(Enemy enemy, float timeDelayForAbort)
    {
        int enemyUniqueId = enemy.uniqueId;
        float startTime = Time.time;

        // startTime is taken before this wait. With a delay of 30 started at time 100, the wait
        // ends near 130, the loop body runs once, and at about 130.02 the condition fails and the
        // loop exits.
        yield return new WaitForSeconds(timeDelayForAbort);

        // weird loop so we can break out of sub-routines. IEnumerators dont have
        // break/continue as they are implemented with yield
        do
        {
            if (shouldAbortForceSpawnPoint(enemy, enemyUniqueId))
            {
                // Resets the flag on abort, while the object still holds the same enemy, so the
                // next enemy that reuses this pooled object does not start out marked as spawned.
                if (enemyUniqueId == enemy.uniqueId)
                {
                    enemy.SpawnedSuccessfully = false;
                }
                yield break;
            }

            yield return 0;
        } while (Time.time - startTime < timeDelayForAbort);

        // If no emergency points can be created, the enemy stays in enemiesToSpawn and stays
        // inactive.
        List<EnemySpawnPoint> toUse = PathManager.instance.CreateEmergencySpawnPoints();
        if (toUse.Count == 0)
        {
            Debug.LogError("Unable to create and use emergency spawn points!");
            yield break; // couldnt create spawn points
        }

        // Mirrors TryToSpawnEnemy, except that it leaves timeToNextEnemySpawn and the boss
        // notification untouched.
        EnemySpawnPoint spawnPoint = (EnemySpawnPoint)toUse[Random.Range(0, toUse.Count)];

        enemy.gameObject.SetActive(true);

        spawnPoint.SpawnEnemy(enemy);

        enemy.StartLifeTimer();

        enemy.SpawnedSuccessfully = true;

        // Every spawn point's moveSequence must name one of moveEntrances, or this lookup throws
        // KeyNotFoundException.
        MoveSequence movements = MoveSequence.DeepCopy(moveEntrancesDict[spawnPoint.moveSequence]);
        enemy.SetDefaultMoveSequence(movements);

        enemy.StartBehaviorFSM();

        lastEnemyId = enemy.Id;
        enemiesToSpawn.Remove(enemy);
        activeEnemies.Add(enemy);
    }

    /// <summary>
    /// Instantiates the prefab of the first weaponPrefabs entry whose type matches, attaches it to
    /// the given form and returns its ranged weapon component.
    /// </summary>
    EnemyWeaponRanged CreateRangedWeapon(CharacterFormInfo formInfo, EnemyWeaponType weaponType)
    {
        if (weaponType == EnemyWeaponType.None)
        {
            return null;
        }

        GameObject weaponPrefab = null;
        foreach (EnemyWeaponPrefab pair in weaponPrefabs)
        {
            if (pair.weaponType == weaponType)
            {
                weaponPrefab = pair.prefab;
                break;
            }
        }

        if (weaponPrefab == null)
        {
            Debug.LogError("Could not find enemy weapon prefab for " + weaponType + " - check 'Weapon Prefabs' in EnemySpawner object");
        }

        GameObject weapon = (GameObject)Instantiate(weaponPrefab);
        formInfo.AttachWeaponObject(weapon);

        return weapon.GetComponent<EnemyWeaponRanged>();
    }

    /// <summary>
    /// Linear scan by name; on a miss it logs an error before returning false, which is why callers
    /// can skip a missing entrance silently.
    /// </summary>
    bool EntranceMoveSequenceExists(string name)
    {
        foreach (EntranceMoveSequence sequence in moveEntrances)
        {
            if (sequence.name == name)
            {
                return true;
            }
        }
        Debug.LogError("Could not find entrance move sequence named '" + name + "'");
        return false;
    }

    /// <summary>
    /// Returns a deep copy of the first template with this name, or null with an error logged;
    /// callers change the copy per enemy.
    /// </summary>
    MoveSequence GetCopyOfMoveSequence(string name)
    {
        MoveSequence toReturn = null;

        foreach (MoveSequence sequence in movePatterns)
        {
            if (sequence.name == name)
            {
                toReturn = MoveSequence.DeepCopy(sequence);
                break;
            }
        }

        if (toReturn == null)
        {
            Debug.LogError("Could not find move sequence named '" + name + "'");
        }

        return toReturn;
    }

    /// <summary>
    /// Places the enemy at a random valid spawn point, starts its lifetime, entrance movement and
    /// behavior state machine, moves it from the queue to the active list and resets the spawn
    /// delay. With no valid point, nothing changes.
    /// </summary>
    void TryToSpawnEnemy(Enemy enemy)
    {
        List<EnemySpawnPoint> available = enemy.GetValidSpawnPoints(moveEntrances);

        if (available.Count > 0)
        {
            // Enemy can spawn, so grab it from the spawn de/queue.
            EnemySpawnPoint spawnPoint = (EnemySpawnPoint)available[Random.Range(0, available.Count)];

            enemy.gameObject.SetActive(true);

            spawnPoint.SpawnEnemy(enemy);

            enemy.StartLifeTimer();

            // Setting this flag is what makes the pending UseEmergencySpawnPoints watchdog for
            // this enemy stop.
            enemy.SpawnedSuccessfully = true;

            MoveSequence movements = MoveSequence.DeepCopy(moveEntrancesDict[spawnPoint.moveSequence]);
            enemy.SetDefaultMoveSequence(movements);

            enemy.StartBehaviorFSM();

            lastEnemyId = enemy.Id;
            enemiesToSpawn.Remove(enemy);
            activeEnemies.Add(enemy);

            timeToNextEnemySpawn = enemy.nextSpawnDelay;

            // Bosses notify the nearest MinigameSceneController found on this object or its
            // parents, if there is one.
            if (enemy.IsBoss())
            {
                MinigameSceneController mc = Utilities.GetComponentInParents<MinigameSceneController>(transform);
                if (mc != null)
                {
                    mc.BossEncountered(enemy);
                }
            }
        }
    }

    /// <summary>
    /// Queues the enemy and starts a 30 second watchdog, which forces a spawn if normal placement
    /// has not happened by then.
    /// </summary>
    void AddEnemyToSpawningQueue(Enemy enemy)
    {
        enemiesToSpawn.Add(enemy);
        StartCoroutine(UseEmergencySpawnPoints(enemy, 30.0f));
    }

    /// <summary>
    /// Collects non-boss enemies that have lived a full life and trail the player along z by more
    /// than the kill distance, then kills them after the loop so activeEnemies is not changed while
    /// it is being enumerated.
    /// </summary>
    void KillLaggards()
    {
        List<Enemy> killList = new List<Enemy>();
        foreach (Enemy enemy in activeEnemies)
        {
            //Don't kill bosses, also don't kill enemies that haven't gotten to live a full life.
            if (enemy.IsBoss() || !enemy.livedAFullLife)
            {
                continue;
            }

            float myKillDistance = killDistance;
            if (enemy.IsMoveUnbounded())
            {
                // Unbounded movers get ten times the distance; with killDistance 40, a normal
                // enemy 50 units behind is killed, but an unbounded one survives until it is more
                // than 400 behind.
                myKillDistance *= 10.0f;
            }

            if ((playerController.transform.position.z - enemy.transform.position.z) > myKillDistance)
            {
                if (enemy.IsMoveUnbounded())
                {
                    Debug.LogWarning("Killing unbounded enemy");
                }
                killList.Add(enemy);
            }
        }

        foreach (Enemy enemy in killList)
        {
            KillEnemy(enemy);
        }
    }

    public void KillEnemy(Enemy enemy)
    {
        enemy.Die();
    }

    /// <summary>
    /// Removes the enemy from both lists and returns it to the pool, and tells the scene
    /// controller, when one exists, that a boss is gone.
    /// </summary>
    public void DestroyEnemy(Enemy enemy)
    {
        if (enemiesToSpawn.Contains(enemy))
        {
            enemiesToSpawn.Remove(enemy);
        }
        if (activeEnemies.Contains(enemy))
        {
            activeEnemies.Remove(enemy);
        }
        enemyCache.Store<Enemy>(enemy);

        if (enemy.IsBoss())
        {
            MinigameSceneController mc = Utilities.GetComponentInParents<MinigameSceneController>(transform);
            if (mc != null)
            {
                mc.BossGone();
            }
        }
    }

    /// <summary>
    /// Sums the group power of live active enemies and of every queued enemy. Two live enemies of
    /// power 3 plus one queued enemy of power 2 give 8. On the debug path, every matching
    /// definition is added, not just the first.
    /// </summary>
    int ActiveGroupPower()
    {
        int totalPower = 0;

        foreach (Enemy enemy in activeEnemies)
        {
            if (enemy.isLive)
            {
                if (debugEnemySpawnData != null)
                {
                    foreach (EnemyDef def in debugEnemySpawnData.enemyDefinitions)
                    {
                        if (def.enemyId == enemy.EnemyId())
                        {
                            totalPower += def.groupPower;
                        }
                    }
                }
                else
                {
                    ThriftDataModel.Enemy def = Singleton<DataModelManager>.Instance.DataModel.Enemies[enemy.EnemyId()];
                    totalPower += def.GroupPower;
                }
            }
        }

        foreach (Enemy enemy in enemiesToSpawn)
        {
            if (debugEnemySpawnData != null)
            {
                foreach (EnemyDef def in debugEnemySpawnData.enemyDefinitions)
                {
                    if (def.enemyId == enemy.EnemyId())
                    {
                        totalPower += def.groupPower;
                    }
                }
            }
            else
            {
                ThriftDataModel.Enemy def = Singleton<DataModelManager>.Instance.DataModel.Enemies[enemy.EnemyId()];
                totalPower += def.GroupPower;
            }

        }

        return totalPower;
    }

    /// <summary>
    /// While the current group's limit exceeds the current power, releases the first waiting enemy
    /// into the queue. With a limit of 10 and power 8, one enemy is released, and its power counts
    /// on the next frame because queued enemies are included.
    /// </summary>
    void CheckActiveGroupPower()
    {
        if (spawnMethod != SpawnMethod.GroupPower)
        {
            return;
        }

        var spawnGroups = sequentialSpawnGroups;
        // Once the group index has run past the last group, no more enemies are released.
        if (currSpawnGroupIndex < spawnGroups.Count)
        {
            int groupPowerLimit = spawnGroups[currSpawnGroupIndex].groupPower;
            int groupPower = ActiveGroupPower();
            if (groupPower < groupPowerLimit)
            {
                if (enemiesWaiting.Count > 0)
                {
                    Enemy enemy = enemiesWaiting[0];
                    enemiesWaiting.RemoveAt(0);
                    AddEnemyToSpawningQueue(enemy);
                }
            }
        }
    }

    /// <summary>
    /// Entry point for an enemy reporting its death; the cleanup is the same as DestroyEnemy.
    /// </summary>
    public void NotifyEnemyDeath(Enemy enemy)
    {
        DestroyEnemy(enemy);
    }

	public void RemoveAllMinions()
	{
		// Walks backward, so if a kill removes the enemy from activeEnemies, the indices still to
		// be visited stay valid.
		for(int i = activeEnemies.Count - 1; i >= 0; i--)
		{
			Enemy enemy = activeEnemies[i];
			if(enemy.isLive && !enemy.IsBoss())
			{
				KillEnemy(enemy);
			}
		}
	}

    /// <summary>
    /// Total of the debug waves' spawn times; for example, waves of 20, 30 and 40 give 90. It needs
    /// debugEnemySpawnData to be assigned.
    /// </summary>
    public float GetDebugMissionTime()
    {
        float dur = 0;
        foreach(DebugEnemyWave wave in debugEnemySpawnData.debugWaves)
        {
            dur += wave.SpawnTime;
        }

        return dur;
    }

    /// <summary>
    /// Hides all health bars of the active enemies
    /// </summary>
    public void HideAllHealthBars()
    {
        for (int i = 0; i < activeEnemies.Count; i++)
        {
            // Enemies without an ActorUI3D child are skipped.
            ActorUI3D healthBar = activeEnemies[i].GetComponentInChildren<ActorUI3D>();
            if (healthBar != null)
            {
                healthBar.Hide();
            }
        }
    }

    /// <summary>
    /// Subscribed in Awake to mission end; it only hides the active enemies' health bars.
    /// </summary>
    public void MissionEnded()
    {
        HideAllHealthBars();
    }

    /// <summary>
    /// Unsubscribes the mission-end handler added in Awake and drops the prefab map.
    /// </summary>
    private void OnDestroy() 
    {
        Singleton<EventObserver>.Instance.RemoveMissionEndDelegate(MissionEnded);
        enemyPrefabs.Clear();
        enemyPrefabs = null;
    }

}
