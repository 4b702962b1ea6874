/// <summary>
/// Callback taking the integer id of a state being entered.
/// </summary>
public delegate void EnterStateDelegate(int state);
