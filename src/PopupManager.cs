using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stack of popups over the current scene, newest on top. Show makes the model current, then
/// loads its popup scene additively; the popup's controller takes the model when it awakes. Popups
/// stay open across scene changes until hidden.
/// Not static, so that PopupController.PopupManager can derive from it.
/// </summary>
public class PopupManager
{
	private class Entry
	{
		public PopupController.Model model;
		public PopupController controller;
		public bool loaded;
	}

	private static readonly List<Entry> popups = new List<Entry>();

	protected PopupManager()
	{
	}

	public static int PopupCount {
		get { return popups.Count; }
	}

	public static PopupController.Model CurrentPopupDM {
		get { return popups.Count > 0 ? popups[popups.Count - 1].model : null; }
	}

	public static void Show(PopupController.Model model)
	{
		popups.Add(new Entry { model = model });
		Singleton<TF2Analytics>.Instance.PopupDisplayed(model.scene.ToString(), ((int)model.scene).ToString(), model.GetAnalyticsInfo());
		Application.LoadLevelAdditive((int)model.scene);
	}

	/// <summary>
	/// Closes the newest popup showing model.
	/// </summary>
	public static void Hide(PopupController.Model model)
	{
		int index = popups.FindLastIndex(e => e.model == model);
		if (index < 0) {
			return;
		}
		PopupController controller = popups[index].controller;
		popups.RemoveAt(index);
		if (controller != null) {
			Object.Destroy(controller.transform.root.gameObject);
		}
	}

	public static void HideAllPopups()
	{
		while (popups.Count > 0) {
			Hide(CurrentPopupDM);
		}
	}

	/// <summary>
	/// Gives a loaded popup controller the oldest model still waiting for its scene. A popup hidden
	/// before its scene loaded is removed.
	/// </summary>
	internal static PopupController.Model Register(PopupController controller)
	{
		Entry entry = popups.Find(e => !e.loaded);
		if (entry == null) {
			Object.Destroy(controller.transform.root.gameObject);
			return null;
		}
		entry.loaded = true;
		entry.controller = controller;
		return entry.model;
	}
}
