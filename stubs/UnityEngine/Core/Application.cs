// Stand-in for the Unity engine's Application, Time, Debug, Screen, AsyncOperation and the
// platform enums: values the host and settings give.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }
	public enum SystemLanguage { English = 10 }

	public sealed partial class Application
	{
		public static string loadedLevelName { get { return Engine.s_LoadedLevel; } }
		public static void LoadLevel(string name) { Engine.RequestLevel(name, null); }
		public static AsyncOperation LoadLevelAsync(string name) { AsyncOperation op = new AsyncOperation(); Engine.RequestLevel(name, op); return op; }

		/// <summary>
		/// Fixed here to Android, false and English, unlike Unity, which reports the real platform,
		/// editor state and system language.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		// Setting GAME_NETWORK=none makes the device offline.
		public static NetworkReachability internetReachability
		{
			get { return Environment.GetEnvironmentVariable("GAME_NETWORK") == "none" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		// Setting GAME_DATA: the folder for the app's own files (default: a temp folder).
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("GAME_DATA");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Path.GetTempPath(), "game-data");
				Directory.CreateDirectory(p);
				return p;
			}
		}

		public static void OpenURL(string url) { Engine.Write("[OpenURL] " + url); }
		/// <summary>
		/// Unlike Unity, which closes the player, this only logs a line and sets a flag.
		/// </summary>
		public static void Quit() { Engine.Write("[Quit]"); Engine.s_QuitRequested = true; }
	}

	public static partial class Engine { public static bool s_QuitRequested; }

	public partial class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;
		internal override bool KeepWaiting { get { return !m_Done; } }
	}

	public sealed partial class Time
	{
		internal static float s_Time, s_DeltaTime, s_Realtime, s_LevelLoadTime;
		internal static int s_FrameCount;
		static float s_TimeScale = 1f;
		public static float time { get { return s_Time; } }
		public static float deltaTime { get { return s_DeltaTime; } }
		public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
		public static float realtimeSinceStartup { get { return s_Realtime; } }
		public static float timeSinceLevelLoad { get { return s_Time - s_LevelLoadTime; } }
		public static int frameCount { get { return s_FrameCount; } }
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = value < 0f ? 0f : value; } }
	}

	public sealed partial class Debug
	{
		// Setting GAME_DEBUG_BUILD=1 makes this a development build.
		public static bool isDebugBuild { get { return Environment.GetEnvironmentVariable("GAME_DEBUG_BUILD") == "1"; } }
		public static void Log(object message) { Engine.Write(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Engine.Write("Warning: " + message); }
		public static void LogError(object message) { Engine.Write("Error: " + message); }
		public static void LogException(Exception e) { Engine.Write("Exception: " + e); }
	}

	public partial struct Resolution
	{
		public int width, height;
	}

	public sealed partial class Screen
	{
		static int s_Width = 1280, s_Height = 720;
		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
		public static int sleepTimeout { get; set; }
		public static Resolution currentResolution { get { return new Resolution { width = s_Width, height = s_Height }; } }
		public static Resolution[] resolutions { get { return new Resolution[] { currentResolution }; } }
		/// <summary>
		/// Only the reported size changes and the fullscreen flag is ignored; resolutions gives
		/// just this size, not the display's modes as in Unity.
		/// </summary>
		public static void SetResolution(int w, int h, bool full) { s_Width = w; s_Height = h; }
	}
}
