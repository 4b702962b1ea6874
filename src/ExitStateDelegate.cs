/// <summary>
/// Callback taking the integer id of a state being exited.
/// </summary>
public delegate void ExitStateDelegate(int state);
