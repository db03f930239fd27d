// Stand-in for the Unity engine: PlayerPrefs, kept in a JSON file (playerprefs.json) under EngineHost.DataPath,
// loaded on first use and written on each change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}

		internal static object s_Data;
		static readonly object s_Lock = new object();

		/// <summary>
		/// Prefs are kept here in one indented JSON file under EngineHost.DataPath, unlike Unity,
		/// which uses the registry on Windows and a plist on macOS.
		/// </summary>
		static string FilePath { get { return Path.Combine(EngineHost.DataPath, "playerprefs.json"); } }

		static Store Data
		{
			get
			{
				Store s = s_Data as Store;
				if (s != null) return s;
				s = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) : null;
				s_Data = s = s ?? new Store();
				return s;
			}
		}

		static void Write()
		{
			Directory.CreateDirectory(EngineHost.DataPath);
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data, Formatting.Indented));
		}

		static void Remove(Store s, string key) { s.ints.Remove(key); s.floats.Remove(key); s.strings.Remove(key); }

		/// <summary>
		/// Each setter, DeleteKey and DeleteAll rewrite the whole file at once, unlike Unity, which
		/// writes to disk only on Save or when the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { lock (s_Lock) { Store s = Data; Remove(s, key); s.ints[key] = value; Write(); } }
		public static void SetFloat(string key, float value) { lock (s_Lock) { Store s = Data; Remove(s, key); s.floats[key] = value; Write(); } }
		public static void SetString(string key, string value) { lock (s_Lock) { Store s = Data; Remove(s, key); s.strings[key] = value; Write(); } }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { lock (s_Lock) { int v; return Data.ints.TryGetValue(key, out v) ? v : defaultValue; } }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { lock (s_Lock) { float v; return Data.floats.TryGetValue(key, out v) ? v : defaultValue; } }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { lock (s_Lock) { string v; return Data.strings.TryGetValue(key, out v) ? v : defaultValue; } }

		public static bool HasKey(string key) { lock (s_Lock) { Store s = Data; return s.ints.ContainsKey(key) || s.floats.ContainsKey(key) || s.strings.ContainsKey(key); } }
		public static void DeleteKey(string key) { lock (s_Lock) { Remove(Data, key); Write(); } }
		public static void DeleteAll() { lock (s_Lock) { s_Data = new Store(); Write(); } }
		public static void Save() { lock (s_Lock) Write(); }
	}
}
