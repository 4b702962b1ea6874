using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves between scenes. A push or pop loads the scene by its SceneRegistry index, plays the
/// SceneTransition effects of the scene going out and of the one coming in, calls the controllers'
/// transition hooks by message, and hands the scene's model to the incoming controller when it
/// registers from Awake. The navigation history and the running transition live on a
/// DontDestroyOnLoad object.
/// </summary>
public static class SceneTransitionManager
{
	public enum Type {
		Push,
		Pop,
	}

	public static event Action<SceneModel> SceneTransitionInFinishedCallback;

	private class Entry
	{
		public SceneRegistry.Scene scene;
		public SceneModel model;
		public bool keepOnHistory;
	}

	private class Host : MonoBehaviour
	{
		public readonly List<Entry> history = new List<Entry>();
		public readonly HashSet<SceneRegistry.Scene> leftOff = new HashSet<SceneRegistry.Scene>();
		public SceneRegistry.Scene currentScene;
		public SceneModel currentModel;
		public SceneControllerBase current;
		public SceneControllerBase incoming;
		public SceneModel incomingModel;
		public bool loading;
		public bool busy;
		public List<WaitObject> waitObjects;
	}

	private static Host host;

	private static Host State {
		get {
			// A destroyed host compares equal to null; its successor starts with a fresh history.
			if (host == null) {
				GameObject go = new GameObject("- SceneTransitionManager");
				GameObject.DontDestroyOnLoad(go);
				host = go.AddComponent<Host>();
			}
			return host;
		}
	}

	public static void PushToScene(SceneRegistry.Scene scene, SceneModel model = null, bool keepOnHistory = true)
	{
		List<Entry> history = State.history;
		// A scene pushed with keepOnHistory false leaves the history once another is pushed over it.
		if (history.Count > 0 && !history[history.Count - 1].keepOnHistory) {
			history.RemoveAt(history.Count - 1);
		}
		history.Add(NewEntry(scene, model, keepOnHistory));
		if (keepOnHistory) {
			State.leftOff.Remove(scene);
		} else {
			State.leftOff.Add(scene);
		}
		Begin(Type.Push);
	}

	/// <summary>
	/// Returns to the scene below the current one. With nothing below, it goes to
	/// AppConfig.defaultScene as the new root (unless already there) and returns false.
	/// </summary>
	public static bool PopScene()
	{
		List<Entry> history = State.history;
		if (history.Count > 1) {
			history.RemoveAt(history.Count - 1);
			Begin(Type.Pop);
			return true;
		}
		if (GetCurrentScene() != AppConfig.defaultScene) {
			history.Clear();
			history.Add(NewEntry(AppConfig.defaultScene, null, true));
			Begin(Type.Pop);
		}
		return false;
	}

	/// <summary>
	/// Unwinds the history to the scene's entry, giving it model when one is passed. A scene not in
	/// the history becomes the new root, kept on the history as it was when last pushed (a logout
	/// pops to the opening scenes, which stay off it).
	/// </summary>
	public static void PopToScene(SceneRegistry.Scene scene, SceneModel model = null)
	{
		List<Entry> history = State.history;
		int index = history.FindLastIndex(e => e.scene == scene);
		if (index < 0) {
			history.Clear();
			history.Add(NewEntry(scene, model, !State.leftOff.Contains(scene)));
		} else {
			history.RemoveRange(index + 1, history.Count - index - 1);
			if (model != null) {
				history[index] = NewEntry(scene, model, history[index].keepOnHistory);
			}
		}
		Begin(Type.Pop);
	}

	/// <summary>
	/// The scene being moved to, already while the old scene runs its out hooks.
	/// </summary>
	public static SceneRegistry.Scene GetCurrentScene()
	{
		return State.currentScene;
	}

	/// <summary>
	/// Index 0 is the current scene, index 1 the one a pop returns to.
	/// </summary>
	public static List<SceneRegistry.Scene> GetNavigationStack()
	{
		List<SceneRegistry.Scene> stack = new List<SceneRegistry.Scene>();
		List<Entry> history = State.history;
		for (int i = history.Count - 1; i >= 0; i--) {
			stack.Add(history[i].scene);
		}
		return stack;
	}

	/// <summary>
	/// Forgets every scene but the current one.
	/// </summary>
	public static void ClearHistory()
	{
		List<Entry> history = State.history;
		if (history.Count > 1) {
			history.RemoveRange(0, history.Count - 1);
		}
	}

	/// <summary>
	/// Loads of the incoming scene add their WaitObject here; null while no transition runs.
	/// </summary>
	public static List<WaitObject> GetTransitionWaitObjects()
	{
		return State.waitObjects;
	}

	/// <summary>
	/// Called from SceneControllerBase.Awake: a controller loaded by a transition becomes the
	/// incoming one and gets its model; any other becomes the current scene's controller.
	/// </summary>
	internal static SceneModel Register(SceneControllerBase controller)
	{
		Host s = State;
		if (s.loading) {
			s.incoming = controller;
			return s.incomingModel;
		}
		s.current = controller;
		return null;
	}

	internal static void TransitionInFinished()
	{
		Action<SceneModel> handler = SceneTransitionInFinishedCallback;
		if (handler != null) {
			handler(State.currentModel ?? new SceneModel { _scene = State.currentScene });
		}
	}

	/// <summary>
	/// Runs a coroutine on the manager's object, which outlives scene changes.
	/// </summary>
	internal static void Run(IEnumerator routine)
	{
		State.StartCoroutine(routine);
	}

	private static Entry NewEntry(SceneRegistry.Scene scene, SceneModel model, bool keepOnHistory)
	{
		if (model == null) {
			model = new SceneModel();
		}
		model._scene = scene;
		return new Entry { scene = scene, model = model, keepOnHistory = keepOnHistory };
	}

	private static void Begin(Type type)
	{
		Host s = State;
		Entry entry = s.history[s.history.Count - 1];
		s.currentScene = entry.scene;
		s.StartCoroutine(Transition(entry, type));
	}

	private static IEnumerator Transition(Entry entry, Type type)
	{
		Host s = State;
		while (s.busy) {
			yield return null;
		}
		s.busy = true;
		s.currentScene = entry.scene;
		UICamera.StartBlockingInput();
		s.waitObjects = new List<WaitObject>();

		SceneControllerBase outgoing = s.current;
		List<SceneTransition> transitions = StartTransitions(outgoing, false, type);
		bool waitForOld = SceneRegistry.WaitForOldSceneBeforeNextLoads(entry.scene);
		if (waitForOld) {
			yield return s.StartCoroutine(PumpAll(transitions));
			EndOutgoing(outgoing);
		}

		int loadingId = LoadingPopupManager.Show(SceneRegistry.ShowLoadingImmediately(entry.scene) ? 0f : SceneRegistry.kDefaultSceneLoadingDelay);
		s.incoming = null;
		s.incomingModel = entry.model;
		s.loading = true;
		AsyncOperation load = Application.LoadLevelAdditiveAsync((int)entry.scene);
		while (load != null && !load.isDone) {
			yield return null;
		}
		s.loading = false;
		LoadingPopupManager.Hide(loadingId);

		s.current = s.incoming;
		s.currentModel = entry.model;
		transitions.AddRange(StartTransitions(s.current, true, type));
		yield return s.StartCoroutine(PumpAll(transitions));
		if (!waitForOld) {
			EndOutgoing(outgoing);
		}

		s.waitObjects = null;
		UICamera.StopBlockingInput();
		s.busy = false;
		// A scene without a controller (none registered during the load) still finishes coming in.
		if (s.current != null) {
			s.current.gameObject.SendMessage("OnEndTransitionIn", SendMessageOptions.DontRequireReceiver);
		} else {
			TransitionInFinished();
		}
	}

	private static List<SceneTransition> StartTransitions(SceneControllerBase controller, bool incoming, Type type)
	{
		List<SceneTransition> transitions = new List<SceneTransition>();
		if (controller == null) {
			return transitions;
		}
		string direction = incoming ? "In" : "Out";
		controller.gameObject.SendMessage("OnPrepareTransition" + direction, type, SendMessageOptions.DontRequireReceiver);
		foreach (SceneTransition transition in controller.transform.root.GetComponentsInChildren<SceneTransition>(true)) {
			if (transition.Plays(incoming, type)) {
				transition.Setup(incoming);
				transition.PrepareTransition();
				transitions.Add(transition);
			}
		}
		controller.gameObject.SendMessage("OnBeginTransition" + direction, SendMessageOptions.DontRequireReceiver);
		foreach (SceneTransition transition in transitions) {
			transition.BeginTransition();
		}
		return transitions;
	}

	private static IEnumerator PumpAll(List<SceneTransition> transitions)
	{
		while (true) {
			bool done = true;
			foreach (SceneTransition transition in transitions) {
				if (transition != null && !transition.done) {
					transition.Pump();
					done &= transition.done;
				}
			}
			if (done) {
				yield break;
			}
			yield return null;
		}
	}

	private static void EndOutgoing(SceneControllerBase outgoing)
	{
		if (outgoing != null) {
			outgoing.gameObject.SendMessage("OnEndTransitionOut", SendMessageOptions.DontRequireReceiver);
			UnityEngine.Object.Destroy(outgoing.transform.root.gameObject);
		}
	}
}
