using UnityEngine;

/// <summary>
/// Slims down the Enemy class to just things that fliers can do. Could probably be refined further.
/// </summary>
public class EnemyFlyer : Enemy
{
    public float shotDownDamage;
	public string shotDownMoveSequence;
	float flyingDamageTotal;
	
	public override void TakeDamage(AttackInfo damage)
	{
	
		// With no shot-down sequence, or once it is playing, damage is applied normally; until
		// then hits only add to a total.
		if (string.IsNullOrEmpty(shotDownMoveSequence) || mover.GetCurrentMoveSequenceName() == shotDownMoveSequence)
		{
			base.TakeDamage(damage);
		}
		else
		{
			flyingDamageTotal+=damage.damageAmount;
			// The total must strictly exceed shotDownDamage, e.g. with 100 two hits of 50 are not
			// enough, a third one is.
			if (flyingDamageTotal > shotDownDamage)
			{
				mover.Go( GetMoveSequenceIndex( shotDownMoveSequence ));
				// Resetting the total means a later return to flight needs the full amount again.
				flyingDamageTotal = 0;
			}
		}
	}
}
