/// <summary>
/// Player attack dt
/// </summary>
public delegate void PlayerAttackDelegate (AttackType attackType);
