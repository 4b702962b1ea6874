/// <summary>
/// Parameterless callback signalling that a mission has timed out.
/// </summary>
public delegate void MissionTimeoutDelegate();
