using System;

using UnityEngine;


/// <summary>
/// ICacheable.
/// </summary>
public interface ICacheable
{
	/// <summary>
	/// Returns the Game Object that serves as a cache lookup key.
	/// Typically, returns the main gameObject for the type of ICacheable
	/// object being used (ie. a gameObject that represents a player or enemy).
	/// </summary>
	UnityEngine.GameObject CacheKey();
}
