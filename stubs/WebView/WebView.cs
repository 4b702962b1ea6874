// Plain stand-in of the web view plug-in and its NGUI wrapper: they keep what they are given and answer not available where
// asked. No page is loaded; the url observer and the override flag are kept.
using UnityEngine;

public static class WebView
{
	public static GameObject URLObserver { get; private set; }
	public static string URLObserverMethod { get; private set; }

	/// <summary>True when the game handles the last url itself.</summary>
	public static bool URLOverridden { get; private set; }

	public static void SetURLObserver(GameObject observer, string method) { URLObserver = observer; URLObserverMethod = method; }

	public static void SetStartObserver(GameObject observer, string method) { }

	public static void SetFinishObserver(GameObject observer, string method) { }

	public static void OverrideURL(bool overrideUrl) { URLOverridden = overrideUrl; }
}

/// <summary>
/// The wrapper. The game names it both without namespace (GameActionWebView derives from it; News and web view popups hold it
/// in fields) and as UI.Webview.WebView_NGUI, so the global class carries the behaviour and the namespaced one derives from it:
/// every field or lookup of the global type then accepts either.
/// </summary>
public class WebView_NGUI : MonoBehaviour
{
	public string Url { get; private set; }

	void Start()
	{
		OnStart();
	}

	protected virtual void OnStart()
	{
	}

	public void SetUrl(string url)
	{
		Url = url;
		Debug.Log("Web view stand-in: " + url + " is not shown");
	}
}

namespace UI.Webview
{
	public class WebView_NGUI : global::WebView_NGUI
	{
	}
}
