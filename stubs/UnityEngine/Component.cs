// Plain stand-in of the Unity engine: Component and Behaviour (the parts attached to a GameObject).
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObjectField;

		public GameObject gameObject { get { return gameObjectField; } }
		public Transform transform { get { return (object)gameObjectField == null ? null : gameObjectField.transform; } }

		public override string name {
			get { return (object)gameObjectField == null ? base.name : gameObjectField.name; }
			set { if ((object)gameObjectField == null) base.name = value; else gameObjectField.name = value; }
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public Component GetComponent(System.Type type) { return gameObjectField.GetComponent(type); }
		public Component GetComponent(string type) { return gameObjectField.GetComponent(type); }
		public T GetComponent<T>() { return gameObjectField.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObjectField.GetComponentInChildren<T>(); }
		public T[] GetComponents<T>() { return gameObjectField.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObjectField.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { gameObjectField.SendMessage(methodName); }

		/// <summary>Brings the messages up to date with the active/enabled state (scripts only).</summary>
		internal virtual void Refresh() { }

		/// <summary>First half of destruction: the messages (OnDisable, OnDestroy).</summary>
		internal virtual void Teardown() { }

		/// <summary>Second half of destruction: the component is dead.</summary>
		internal virtual void Release() { destroyed = true; }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;

		/// <summary>Enabling or disabling sends OnEnable/OnDisable when the object is active.</summary>
		public bool enabled {
			get { return enabledField; }
			set {
				if (enabledField != value) {
					enabledField = value;
					Refresh();
				}
			}
		}
	}
}
