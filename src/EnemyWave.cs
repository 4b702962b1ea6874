using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// One weighted choice of spawn group within a wave.
/// </summary>
[Serializable]
public class EnemyWaveNode 
{
	#region Public Members
	/// <summary>
	/// Identifier of an enemy spawn group in the data model
	/// </summary>
	public int groupId;
	
	/// <summary>
	/// The weight of the enemy group when deciding which is selected
	/// </summary>
	public float weight;	
	#endregion
}

/// <summary>
/// An enemy wave defines a collection of spawn groups and the weight of each group when deciding
/// which spawn group to use for a wave
/// </summary>
[Serializable]
public class EnemyWave 
{
	#region Public Members
	/// <summary>
	/// Identifier of the wave
	/// </summary>
	public int waveId;
	
	/// <summary>
	/// The enemy groups used for enemy wave
	/// </summary>
	public List< EnemyWaveNode > groups;
	#endregion
}
