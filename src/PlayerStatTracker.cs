/*
 * Collects per-mission player statistics from EventObserver callbacks, registered in Start and
 * removed in OnDestroy, and advances the current objective as counters change. Handlers update the
 * counters and UpdateLevelScore adds to the score. UpdateObjectiveProgress checks each new value
 * against the loaded objective and, on completion, notifies the HUD, the audio controller and
 * MissionManager. Scoring handlers ignore events while the mission is not in progress, and
 * objective updates also need tracking to be true. GetMissionStats packages the counters, and
 * MissionEnded scores the survival objectives.
 */
using System.Collections.Generic;
using ThriftDataModel;
using UnityEngine;
using ThriftProtocol;
using ThriftProtocol.Mission;

/// <summary>
/// PlayerStatTracker is composed of all the methods needed to access the data
/// from the EventObserver delegates
/// </summary>
public class PlayerStatTracker : MonoBehaviour
{
    #region Private Delegate Methods

    #region KPI Counters

    [HideInInspector]
    public Objective currentObjective;
    [HideInInspector]
    public int objectiveCompleteValue;
    [HideInInspector]
    public int valueForObjective;

    //keep track of where the game scoring
    private int meleeAttacks = 0;
    private int rangedAttacks = 0;
    private int totalKills = 0;
    private int meleeKills = 0;
    private int sparksCollected = 0;
    private int blueSparkCount = 0;
    private int greenSparkCount = 0;
    private int redSparkCount = 0;
    private int boostsUsed = 0;

    private bool objectiveComplete = false;

    /// <summary>
    /// Holds the ids of killed enemies in kill order, duplicates included. GetMissionStats passes
    /// out this same list object, not a copy.
    /// </summary>
    private List<int> enemiesKilled;

    #endregion

#endregion

    public float timeLived = 0f;
    [HideInInspector]
    public ObjectiveType currentObjectiveType;

    public int levelScore = 0;
    [HideInInspector]
    public bool playerDied = false;
    private int oldLevelScore = 0;

    [HideInInspector]
    public float currencyMultiplier = 1;
    [HideInInspector]
    public float xpMultiplier = 1;

    [HideInInspector]
    public bool tracking = false;

    public bool IsObjectiveComplete { get { return objectiveComplete; } }
    public int BlueSparkCount { get { return blueSparkCount; } }
    public int GreenSparkCount { get { return greenSparkCount; } }
    public int RedSparkCount { get { return redSparkCount; } }
    /// <summary>
    /// True only when this mission's score strictly exceeds the value given to SetOldLevelScore; an
    /// equal score is not a new high score.
    /// </summary>
    public bool IsNewHighScore { get { return levelScore > oldLevelScore; } }

    public UIController hudController;
    public PlayerStateAudioController audioController;

    private void Awake()
    {
        enemiesKilled = new List<int>();
    }

    // Load Delegate functions
    private void Start()
    {
        // Attack Observers
        Singleton<EventObserver>.Instance.AddPlayerAttackDelegate(PlayerAttacked);
        // Kill & Death Observers
        Singleton<EventObserver>.Instance.AddEnemyKillDelegate(EnemyKilled);
        Singleton<EventObserver>.Instance.AddPlayerDeathDelegate(PlayerDied);
        // Player Pickup Observers
        Singleton<EventObserver>.Instance.AddSparkCollectedDelegate(SparkCollected);
        // Every registration here has a matching removal in UnregisterDelegates, which OnDestroy
        // calls, so these handlers are removed when the tracker is destroyed.
        Singleton<EventObserver>.Instance.AddBoostUsedDelegate(BoostUsed);

        //Mission Observers
        Singleton<EventObserver>.Instance.AddMissionEndDelegate(MissionEnded);
    }

    private void Update()
    {
        if (tracking)
        {
            // Time spent paused, or before tracking is switched on, is not added to timeLived.
            if (!Singleton<TimeScaler>.Instance.Paused())
            {
                timeLived += Time.deltaTime;
            }
        }
    }

    // Remove Delegate functions
    private void UnregisterDelegates()
    {
        // Attack Observers
        Singleton<EventObserver>.Instance.RemovePlayerAttackDelegate(PlayerAttacked);
        // Kill & Death Observers
        Singleton<EventObserver>.Instance.RemoveEnemyKillDelegate(EnemyKilled);
        Singleton<EventObserver>.Instance.RemovePlayerDeathDelegate(PlayerDied);
        // Player Pickup Observers
        Singleton<EventObserver>.Instance.RemoveSparkCollectedDelegate(SparkCollected);
        Singleton<EventObserver>.Instance.RemoveBoostUsedDelegate(BoostUsed);

        //Mission Observers
        Singleton<EventObserver>.Instance.RemoveMissionEndDelegate(MissionEnded);
    }


    /// <summary>
    /// Load the current objective data
    /// </summary>
    /// <param name="objective">Objective.</param>
    public void LoadObjectiveData(Objective objective)
    {
        currentObjective = objective;

        // A null objective leaves the previous type and target count in place, but the progress
        // value is still reset to zero.
        if (currentObjective != null)
        {
            currentObjectiveType = currentObjective.Type;
            objectiveCompleteValue = currentObjective.Count;
        }
        
        valueForObjective = 0;
    }

    /// <summary>
    /// This method gets stats for current level
    /// Returns PlayerMissionStats Thrift Protocol Struct
    /// </summary>
    public PlayerMissionStats GetMissionStats()
    {
        // A completed objective is reported as incomplete if the player died.
        return new PlayerMissionStats() {
            PlayerDied = this.playerDied,
            MeleeAttacks = this.meleeAttacks,
            RangedAttacks = this.rangedAttacks,
			TotalKills = this.totalKills,
            MeleeKills = this.meleeKills,
            SparksCollected = this.sparksCollected,
            ObjectiveComplete = this.objectiveComplete && !playerDied,
            TimeLived = this.timeLived,
            EnemiesKilled = this.enemiesKilled,
            BlueSparks = this.blueSparkCount,
            GreenSparks = this.greenSparkCount,
            RedSparks = this.redSparkCount
        };
    }

    private void UpdateObjectiveProgress(int currVal, ObjectiveType checkObjectiveType)
    {
        if(!tracking)
        {
            return;
        }
        
        // Only values for the active objective's type are shown and stored; all others are
        // dropped.
        if ((currentObjective != null) && (checkObjectiveType == currentObjective.Type))
        {
            hudController.UpdateObjectiveProgress(currVal);
            valueForObjective = currVal;

            // Nothing checks objectiveComplete first, so every later matching update at or above
            // the target sends the HUD, audio and MissionManager notices again.
            if (currVal >= objectiveCompleteValue)
            {
                objectiveComplete = true;
                hudController.ShowObjectiveComplete();
                audioController.OnAchieved();

                Singleton<MissionManager>.Instance.ObjectiveMet();
            }
        }
    }

    /// <summary>
    /// Permits outside objects to mark this objective complete
    /// </summary>
    public void ForceObjectiveComplete(bool complete)
    {
        this.objectiveComplete = complete;
    }

    private void UpdateLevelScore(int points)
    {
        if(!Singleton<MissionManager>.Instance.inProgress)
        {
            return;
        }
        
        // A LevelScore objective is checked against the running score, not against the points just
        // added.
        levelScore += points;      
        UpdateObjectiveProgress(levelScore, ObjectiveType.LevelScore);
    }

    #region Delegate Functions

    /// <summary>
    /// Track when the player is attacking
    /// </summary>
    public void PlayerAttacked(AttackType attackType)
    {
        switch (attackType)
        {
            case AttackType.Melee:
                this.meleeAttacks++;
                break;
            case AttackType.Ranged:
                this.rangedAttacks++;
                break;
        }
    }

    /// <summary>
    /// Track when an enemy has been killed
    /// </summary>
    public void EnemyKilled(Enemy target, AttackInfo damage)
    {
        if(!Singleton<MissionManager>.Instance.inProgress)
        {
           return;
        }
        
        var theEnemy = Singleton<DataModelManager>.Instance.DataModel.EnemyDefinitionForId(target.Id);
        // The id is recorded even when no enemy definition is found; only the score award needs
        // the definition.
        this.enemiesKilled.Add(target.Id);

        if (theEnemy != null)
        {
            UpdateLevelScore(theEnemy.EnemyLevelScorePoints);
        }
		
        // Any damage type other than Melee counts as a ranged kill.
        bool wasMeleeDamage = (damage.damageType == DamageSourceType.Melee);

        this.totalKills++;
        UpdateObjectiveProgress(this.totalKills, ObjectiveType.TotalKills);

        if (wasMeleeDamage)
        {
            this.meleeKills++;
            UpdateObjectiveProgress(this.meleeKills, ObjectiveType.MeleeKills);
        }
        else
        {
            // Ranged kills are not stored but derived: 7 total kills with 3 melee gives 4.
            UpdateObjectiveProgress(this.totalKills - this.meleeKills, ObjectiveType.RangedKills);
        }
    }

    /// <summary>
    /// Track the death of the player
    /// </summary>
    public void PlayerDied(AttackInfo damage)
    {
        // This is not gated by mission progress, and a death makes GetMissionStats report the
        // objective as incomplete.
        playerDied = true;
    }

    /// <summary>
    /// Track the collection of a Spark
    /// </summary>
    public void SparkCollected(Collectible spark)
    {
        if(!Singleton<MissionManager>.Instance.inProgress)
        {
            return;
        }
        
        this.sparksCollected++;
        // The count and score update for every spark; a spark of any other type still counts and
        // scores but adds to no colour tally.
        UpdateObjectiveProgress(this.sparksCollected, ObjectiveType.SparksCollected);

        UpdateLevelScore(spark.value);

        if (spark.type == CollectibleType.SparkBlue)
            blueSparkCount++;
        else if (spark.type == CollectibleType.SparkGreen)
            greenSparkCount++;
        else if (spark.type == CollectibleType.SparkRed)
            redSparkCount++;
    }

    /// <summary>
    /// Track the use of Boost item.
    /// </summary>
    public void BoostUsed()
    {
        this.boostsUsed++;
    }


    public void SetOldLevelScore(int score)
    {
        // Baseline for IsNewHighScore.
        oldLevelScore = score;
    }

#endregion

    /// <summary>
    /// Mission Ended. Final calculations for HighScore, etc.
    /// </summary>
    public void MissionEnded()
    {
        bool playerLived = !playerDied;
        // The Survive objective receives 1 for living, so a target count of 1 completes only if
        // the player did not die.
        UpdateObjectiveProgress(playerLived ? 1 : 0, ObjectiveType.Survive);
        float percentHealthRemaining = Mathf.Clamp01(PlayerController.instance.GetCurrentHP() / PlayerController.instance.maxHP);
        // Health becomes a truncated percentage, so a ratio of 0.756 becomes 75; health above the
        // maximum clamps to 100.
        int percentHealthINT = (int)(percentHealthRemaining * 100f);

        UpdateObjectiveProgress(playerLived ? percentHealthINT : 0, ObjectiveType.SurviveLimit);
    }

    private void OnDestroy()
    {
        UnregisterDelegates();
    }
}
