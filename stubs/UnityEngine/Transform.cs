// Plain stand-in of the Unity engine: Transform (hierarchy and position/rotation/scale, local and world).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		public Vector3 position {
			get { return parentField == null ? localPos : parentField.TransformPoint(localPos); }
			set { localPos = parentField == null ? value : parentField.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentField == null ? localRot : parentField.rotation * localRot; }
			set { value = Quaternion.Normalize(value); localRot = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Read-only in this stub, unlike Unity, where forward and right can also be set to turn
		/// the transform.
		/// </summary>
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		Vector3 LossyScale { get { return parentField == null ? localScl : Vector3.Scale(parentField.LossyScale, localScl); } }

		/// <summary>Setting the parent keeps the world position, rotation and (roughly) scale, as Unity's parent setter does.</summary>
		public Transform parent {
			get { return parentField; }
			set {
				if ((object)value == parentField) {
					return;
				}
				for (Transform t = value; t != null; t = t.parentField) {
					if (t == this) {
						Debug.LogError("Cannot make " + name + " a child of its own descendant.");
						return;
					}
				}
				Vector3 worldPos = position, worldScale = LossyScale;
				Quaternion worldRot = rotation;
				gameObject.ChangeHierarchy(() => {
					if (parentField != null) {
						parentField.children.Remove(this);
					}
					parentField = value;
					if (value != null) {
						value.children.Add(this);
					}
					position = worldPos;
					rotation = worldRot;
					Vector3 ps = value == null ? Vector3.one : value.LossyScale;
					localScl = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
				});
			}
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Transform root {
			get {
				Transform t = this;
				while (t.parentField != null) {
					t = t.parentField;
				}
				return t;
			}
		}

		public int childCount { get { return children.Count; } }
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, unlike Unity,
		/// which throws its own exception saying the child is out of bounds.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>Descendant by name or path "a/b".</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/')) {
				t = t.children.Find(c => c.name == part);
				if (t == null) {
					return null;
				}
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		/// <summary>The children (a snapshot, so the loop may re-parent or destroy them).</summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) {
				rotation = Quaternion.LookRotation(d, Vector3.up);
			}
		}

		/// <summary>Turns by angle degrees about the axis in local space.</summary>

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPos + localRot * Vector3.Scale(localScl, p);
			return parentField == null ? v : parentField.TransformPoint(v);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentField != null) {
				p = parentField.InverseTransformPoint(p);
			}
			Vector3 v = Quaternion.Inverse(localRot) * (p - localPos);
			return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
		}
	}
}
