// Plain stand-in of the Unity engine: PlayerPrefs, kept in a JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Typed key/value store. Values live in memory and reach the file "PlayerPrefs.json" on Save();
	/// a Get of a key stored with another type answers the default, as in Unity.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, object>();
					if (File.Exists(FilePath)) {
						// Each entry is [type, value], type "int", "float" or "string".
						var saved = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath));
						foreach (KeyValuePair<string, string[]> e in saved) {
							string type = e.Value[0], v = e.Value[1];
							values[e.Key] = type == "int" ? int.Parse(v) : type == "float" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			var saved = new Dictionary<string, string[]>();
			foreach (KeyValuePair<string, object> e in Values) {
				string type = e.Value is int ? "int" : e.Value is float ? "float" : "string";
				saved[e.Key] = new[] { type, System.Convert.ToString(e.Value, System.Globalization.CultureInfo.InvariantCulture) };
			}
			string tmp = FilePath + ".tmp";
			File.WriteAllText(tmp, JsonSerializer.Serialize(saved));
			File.Move(tmp, FilePath, true);
		}

		/// <summary>Forgets the values in memory; the next access reads the file again.</summary>
		internal static void Unload() { values = null; }
	}
}
