// Plain stand-in of the Facebook SDK: they keep what they are given and answer not available where asked. Init completes,
// nobody is logged in, a login is cancelled, Graph calls and app requests answer "not logged in". Callbacks run at once.
using System.Collections.Generic;

public delegate void InitDelegate();

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public FBResult(string text, string error = null)
	{
		Text = text;
		Error = error;
	}

	public string Error { get; private set; }
	public string Text { get; private set; }
}

public static class FB
{
	public static bool IsLoggedIn { get { return false; } }
	public static string AccessToken { get { return string.Empty; } }
	public static string UserId { get { return string.Empty; } }

	public static void Init(InitDelegate onInitComplete)
	{
		if (onInitComplete != null) onInitComplete();
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		if (callback != null) callback(new FBResult(string.Empty, "cancelled"));
	}

	public static void Logout()
	{
	}

	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData = null)
	{
		if (callback != null) callback(new FBResult(string.Empty, "not logged in"));
	}

	public static void AppRequest(string message, string[] to = null, string filters = "", string[] excludeIds = null, int? maxRecipients = null,
		string data = "", string title = "", FacebookDelegate callback = null)
	{
		if (callback != null) callback(new FBResult(string.Empty, "not logged in"));
	}
}

namespace Facebook
{
	public enum HttpMethod { GET }
}

namespace Facebook.MiniJSON
{
	/// <summary>Only imported by the game; a type keeps the namespace visible to other assemblies.</summary>
	internal static class NamespaceMarker { }
}
