/// <summary>
/// Which of the current form's weapons a move step uses: none, melee, the server-tuned primary
/// ranged weapon, or the other (secondary) ranged weapon.
/// </summary>
public enum WeaponChoice
{
	NoFire,
	Melee,
	RangedCMS,
	RangedOther
}
