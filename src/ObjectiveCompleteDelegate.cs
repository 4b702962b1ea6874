/// <summary>
/// Parameterless callback signalling that an objective is complete.
/// </summary>
public delegate void ObjectiveCompleteDelegate();
