// Plain stand-in of the Unity engine: rendering, physics, audio, animation, particles, input and settings as plain data holders (no simulation).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// ---- Rendering ----

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
		public Vector2 mainTextureOffset { get; set; }
		/// <summary>
		/// Unity's SetColor("_Color", c) also changes color; these setters store nothing, so every
		/// property keeps its value.
		/// </summary>
		public void SetColor(string propertyName, Color color) { }
		public void SetFloat(string propertyName, float value) { }
		public void SetTexture(string propertyName, Texture texture) { }
	}

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class RenderTexture : Texture { }

	public class Mesh : Object
	{
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector2[] uv1 { get; set; } = new Vector2[0];
		public Bounds bounds { get; set; }
	}

	public class MeshFilter : Component
	{
		Mesh meshField;
		public Mesh mesh { get { return meshField ?? (meshField = new Mesh()); } }
	}

	public class Renderer : Component
	{
		Material materialField;
		public int lightmapIndex { get; set; } = -1;
		public Material material { get { return materialField ?? (materialField = new Material()); } }
		public Material[] materials { get { return new[] { material }; } }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
	}

	public class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
	}

	public enum DepthTextureMode { None = 0, Depth = 1 }

	/// <summary>A perspective camera over the whole screen; the conversions are plain projection maths.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float orthographicSize { get; set; } = 5f;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public DepthTextureMode depthTextureMode { get; set; }
		public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
		public int pixelHeight { get { return (int)(Screen.height * rect.height); } }

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.all) {
					if (go.tag == "MainCamera" && go.activeInHierarchy) {
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) {
							return c;
						}
					}
				}
				return null;
			}
		}

		float HalfHeightAt(float depth) { return depth * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		/// <summary>
		/// Always a perspective projection over rect's size; Unity also adds the viewport's rect.x
		/// and rect.y offset in pixels and supports orthographic cameras.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfH = HalfHeightAt(v.z), halfW = halfH * pixelWidth / pixelHeight;
			return new Vector3((v.x / halfW + 1f) * 0.5f * pixelWidth, (v.y / halfH + 1f) * 0.5f * pixelHeight, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfH = HalfHeightAt(position.z), halfW = halfH * pixelWidth / pixelHeight;
			var v = new Vector3((position.x / pixelWidth * 2f - 1f) * halfW, (position.y / pixelHeight * 2f - 1f) * halfH, position.z);
			return transform.position + transform.rotation * v;
		}
	}

	public class Skybox : Behaviour
	{
		public Material material { get; set; }
	}

	public enum FogMode { Linear = 1 }

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f);
		public static bool fog { get; set; }
		public static Color fogColor { get; set; } = Color.grey;
		public static float fogDensity { get; set; } = 0.01f;
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; } = 300f;
		public static FogMode fogMode { get; set; }
	}

	public sealed class LightmapData
	{
		public Texture2D lightmapFar { get; set; }
	}

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
	}

	/// <summary>Unity's six default quality levels; changing level changes nothing else.</summary>
	public static class QualitySettings
	{
		static readonly string[] levels = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static int current = 2;

		public static string[] names { get { return (string[])levels.Clone(); } }
		public static int GetQualityLevel() { return current; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { current = Mathf.Clamp(index, 0, levels.Length - 1); }
		public static void IncreaseLevel(bool applyExpensiveChanges) { SetQualityLevel(current + 1); }
		public static void DecreaseLevel(bool applyExpensiveChanges) { SetQualityLevel(current - 1); }
	}

	public static class Graphics
	{
		/// <summary>
		/// Does nothing; Unity's Blit copies source into dest through mat.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
		public static void DrawMeshNow(Mesh mesh, Vector3 position, Quaternion rotation) { }
	}

	public sealed class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	public sealed class GUIStyle
	{
		public int fontSize { get; set; }
		public GUIStyleState normal { get; } = new GUIStyleState();
	}

	public static class GUI
	{
		/// <summary>
		/// Draws nothing; Unity draws the text during OnGUI.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { }
	}

	/// <summary>Layer names: Unity's built-in ones, and each new name gets the next free user layer (8..31).</summary>
	public struct LayerMask
	{
		static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		public static int NameToLayer(string layerName)
		{
			int index = layers.IndexOf(layerName);
			// Unity returns -1 for a name with no layer; here an unknown non-empty name is added
			// and gets the next index, 8 for the first, until 32 names are held.
			if (index < 0 && !string.IsNullOrEmpty(layerName) && layers.Count < 32) {
				layers.Add(layerName);
				index = layers.Count - 1;
			}
			return index;
		}

		public static string LayerToName(int layer) { return layer >= 0 && layer < layers.Count ? layers[layer] : ""; }
	}

	// ---- Physics (nothing is simulated; casts find nothing) ----

	public enum ForceMode { VelocityChange = 2 }

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		/// <summary>
		/// Changes nothing; in Unity the force methods alter velocity or angularVelocity on the
		/// next physics step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) { }
		public void AddForce(float x, float y, float z, ForceMode mode) { }
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { }
		public void AddTorque(Vector3 torque) { }
		public void AddTorque(float x, float y, float z) { }
		public bool SweepTest(Vector3 direction, out RaycastHit hitInfo, float maxDistance) { hitInfo = default(RaycastHit); return false; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class CapsuleCollider : Collider
	{
		public float radius { get; set; } = 0.5f;
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject != null ? gameObject.transform : null; } }
		public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public float distance { get; set; }
		public Vector3 point { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			return false;
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			return false;
		}

		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float distance, int layerMask) { return new RaycastHit[0]; }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) { return new Collider[0]; }
	}

	// ---- Audio (silent: nothing is ever playing) ----

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public bool isPlaying { get { return false; } }
		public void Play() { }
		public void PlayOneShot(AudioClip clip) { }
		public void Stop() { }
	}

	// ---- Animation and particles ----

	public class AnimationClip : Object { }

	public sealed class AnimationState
	{
		public float speed { get; set; } = 1f;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] {
			get {
				AnimationState state;
				// Unity returns null for a name with no state; here any name gets a new
				// AnimationState that is kept, so the result is never null.
				if (!states.TryGetValue(name, out state)) {
					states[name] = state = new AnimationState();
				}
				return state;
			}
		}

		/// <summary>There are no clips, so nothing plays.</summary>
		public bool Play() { return false; }
		public void Stop() { }
	}

	public class Avatar : Object
	{
		public bool isValid { get { return false; } }
	}

	public struct AnimatorStateInfo
	{
		public bool IsName(string name) { return false; }
	}

	/// <summary>An animator without a controller: no layers, no states; parameters are accepted and dropped.</summary>
	public class Animator : Behaviour
	{
		public Avatar avatar { get; set; }
		public int layerCount { get { return 0; } }
		public string GetLayerName(int layerIndex) { return ""; }
		public float GetLayerWeight(int layerIndex) { return 0f; }
		public void SetLayerWeight(int layerIndex, float weight) { }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return default(AnimatorStateInfo); }
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return default(AnimatorStateInfo); }
		public void SetBool(string name, bool value) { }
		public void SetFloat(string name, float value) { }
		public void SetTrigger(string name) { }
		public void ResetTrigger(string name) { }
		public void CrossFade(string stateName, float transitionDuration) { }
	}

	public class ParticleSystem : Component
	{
		public float duration { get; set; } = 5f;
		public float startLifetime { get; set; } = 5f;
		public Color startColor { get; set; } = Color.white;
		public bool enableEmission { get; set; } = true;
		public float time { get; set; }
		/// <summary>
		/// False even after Play; in Unity, Play makes it true.
		/// </summary>
		public bool isPlaying { get { return false; } }
		public void Play() { }
		public void Pause() { }
		public void Stop() { }
		public void Clear() { }
	}

	// ---- Input and device (no touches, no keys, no tilt) ----

	public enum TouchPhase { Began = 0, Moved = 1, Ended = 3 }

	public enum KeyCode { Escape = 27 }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		public static Vector3 acceleration { get { return Vector3.zero; } }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { return default(Touch); }
		public static bool GetKey(string name) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
	}

	public enum ScreenOrientation { LandscapeLeft = 3, AutoRotation = 5 }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed 1280 by 720; Unity reports the real screen or window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout { get; set; } = -2;
	}

	public static class Profiler
	{
		public static uint GetTotalAllocatedMemory() { return (uint)Math.Min(GC.GetTotalMemory(false), uint.MaxValue); }
		/// <summary>The managed heap in use at the last collection.</summary>
		public static uint usedHeapSize { get { GCMemoryInfo gc = GC.GetGCMemoryInfo(); return (uint)Math.Min(gc.HeapSizeBytes - gc.FragmentedBytes, uint.MaxValue); } }
		/// <summary>The engine memory an object holds: none here, the stand-in's objects are plain managed data.</summary>
		public static int GetRuntimeMemorySize(Object o) { return 0; }
	}

	public static class AndroidJNI
	{
		public static int PushLocalFrame(int capacity) { return 0; }
		/// <summary>
		/// Ignores result and returns IntPtr.Zero; JNI's PopLocalFrame returns a local reference to
		/// result in the previous frame.
		/// </summary>
		public static IntPtr PopLocalFrame(IntPtr result) { return IntPtr.Zero; }
	}
}
