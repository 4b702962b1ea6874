namespace FSM
{
	/// <summary>
	/// How a transition compares a measured value with its set value(s).
	/// </summary>
	public enum TransitionComparison
	{
		EqualTo,
		NotEqual,
		LessThan,
		LessOrEqual,
		GreaterThan,
		GreaterOrEqual,
		Between
	}
}
