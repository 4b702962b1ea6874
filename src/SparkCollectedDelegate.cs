using UnityEngine;


/// <summary>
/// Spark collected delegate.
/// </summary>
public delegate void SparkCollectedDelegate (Collectible spark);
