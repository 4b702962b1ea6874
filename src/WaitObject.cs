/// <summary>
/// Completion flag of an asynchronous load that a scene transition waits on.
/// </summary>
public class WaitObject
{
	public bool Complete;
}
