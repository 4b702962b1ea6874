using UnityEngine;

/// <summary>
/// Started with the other singletons at launch; nothing is queued on it yet.
/// </summary>
public class WorkQueue : Singleton<WorkQueue>
{
}
