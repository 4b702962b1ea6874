/// <summary>
/// Parameterless callback signalling that a mission has ended.
/// </summary>
public delegate void MissionEndDelegate();
