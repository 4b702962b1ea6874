// Small stand-in of NGUI: NGUITools helpers and RealTime.
using UnityEngine;

public static class NGUITools {
	static AudioSource mSource;

	public static float soundVolume = 1f;

	/// <summary>Instantiates the prefab under the parent with a reset local transform and the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		Attach(parent, go);
		return go;
	}

	/// <summary>Adds a child object holding a new widget drawn above the parent's other widgets.</summary>
	public static T AddWidget<T>(GameObject parent) where T : UIWidget {
		int depth = -1;
		foreach (UIWidget w in parent.GetComponentsInChildren<UIWidget>(true)) {
			if (w.depth > depth) depth = w.depth;
		}
		GameObject go = new GameObject(typeof(T).Name);
		Attach(parent, go);
		T widget = go.AddComponent<T>();
		widget.depth = depth + 1;
		return widget;
	}

	static void Attach(GameObject parent, GameObject go) {
		if (parent == null) return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	/// <summary>Plays the clip once at soundVolume; null when there is no clip or the volume is off.</summary>
	public static AudioSource PlaySound(AudioClip clip) {
		if (clip == null || soundVolume <= 0.01f) return null;
		if (mSource == null) {
			GameObject go = new GameObject("NGUI Sound");
			UnityEngine.Object.DontDestroyOnLoad(go);
			mSource = go.AddComponent<AudioSource>();
		}
		mSource.volume = soundVolume;
		mSource.PlayOneShot(clip);
		return mSource;
	}

	public static void SetActive(GameObject go, bool state) {
		if (go != null) go.SetActive(state);
	}
}

public static class RealTime {
	/// <summary>Seconds since start, not affected by the time scale.</summary>
	public static float time { get { return Time.realtimeSinceStartup; } }

	/// <summary>The frame's length, not affected by the time scale.</summary>
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
