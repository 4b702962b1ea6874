/// <summary>
/// Enemy states as single bits for combining with OR. All sets the low sixteen bits, and NotSet
/// (-1) sets every bit.
/// </summary>
public enum EnemyActionState
{
	None 			= 0x00000000,
	SlideLeft		= 0x00000001,
	SlideRight 	    = 0x00000002,
	Jump 			= 0x00000004,
	Dead 			= 0x00000008,
	AltForm 		= 0x00000010,
	RobotForm 		= 0x00000020,
	GotHit 			= 0x00000040,
	Transforming 	= 0x00000080,
	AttackShoot 	= 0x00000100,
	AttackSwipe		= 0x00000200,
	All 			= 0x0000FFFF,
	NotSet			= -1,
}
