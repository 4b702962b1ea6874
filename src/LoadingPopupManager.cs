using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The loading spinner. Show returns an id and, after loadingDelay seconds while that id is still
/// shown, loads the spinner scene, whose LoadingPopupManager component becomes the shown instance;
/// the spinner goes when the last id is hidden. Hiding an unknown id does nothing.
/// </summary>
public class LoadingPopupManager : MonoBehaviour
{
	public UILabel label;

	private static readonly List<int> ids = new List<int>();
	private static int lastId;
	private static string shownText = string.Empty;
	private static LoadingPopupManager instance;

	public static int Show(float loadingDelay = SceneRegistry.kDefaultSceneLoadingDelay, string text = "")
	{
		int id = ++lastId;
		ids.Add(id);
		shownText = text;
		SceneTransitionManager.Run(Display(id, loadingDelay));
		return id;
	}

	public static void Hide(int id)
	{
		ids.Remove(id);
		if (ids.Count == 0 && instance != null) {
			Destroy(instance.transform.root.gameObject);
			instance = null;
		}
	}

	private static IEnumerator Display(int id, float loadingDelay)
	{
		// Real time, so that a paused game still shows the spinner.
		float showAt = Time.realtimeSinceStartup + loadingDelay;
		while (Time.realtimeSinceStartup < showAt) {
			yield return null;
		}
		if (ids.Contains(id) && instance == null) {
			Application.LoadLevelAdditive((int)SceneRegistry.Scene.LoadingPopupScene);
		}
	}

	private void Awake()
	{
		if (ids.Count == 0 || instance != null) {
			Destroy(transform.root.gameObject);
			return;
		}
		instance = this;
		if (label != null) {
			label.text = shownText;
		}
	}
}
