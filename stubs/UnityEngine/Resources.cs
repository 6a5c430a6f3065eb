// Stand-in for UnityEngine.Resources and TextAsset: assets are files under "Resources" beside the binaries, found
// by their path without extension.
using System;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>The file at that path (any extension) as a TextAsset, or null when there is none.</summary>
		public static Object Load(string path) => Load(path, typeof(TextAsset));

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		/// <summary>A component type gives a blank asset object carrying that component; Texture2D a blank texture;
		/// anything else the file as a TextAsset.</summary>
		public static Object Load(string path, Type type)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			string name = Path.GetFileName(path);
			string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*") : new string[0];
			if (files.Length == 0)
				return null;
			if (typeof(Component).IsAssignableFrom(type))
				return UnityHost.CreatePrefab(name).AddComponent(type);
			if (type == typeof(Texture2D))
				return new Texture2D(2, 2) { name = name };
			return new TextAsset { name = name, text = File.ReadAllText(files[0]) };
		}

		public static void UnloadUnusedAssets() { }
	}
}
