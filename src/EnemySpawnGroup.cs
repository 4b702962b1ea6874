using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// One entry in a spawn group: which enemy, how many, and its chance of being picked.
/// </summary>
[Serializable]
public class EnemySpawnGroupNode 
{
	#region Public Members
	/// <summary>
	/// Enemy identifier that points back into the data model
	/// </summary>
	public int enemyId;
	
	/// <summary>
	/// The number of enemies to spawn
	/// </summary>
	public int count;
	
	/// <summary>
	/// The probability that this enemy group is selected when picking from the group
	/// </summary>
	public float probability;	
	#endregion
}

/// <summary>
/// An enemy spawn group contains a group of enemies that they wave is pick from based on probability 
/// </summary>
[Serializable]
public class EnemySpawnGroup 
{
	#region Public Members
	/// <summary>
	/// Identifier of the group
	/// </summary>
	public int groupId;
	
	/// <summary>
	/// Enemies that are part of the group
	/// </summary>
	public List< EnemySpawnGroupNode > enemies;
	#endregion
}
