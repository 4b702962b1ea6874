/// <summary>
/// Enemy kill delegate.
/// </summary>
public delegate void EnemyKillDelegate (Enemy target,AttackInfo damage);
