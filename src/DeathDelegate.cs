/// <summary>
/// Death delegate.
/// </summary>
public delegate void DeathDelegate ();
