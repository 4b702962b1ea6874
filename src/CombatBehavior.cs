using UnityEngine;

// Gagues teh enemies response, whether it meleees, ranges, etc
public class CombatBehavior : MonoBehaviour
{
    /// <summary>
    /// Hooks that subclasses override; the base does nothing.
    /// </summary>
    public virtual void Initialize()
    {

    }

	public virtual void SetDamage(float damage)
    {

	}

    public virtual void SetDamageMultiplier(float mult)
    {

    }
}
