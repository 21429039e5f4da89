// Stand-in for the Google Play expansion-file downloader plug-in (outside plug-in, not in the repository): finds the main expansion file in a local folder (setting GAME_OBB_DIR); there is no download server, so a fetch never completes.
using System;
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
	// Download states as the game reads them: 5 means the download completed.
	const long STATE_IDLE = 1;
	const long STATE_CONNECTING = 3;

	static long state = STATE_IDLE;

	public static string PublicKey = string.Empty;

	public static void Initialize()
	{
		Debug.Log("[downloader] initialized; expansion files are looked for in " + GetExpansionFilePath());
	}

	// The folder holding the expansion files: GAME_OBB_DIR, else the one shipped with the build.
	public static string GetExpansionFilePath()
	{
		string dir = Environment.GetEnvironmentVariable("GAME_OBB_DIR");
		if (string.IsNullOrEmpty(dir))
			dir = Path.Combine(AppContext.BaseDirectory, "Plugins", "GooglePlayDownloader", "obb");
		return dir;
	}

	// The main expansion file (main.<version>.<package>.obb) in that folder, or null when there is none.
	public static string GetMainOBBPath(string expansionFilePath)
	{
		if (string.IsNullOrEmpty(expansionFilePath) || !Directory.Exists(expansionFilePath))
			return null;
		string[] found = Directory.GetFiles(expansionFilePath, "main.*.obb");
		if (found.Length == 0)
			return null;
		Array.Sort(found, StringComparer.Ordinal);
		return found[0];
	}

	public static void FetchOBB()
	{
		Debug.Log("[downloader] fetch requested: no download server on this machine, the download never completes");
		state = STATE_CONNECTING;
	}

	public static long GetDownloadState()
	{
		return state;
	}
}
