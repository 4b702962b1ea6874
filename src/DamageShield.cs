using UnityEngine;

/// <summary>
/// An indicator that something is blocking damage
/// </summary>
public abstract class DamageShield : MonoBehaviour
{
    /// <summary>
    /// Synchronously absorb damage
    /// </summary>
    /// <param name="info">Attack information</param>
    /// <returns>Damage remaining after the absorb</returns>
    public abstract float AbsorbDamage(AttackInfo info);
}
