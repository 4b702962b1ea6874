using UnityEngine;

/// <summary>
/// UI settings shared by the screens, on an object of a UI scene.
/// </summary>
public class SharedUIGlobals : MonoBehaviour
{
	public AudioClip defaultButtonPressSound;

	private static SharedUIGlobals instance;

	public static SharedUIGlobals Instance {
		get { return FindInstance(); }
	}

	/// <summary>
	/// The loaded instance, or null; none is created.
	/// </summary>
	public static SharedUIGlobals FindInstance()
	{
		if (instance == null) {
			instance = (SharedUIGlobals)Object.FindObjectOfType(typeof(SharedUIGlobals));
		}
		return instance;
	}
}
