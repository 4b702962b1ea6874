using UnityEngine;

/// <summary>
/// This class can be upgraded as we wish. It encapsulates bosses that are not a flyer or a grounder or a dropper
/// </summary>
public class EnemyBoss : Enemy
{
	// Take no damage if invulnerable.
	public bool invulnerable;
	
	/// <summary>
	/// While invulnerable all damage is dropped before the base class sees it.
	/// </summary>
	public override void TakeDamage(AttackInfo damage)
	{
		if (invulnerable)
		{
			return;
		}
		
		// Take damage as normal if not invulnerable.
		base.TakeDamage(damage);
	}

    public override AudioClip GetMusicClip()
    {
        // Throws when enemyAudioOverride is not a BossAudio, since the cast yields null.
        return (enemyAudioOverride as BossAudio).BossMusicClip;
    }
}
