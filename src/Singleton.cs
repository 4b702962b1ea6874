using UnityEngine;

/// <summary>
/// Base of the game's single-instance components. The instance is the one already loaded in a scene,
/// or else a new component on the SingletonManager object, which lives across scene loads.
/// Subclasses declare their own Awake, so this base declares none.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance {
		get {
			// A destroyed component compares equal to null, so a fresh one is found or made.
			if (instance == null) {
				instance = (T)Object.FindObjectOfType(typeof(T));
				if (instance == null) {
					instance = SingletonManager.Instance.AddComponent<T>();
				}
			}
			return instance;
		}
	}

	/// <summary>
	/// Makes sure the instance exists.
	/// </summary>
	public static void Instantiate()
	{
		T unused = Instance;
	}
}
