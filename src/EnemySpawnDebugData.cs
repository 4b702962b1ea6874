/*
 * Serializable definitions for enemy spawning. A scene component holds lists of boss, enemy and
 * debug wave definitions. EnemyDef carries per-enemy tuning such as form, entrance, attack timing,
 * damage, health and weapon type. BossDef adds a second set of ranged attack values keyed by
 * enemyId. Spawn and SpawnGroup put prefabs, delays and mission enemy data together into timed
 * groups, each with a power value and a time limit.
 */
using System.Collections.Generic;
using UnityEngine;
using ThriftProtocol.TrackGen;

/// <summary>
/// Initial idea for storing debug data in the scene for the enemy spawn to properly set everything up that we are working on right now
/// </summary>
public class EnemySpawnDebugData : MonoBehaviour 
{
	public List<BossDef> bossDefinitions;
	public List<EnemyDef> enemyDefinitions;
	public List<DebugEnemyWave> debugWaves;
}

[System.Serializable]
public class EnemyWeaponPrefab
{
	public EnemyWeaponType weaponType;
	public GameObject prefab;
}

[System.Serializable]
public class EnemyDef
{
	public int enemyId;
	public GameObject prefab;
	public EnemyStartingForm startingForm;
	public EnemyEntrance entrance;
	public float targetDistance;
	public EnemyAttackPattern attackPattern;
	public float altDuration;
	
	public float lifetime;
	public int rateOfFire;			// rounds-per-minute
	public float lengthOfAttack;		// in seconds
	public float frequencyOfAttack;	// in seconds
	public float warningDuration;	// in seconds
	public int dpRanged;
	public int dpMelee;
	public int hp;
	
	public float lateralSpeed;
	public bool fireMovement;
		
	public EnemyWeaponType weaponType;
	public bool isBoss;
	
	public bool keepDistance;
	public bool reenter;
	public bool dartAhead;
	public string enemyBehavior;
	
	public int groupPower;
}

[System.Serializable]
public class BossDef
{
	public int enemyId;
	public float rateOfFire2;			// rounds-per-minute
	public float lengthOfAttack2;		// in seconds
	public float frequencyOfAttack2;	// in seconds
	public float warningDuration2;	// in seconds
	public float dpRanged2;
	public bool fireMovement2;
}

[System.Serializable]
public class Spawn
{
	public GameObject prefab;
	public int enemyId;
	public float timeDelay;
	public ThriftProtocol.Mission.Enemy enemyInfo;
	
	/// <summary>
	/// Stores the four values as given, with no checks.
	/// </summary>
	public Spawn(int enemyId, GameObject prefab, float timeDelay, ThriftProtocol.Mission.Enemy enemyData)
	{
		this.enemyId = enemyId;
		this.prefab = prefab;
		this.timeDelay = timeDelay;
		this.enemyInfo = enemyData;
	}
}

[System.Serializable]
public class SpawnGroup
{
	public int groupPower;
	public List<Spawn> spawns;

	/// <summary>
	/// The 60-second default applies only when the constructor is not used; the constructor always
	/// overwrites it.
	/// </summary>
	public float timeLimit = 60F;
	
	public SpawnGroup(float _timeLimit, int _groupPower)
	{
		timeLimit = _timeLimit;
		groupPower = _groupPower;
		spawns = new List<Spawn>();
	}
	
	/// <summary>
	/// Entries with a null prefab or null enemy data are logged with their id and dropped, so every
	/// stored Spawn has both.
	/// </summary>
	public void Add( int enemyId, GameObject prefab, float timeDelay, ThriftProtocol.Mission.Enemy enemyData )
	{
		if (prefab == null || enemyData == null)
		{
			Debug.LogError("Null Enemy! " + enemyId);
			return;
		}
		
		spawns.Add( new Spawn(enemyId, prefab, timeDelay, enemyData));
	}
}

[System.Serializable]
public class DebugEnemy
{
	public int EnemyId;
	public int TimeDelay;
	public int BlueSparks;
	public int GreenSparks;
	public int RedSparks;
}

[System.Serializable]
public class DebugEnemyWave
{
	public int SpawnTime;
	public int GroupPower;
	public DebugEnemy[] Enemies;
}
