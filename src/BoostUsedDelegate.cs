/// <summary>
/// Boost used delegate.
/// </summary>
public delegate void BoostUsedDelegate ();
