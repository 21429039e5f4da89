// Stand-in for the Unity engine's Resources and TextAsset: assets are what the host registers by path (without extension).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public partial class TextAsset : Object
	{
		string m_Text;

		// For the host: a text asset with its contents.
		public TextAsset(string name, string text) { this.name = name; m_Text = text ?? ""; }

		public string text { get { return m_Text; } }
	}

	public static partial class Resources
	{
		static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly List<string> s_Order = new List<string>();

		// For the host: makes an asset loadable under a path such as "Prefabs/MenuMusic".
		public static void Register(string path, Object asset)
		{
			path = Clean(path);
			if (!s_Assets.ContainsKey(path)) s_Order.Add(path);
			s_Assets[path] = asset;
			if (asset != null && string.IsNullOrEmpty(asset.name)) asset.name = Path.GetFileName(path);
		}

		static string Clean(string path)
		{
			path = (path ?? "").Replace('\\', '/').Trim('/');
			if (path.StartsWith("Assets/Resources/", StringComparison.OrdinalIgnoreCase)) path = path.Substring("Assets/Resources/".Length);
			return path;
		}

		static string NoExtension(string path)
		{
			int dot = path.LastIndexOf('.'), slash = path.LastIndexOf('/');
			return dot > slash ? path.Substring(0, dot) : path;
		}

		static Object Find(string path)
		{
			Object o;
			path = Clean(path);
			if (s_Assets.TryGetValue(path, out o) || s_Assets.TryGetValue(NoExtension(path), out o)) return o;
			return null;
		}

		// A prefab asked for by one of its component types gives that component.
		static Object As(Object o, Type type)
		{
			if (o == null || type == null || type.IsInstanceOfType(o)) return o;
			GameObject go = o as GameObject;
			if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			return null;
		}

		public static Object Load(string path) { return Find(path); }
		public static Object Load(string path, Type systemTypeInstance) { return As(Find(path), systemTypeInstance); }

		public static Object[] LoadAll(string path)
		{
			string folder = Clean(path);
			string prefix = folder.Length == 0 ? "" : folder + "/";
			List<Object> found = new List<Object>();
			foreach (string key in s_Order)
			{
				if (!key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) && !key.Equals(folder, StringComparison.OrdinalIgnoreCase)) continue;
				Object o = s_Assets[key];
				if (o != null) found.Add(o);
			}
			return found.ToArray();
		}

		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_Done = true }; }
	}
}
