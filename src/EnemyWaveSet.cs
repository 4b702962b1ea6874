using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Sets when a wave starts in a run and the range of delay between enemy spawns.
/// </summary>
[Serializable]
public class EnemyWaveSetNode 
{
	#region Public Members
	/// <summary>
	/// id into the wave data table
	/// </summary>
	public int waveId;
	
	/// <summary>
	/// The time into the run the wave will spawn
	/// </summary>
	public float spawnTime;
	
	/// <summary>
	/// The time between enemy spawns in the wave
	/// </summary>
	public float minTimeDelay;

    /// <summary>
    /// Max spawn interval per enemy
    /// </summary>
    public float maxTimeDelay;
	#endregion
}

/// <summary>
/// An enemy wave set defines a collection of enemy waves and defines when they are spawned
/// in the run
/// </summary>
[Serializable]
public class EnemyWaveSet 
{
	#region Public Members
	/// <summary>
	/// Identifier of the wave set
	/// </summary>
	public int waveSetId;
	
	/// <summary>
	/// The waves that will spawn
	/// </summary>
	public List< EnemyWaveSetNode > waves;
	#endregion
}
