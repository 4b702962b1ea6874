/// <summary>
/// Raised when a tumble ends.
/// </summary>
public delegate void TumbleDelegate();
