using UnityEngine;

/// <summary>
/// Asset loader. Callers name an asset by its path with its file extension ("Prefabs/MenuMusic.prefab")
/// and the bundle that ships it; every bundle's assets are loaded through Resources, which takes
/// the path without the extension.
/// </summary>
public class Utility
{
	public static Object LoadResource(string path, LoadAssetBundles bundle)
	{
		return LoadResource(path, bundle, typeof(Object));
	}

	/// <summary>
	/// Loads the asset of the given type; null when there is none, as Resources.Load gives.
	/// </summary>
	public static Object LoadResource(string path, LoadAssetBundles bundle, System.Type type)
	{
		Object asset = Resources.Load(ResourcePath(path), type);
		if(asset == null)
		{
			Debug.LogWarning("LoadResource: " + path + " not found in " + bundle);
		}
		return asset;
	}

	/// <summary>
	/// "GUI/Font/FNT_Cine.prefab" becomes "GUI/Font/FNT_Cine"; a dot in a folder name is kept.
	/// </summary>
	private static string ResourcePath(string path)
	{
		int dot = path.LastIndexOf('.');
		if(dot > path.LastIndexOf('/'))
		{
			return path.Substring(0, dot);
		}
		return path;
	}
}
