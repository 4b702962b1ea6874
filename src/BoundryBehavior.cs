/// <summary>
/// Boundry behavior.
/// </summary>
public enum BoundryBehavior
{
	/// <summary>
	/// What a sequence does when it reaches its end.
	/// </summary>
	Loop,
	Stop,
	NextRandom,
	Reset,
	Next,
	StateMachineStop
}
