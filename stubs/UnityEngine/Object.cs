// Plain stand-in of the Unity engine: Object, the base of engine objects (Unity's null rule, Instantiate, Destroy, lookups).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		static readonly List<Object> pendingDestroy = new List<Object>();

		int id = ++lastId;
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return id; }

		// A destroyed object compares equal to null and is false as a bool, as in Unity.
		static bool Dead(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool deadA = Dead(a), deadB = Dead(b);
			return deadA || deadB ? deadA && deadB : (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object other) { return (other == null || other is Object) && this == (Object)other; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return Dead(this) ? "null" : name + " (" + GetType().FullName + ")"; }

		/// <summary>Destroys the object at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (!Dead(obj)) {
				pendingDestroy.Add(obj);
			}
		}

		public static void DestroyImmediate(Object obj) { DestroyNow(obj); }

		/// <summary>Keeps the object's root through non-additive level loads; the game loads levels additively only.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		/// <summary>First component of the type on an object of an active hierarchy, or null.</summary>
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in GameObject.all) {
				if (go.activeInHierarchy) {
					Component c = go.GetComponent(type);
					if (c != null) {
						return c;
					}
				}
			}
			return null;
		}

		/// <summary>Every component of the type on the objects of an active hierarchy.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in GameObject.all) {
				if (go.activeInHierarchy) {
					found.AddRange(go.components.FindAll(c => type.IsInstanceOfType(c)));
				}
			}
			return found.ToArray();
		}

		/// <summary>
		/// Clones a GameObject's hierarchy (or a component's, returning the matching component), or copies any
		/// other object. The clone is named "X(Clone)"; its behaviours are awoken as Unity does.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			if (Dead(original)) {
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject go = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (go == null) {
				// Anything that is neither a GameObject nor a component gets only a shallow member
				// copy here, so a list or array field ends up shared by the original and the
				// clone, unlike Unity, which copies the object's serialized fields into the clone.
				Object copy = (Object)original.MemberwiseClone();
				copy.id = ++lastId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject root = Cloner.CopyTree(go, null, map);
			root.name = go.name + "(Clone)";
			root.transform.localPosition = go.transform.position;
			root.transform.localRotation = go.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					Cloner.CopyFields(pair.Key, pair.Value, map);
				}
			}
			if (root.activeInHierarchy) {
				root.RefreshTree();
			}
			return map[original];
		}

		internal static void DestroyPending()
		{
			Object[] batch = pendingDestroy.ToArray();
			pendingDestroy.Clear();
			foreach (Object obj in batch) {
				DestroyNow(obj);
			}
		}

		internal static void ClearPending() { pendingDestroy.Clear(); }

		internal static void DestroyNow(Object obj)
		{
			if (Dead(obj)) {
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null) {
				if (go.destroying) {
					return;
				}
				List<GameObject> tree = go.Subtree(true);
				foreach (GameObject g in tree) {
					g.destroying = true;
				}
				foreach (GameObject g in tree) {
					foreach (Component c in g.components.ToArray()) {
						c.Teardown();
					}
				}
				Transform parent = go.transform.parentField;
				if ((object)parent != null) {
					parent.children.Remove(go.transform);
				}
				foreach (GameObject g in tree) {
					foreach (Component c in g.components) {
						c.Release();
					}
					g.destroyed = true;
				}
				GameObject.all.RemoveAll(g => g.destroyed);
			} else if (obj is Transform) {
				Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject instead.");
			} else if (obj is Component) {
				Component c = (Component)obj;
				c.Teardown();
				c.Release();
				if ((object)c.gameObject != null) {
					c.gameObject.components.Remove(c);
				}
			} else {
				obj.destroyed = true;
			}
		}
	}

	/// <summary>Copying of a GameObject hierarchy for Instantiate, with Unity's serialization rules.</summary>
	static class Cloner
	{
		static readonly object Skip = new object();

		internal static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name);
			copy.layer = original.layer;
			copy.tag = original.tag;
			copy.activeSelfField = original.activeSelfField;
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			if (parent != null) {
				copy.transform.parentField = parent;
				parent.children.Add(copy.transform);
			}
			foreach (Component c in original.components) {
				if (!(c is Transform)) {
					var k = (Component)Activator.CreateInstance(c.GetType(), true);
					if (c is Behaviour) {
						((Behaviour)k).enabledField = ((Behaviour)c).enabledField;
					}
					copy.Attach(k);
					map[c] = k;
				}
			}
			foreach (Transform child in original.transform.children) {
				CopyTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		/// <summary>
		/// Copies the fields Unity would serialize: all fields of engine components; public or [SerializeField]
		/// fields of the game's own classes. References into the cloned hierarchy are pointed at the clones.
		/// </summary>
		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(Component)
				&& t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType) {
				bool engine = t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!engine && (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))) {
						continue;
					}
					object value = Copy(f.GetValue(from), map, engine ? -1 : depth);
					if (value != Skip) {
						f.SetValue(to, value);
					}
				}
			}
		}

		static object Copy(object value, Dictionary<Object, Object> map, int depth)
		{
			Object o = value as Object;
			if ((object)o != null) {
				Object clone;
				return map.TryGetValue(o, out clone) ? clone : o;
			}
			if (value == null || depth < 0 || value is string || value.GetType().IsValueType) {
				return value;
			}
			if (depth > 7) {
				return Skip;
			}
			Type type = value.GetType();
			if (type.IsArray && type.GetArrayRank() == 1) {
				var from = (Array)value;
				Array to = Array.CreateInstance(type.GetElementType(), from.Length);
				for (int i = 0; i < from.Length; i++) {
					object item = Copy(from.GetValue(i), map, depth + 1);
					to.SetValue(item == Skip ? null : item, i);
				}
				return to;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				var to = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) {
					object copy = Copy(item, map, depth + 1);
					to.Add(copy == Skip ? null : copy);
				}
				return to;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type)
				&& type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) {
				object to = Activator.CreateInstance(type, true);
				CopyFields(value, to, map, depth + 1);
				return to;
			}
			return Skip;
		}
	}
}
