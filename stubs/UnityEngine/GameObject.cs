// Plain stand-in of the Unity engine: GameObject (components, active state, lookups, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		/// <summary>Every live GameObject, in creation order (asset placeholders included, flagged isAsset).</summary>
		internal static readonly List<GameObject> all = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();
		readonly Transform tf;
		internal bool activeSelfField = true, isAsset, destroying;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			tf = new Transform();
			Attach(tf);
			all.Add(this);
		}

		public Transform transform { get { return tf; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return activeSelfField; } }

		/// <summary>Active itself and all its parents, and part of the scene (not an asset).</summary>
		public bool activeInHierarchy { get { return !destroyed && ActiveChain(true); } }

		internal bool ActiveChain(bool inScene)
		{
			Transform t = tf;
			for (; t.parentField != null; t = t.parentField) {
				if (!t.gameObject.activeSelfField) {
					return false;
				}
			}
			return t.gameObject.activeSelfField && !(inScene && t.gameObject.isAsset);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SetActive(bool value)
		{
			if (activeSelfField != value && !destroyed) {
				ChangeHierarchy(() => activeSelfField = value);
			}
		}

		/// <summary>
		/// Runs a change to the hierarchy and then sends Awake/OnEnable/OnDisable to the components of every
		/// object below this one whose activeInHierarchy changed; deactivated objects lose their coroutines.
		/// </summary>
		internal void ChangeHierarchy(Action change)
		{
			List<GameObject> tree = Subtree(true);
			var before = new bool[tree.Count];
			for (int i = 0; i < tree.Count; i++) {
				before[i] = tree[i].activeInHierarchy;
			}
			change();
			for (int i = 0; i < tree.Count; i++) {
				GameObject g = tree[i];
				if (!g.destroyed && g.activeInHierarchy != before[i]) {
					foreach (Component c in g.components.ToArray()) {
						c.Refresh();
					}
					if (before[i]) {
						Scheduler.StopAll(g);
					}
				}
			}
		}

		internal void RefreshTree()
		{
			foreach (GameObject g in Subtree(false)) {
				foreach (Component c in g.components.ToArray()) {
					c.Refresh();
				}
			}
		}

		/// <summary>This object and its descendants, parents first.</summary>
		internal List<GameObject> Subtree(bool includeInactive)
		{
			var list = new List<GameObject>();
			Collect(tf, includeInactive, list);
			return list;
		}

		static void Collect(Transform t, bool includeInactive, List<GameObject> list)
		{
			if (!includeInactive && !t.gameObject.ActiveChain(false)) {
				return;
			}
			list.Add(t.gameObject);
			foreach (Transform child in t.children) {
				Collect(child, includeInactive, list);
			}
		}

		internal void Attach(Component c)
		{
			c.gameObjectField = this;
			components.Add(c);
			if (c is MonoBehaviour) {
				MonoBehaviour.all.Add((MonoBehaviour)c);
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>
		/// Adds the component, and first the components its [RequireComponent]s name that are missing (a
		/// requirement back on a type being added is already met). When the object is active, each new
		/// component then gets Awake and OnEnable, in the order added.
		/// </summary>
		public Component AddComponent(Type componentType)
		{
			var added = new List<Component>();
			Component c = Add(componentType, added, new List<Type>());
			if (activeInHierarchy) {
				foreach (Component a in added) {
					a.Refresh();
				}
			}
			return c;
		}

		Component Add(Type type, List<Component> added, List<Type> adding)
		{
			adding.Add(type);
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(required.type) == null && !adding.Exists(t => required.type.IsAssignableFrom(t))) {
					Add(required.type, added, adding);
				}
			}
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			added.Add(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c)) {
					return c;
				}
			}
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components) {
				if (c.GetType().Name == type) {
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) {
				if (c is T) {
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in components) {
				if (c is T) {
					list.Add((T)(object)c);
				}
			}
			return list.ToArray();
		}

		/// <summary>First T on this object or a descendant, depth first, active objects only.</summary>
		public T GetComponentInChildren<T>()
		{
			foreach (GameObject g in Subtree(false)) {
				T found = g.GetComponent<T>();
				if (found != null) {
					return found;
				}
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			foreach (GameObject g in Subtree(includeInactive)) {
				list.AddRange(g.GetComponents<T>());
			}
			return list.ToArray();
		}

		public void SendMessage(string methodName) { Send(methodName, false, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Send(methodName, true, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, false, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, true, value, options); }

		/// <summary>Calls the named method (any access level) on every script of this object, if it is active.</summary>
		void Send(string methodName, bool hasValue, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in activeInHierarchy ? components.ToArray() : new Component[0]) {
				if (c is MonoBehaviour && !c.destroyed) {
					received |= Messages.Send((MonoBehaviour)c, methodName, hasValue ? new[] { value } : null);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>An active object by name, or by path "a/b/c" (a leading '/' anchors it at a root).</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split('/');
			foreach (GameObject g in all) {
				if (!g.activeInHierarchy) {
					continue;
				}
				Transform t = g.transform;
				int i = path.Length - 1;
				while (i >= 0 && t != null && t.name == path[i]) {
					t = t.parentField;
					i--;
				}
				if (i < 0 && (!name.StartsWith("/") || t == null)) {
					return g;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return all.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}
}
