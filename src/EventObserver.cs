/*
 * Each Add and Remove pair combines a handler into, or takes it out of, its own private multicast
 * field with += and -=. Each raiser passes that field and its arguments to
 * Utilities.SafelyExecuteMultiCastDelegateUsingReflection. Removing a handler that was never added
 * leaves the field unchanged. A handler added twice appears twice in the invocation list and needs
 * two removals.
 */
using UnityEngine;

/// <summary>
/// In-game event bus: listeners add and remove themselves per event, and the raisers call every
/// listener in turn. A throwing listener is logged and the others still run.
/// </summary>
public class EventObserver : Singleton<EventObserver>
{
	PlayerAttackDelegate playerAttack;
	EnemyKillDelegate enemyKill;
	PlayerDeathDelegate playerDeath;
	SparkCollectedDelegate sparkCollected;
	BoostUsedDelegate boostUsed;
	MissionEndDelegate missionEnd;

	/// <summary>
	/// Handlers are held strongly, so a destroyed listener that never calls its Remove method stays
	/// in the invocation list.
	/// </summary>
	public void AddPlayerAttackDelegate(PlayerAttackDelegate d) { playerAttack += d; }
	public void RemovePlayerAttackDelegate(PlayerAttackDelegate d) { playerAttack -= d; }
	public void AddEnemyKillDelegate(EnemyKillDelegate d) { enemyKill += d; }
	public void RemoveEnemyKillDelegate(EnemyKillDelegate d) { enemyKill -= d; }
	public void AddPlayerDeathDelegate(PlayerDeathDelegate d) { playerDeath += d; }
	public void RemovePlayerDeathDelegate(PlayerDeathDelegate d) { playerDeath -= d; }
	public void AddSparkCollectedDelegate(SparkCollectedDelegate d) { sparkCollected += d; }
	public void RemoveSparkCollectedDelegate(SparkCollectedDelegate d) { sparkCollected -= d; }
	public void AddBoostUsedDelegate(BoostUsedDelegate d) { boostUsed += d; }
	public void RemoveBoostUsedDelegate(BoostUsedDelegate d) { boostUsed -= d; }
	public void AddMissionEndDelegate(MissionEndDelegate d) { missionEnd += d; }
	public void RemoveMissionEndDelegate(MissionEndDelegate d) { missionEnd -= d; }

	public void PlayerAttacked(AttackType attackType)
	{
		Utilities.SafelyExecuteMultiCastDelegateUsingReflection(playerAttack, attackType);
	}

	public void EnemyKilled(Enemy target, AttackInfo damage)
	{
		// Each handler receives the killed enemy first and the hit that killed it second.
		Utilities.SafelyExecuteMultiCastDelegateUsingReflection(enemyKill, target, damage);
	}

	public void PlayerDied(AttackInfo damage)
	{
		Utilities.SafelyExecuteMultiCastDelegateUsingReflection(playerDeath, damage);
	}

	public void SparkCollected(Collectible spark)
	{
		Utilities.SafelyExecuteMultiCastDelegateUsingReflection(sparkCollected, spark);
	}

	public void MissionEnded()
	{
		Utilities.SafelyExecuteMultiCastDelegateUsingReflection(missionEnd);
	}
}
