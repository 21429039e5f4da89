// Part of the Facebook stand-in (outside plug-in, not in the repository): keeps the session, what was posted and the scores submitted in a small file (setting GAME_FACEBOOK_FILE) so they last across starts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

internal static class FacebookLocalStore
{
	public class Post
	{
		public string id;
		public string message;
		public string link;
		public string name;
		public string picture;
		public string caption;
	}

	public class Data
	{
		public bool sessionOpen;
		public string userId;
		public string userName;
		public List<string> permissions = new List<string>();
		public List<Post> posts = new List<Post>();
		public List<int> scores = new List<int>();
	}

	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
	static Data data;
	static string loadedFrom;

	public static string Path
	{
		get
		{
			string path = Environment.GetEnvironmentVariable("GAME_FACEBOOK_FILE");
			if (!string.IsNullOrEmpty(path))
				return path;
			// Default: next to the PlayerPrefs file (GAME_PREFS, else prefs.json in the app's data folder), named after it.
			string prefs = Environment.GetEnvironmentVariable("GAME_PREFS");
			if (string.IsNullOrEmpty(prefs))
				prefs = System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, "prefs.json");
			prefs = System.IO.Path.GetFullPath(prefs);
			return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(prefs), System.IO.Path.GetFileNameWithoutExtension(prefs) + ".facebook.json");
		}
	}

	// Loaded again whenever the setting names another file.
	public static Data State
	{
		get
		{
			string path = Path;
			if (data == null || loadedFrom != path)
			{
				loadedFrom = path;
				data = File.Exists(path) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(path), options) : new Data();
			}
			return data;
		}
	}

	public static void Save()
	{
		string path = Path;
		string dir = System.IO.Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(dir))
			Directory.CreateDirectory(dir);
		File.WriteAllText(path, JsonSerializer.Serialize(State, options));
	}
}
