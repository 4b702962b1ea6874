using UnityEngine;

public class SingletonManager {
	private static GameObject instance = null;

	/// <summary>
	/// Get the Singleton Manager instance. If it doesn't exist then one is created.
	/// </summary>
	/// <value>The instance.</value>
	public static GameObject Instance {
		get {
			// Unity treats a destroyed GameObject as null here, so a fresh one gets created.
			if (instance == null) {
				instance = new GameObject("- SingletonManager");
				UnityEngine.Object.DontDestroyOnLoad(instance);
			}
			return instance;
		}
	}
}
