/// <summary>
/// Player proximity.
/// </summary>
public enum PlayerProximity
{
	/// <summary>
	/// Side of a distance test against the player.
	/// </summary>
	CloserThan,
	FartherThan
}
