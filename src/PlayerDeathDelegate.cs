/// <summary>
/// Callback for player death that receives the AttackInfo.
/// </summary>
public delegate void PlayerDeathDelegate (AttackInfo damage);
