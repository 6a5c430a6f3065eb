// Stand-in for UnityEngine.PlayerPrefs: ints, floats and strings by key, kept in memory, loaded from and written
// (on Save) to one file in UnityHost.PlayerPrefsFolder; a new folder setting gives the store of that folder.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// Values are kept as "i:", "f:" or "s:" followed by the value, so a read of another type finds nothing.
		static Dictionary<string, string> values;
		static string folder;

		static string FilePath => Path.Combine(folder, "PlayerPrefs.json");

		static Dictionary<string, string> Store
		{
			get
			{
				if (values == null || folder != UnityHost.PlayerPrefsFolder)
				{
					folder = UnityHost.PlayerPrefsFolder;
					values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
						: new Dictionary<string, string>();
				}
				return values;
			}
		}

		static string Get(string key, string type)
		{
			string v;
			return Store.TryGetValue(key, out v) && v.StartsWith(type) ? v.Substring(2) : null;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v = Get(key, "i:");
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			string v = Get(key, "f:");
			return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
		}

		public static string GetString(string key, string defaultValue = "") => Get(key, "s:") ?? defaultValue;

		public static void SetInt(string key, int value) => Store[key] = "i:" + value.ToString(CultureInfo.InvariantCulture);
		public static void SetFloat(string key, float value) => Store[key] = "f:" + value.ToString("R", CultureInfo.InvariantCulture);
		public static void SetString(string key, string value) => Store[key] = "s:" + value;
		public static bool HasKey(string key) => Store.ContainsKey(key);
		public static void DeleteKey(string key) => Store.Remove(key);
		public static void DeleteAll() => Store.Clear();

		public static void Save()
		{
			Dictionary<string, string> store = Store;
			Directory.CreateDirectory(folder);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(store));
		}
	}
}
