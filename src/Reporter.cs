/// <summary>
/// This interface is used to declare a reporter.
/// </summary>
public interface Reporter	
{
	/// <summary>
	/// Sends one text message to whoever is listening.
	/// </summary>
	void Say(string what);
}
