// Runs the host as a user would: a fresh process, commands typed one a line, its own PlayerPrefs file.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Game.Tests
{
	public sealed class HostRun
	{
		public readonly string Dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		public string PrefsFile { get { return Path.Combine(Dir, "prefs.json"); } }

		// More settings (environment variables) for the runs. The game's web requests go to a port of
		// this machine where nothing answers, unless a test points http_proxy at its own server.
		public readonly Dictionary<string, string> Env = new Dictionary<string, string> { { "http_proxy", "http://127.0.0.1:1" }, { "no_proxy", "" } };

		public HostRun() { Directory.CreateDirectory(Dir); }

		// A run whose PlayerPrefs file is already saved with these keys (Key(...) parts).
		public HostRun(string keys) : this() { File.WriteAllText(PrefsFile, "{" + keys.TrimStart(',') + "}"); }

		// A saved ranger (Ann, male unless sex is 1) past the tutorial, with the last level won
		// (an ELevels value) and more keys (Key(...) parts).
		public static HostRun Ranger(int unlocked = 1, string more = "", int sex = 0)
		{
			return new HostRun(Key("ProfileCreated", "i", 1) + Key("RangerName", "s", "Ann") + Key("RangerSex", "i", sex) +
				Key("IsUserNotFirstTime", "i", 1) + Key("LastLevelUnlocked", "i", unlocked) + more);
		}

		// A key of the prefs file: ,"key":["type","value"] (type i, f or s).
		public static string Key(string key, string type, object value) { return ",\"" + key + "\":[\"" + type + "\",\"" + value + "\"]"; }

		// The way to the main menu (Play on the splash, then the loading), then the commands.
		public static string[] ToMenu(params string[] then) { return ToMenu(5, then); }

		// The same with another wait, in seconds, after Play.
		public static string[] ToMenu(int wait, params string[] then) { return new[] { "wait 5", "tap Play", "wait " + wait }.Concat(then).ToArray(); }

		// From the main menu: Story, then mission n (1-4) of the chapter the wheel opens on, picked and started; then the commands.
		public static string[] Mission(int n, params string[] then)
		{
			return new[] { "tap Story", "wait 2", "tap 0" + n + " Button Lvl/Normal", "tap 0" + n + " Button Lvl/Selected" }.Concat(then).ToArray();
		}

		// The text printed by the n-th "look" (0-based).
		public static string Look(string output, int n) { return output.Split("> look")[n + 1].Split("\n> ")[0]; }

		// Starts the game, types the commands, then quit; returns what it printed.
		public string Run(params string[] commands)
		{
			string host = typeof(Host.Program).Assembly.Location;
			var psi = new ProcessStartInfo("dotnet", "exec \"" + host + "\"")
			{
				RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
			};
			psi.Environment["GAME_PREFS"] = PrefsFile;
			psi.Environment["GAME_DATA"] = Dir;
			foreach (var e in Env) psi.Environment[e.Key] = e.Value;
			using (Process p = Process.Start(psi))
			{
				var err = p.StandardError.ReadToEndAsync();
				var output = p.StandardOutput.ReadToEndAsync();
				foreach (string c in commands) p.StandardInput.WriteLine(c);
				p.StandardInput.WriteLine("quit");
				p.StandardInput.Close();
				if (!p.WaitForExit(120000)) { p.Kill(); throw new TimeoutException("host did not finish"); }
				return output.Result + err.Result;
			}
		}

		// A value the game saved in its PlayerPrefs file, or null.
		public string Pref(string key)
		{
			if (!File.Exists(PrefsFile)) return null;
			var prefs = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(PrefsFile));
			string[] v;
			return prefs.TryGetValue(key, out v) ? v[1] : null;
		}

		// A number the game saved (as the file holds it, in the invariant culture).
		public float FloatPref(string key) { return float.Parse(Pref(key), CultureInfo.InvariantCulture); }
	}
}
