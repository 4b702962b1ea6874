using UnityEngine;

/// <summary>
/// Runs the game server requests' coroutines (GameRequestQueue is a plain class).
/// </summary>
public class NetworkQueue : Singleton<NetworkQueue>
{
}
