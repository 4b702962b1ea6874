/*
 * Plain data for one hit: damage type and amount, impact particles and sound, a direction vector,
 * and crit and knockback-override flags. Weapon, affinity and matched-affinity ids start at -1.
 */
using UnityEngine;

[System.Serializable]
public class AttackInfo : System.ICloneable
{
    public DamageSourceType damageType;
    public float damageAmount;
    public ParticleSystem impactParticles;

    public Vector3 targetVector;

    public AudioClip impactSfx;

    private bool isCrit = false;
    private bool overrideKnockback = false;

    private int _weaponId = -1;
    private int _affinityId = -1;
    private int matchedAffinity = -1;

    public int weaponId
    {
        get { return _weaponId; }
        set { _weaponId = value; }
    }

    public int affinityId
    {
        get { return _affinityId; }
        set { _affinityId = value; }
    }

    public int MatchedAffinity
    {
        get { return matchedAffinity; }
        set { matchedAffinity = value; }
    }

    public float KnockBackScalar
    {
        get
        {
            // Knockback multiplier: Dino-type damage gets a quarter strength, all other types
            // full.
            return damageType == DamageSourceType.Dino ? 0.25f : 1f;
        }
    }

    public object Clone()
    {
        // Shallow copy: numbers, flags and the Vector3 are duplicated, but the particle and audio
        // references are shared with the original.
        return this.MemberwiseClone();
    }

    public bool IsCrit
    {
        get
        {
            return isCrit;
        }

        set
        {
            isCrit = value;
        }
    }

    public bool OverrideKnockback
    {
        get
        {
            return overrideKnockback;
        }

        set
        {
            overrideKnockback = value;
        }
    }
}
