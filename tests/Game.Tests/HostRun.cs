// Runs the host as a user would: a fresh process, commands typed one a line, its own PlayerPrefs file.
using System;
using System.Collections.Generic;
using System.Diagnostics;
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

		// A run whose PlayerPrefs file is already saved: the JSON body, e.g. "{\"IsUserNotFirstTime\":[\"i\",\"1\"]}".
		public HostRun(string prefs) : this() { File.WriteAllText(PrefsFile, prefs); }

		// A saved ranger (Ann, male) past the tutorial, with the last level unlocked and more keys.
		public static HostRun Ranger(int unlocked, string prefs = "")
		{
			return new HostRun("{\"ProfileCreated\":[\"i\",\"1\"],\"RangerName\":[\"s\",\"Ann\"],\"RangerSex\":[\"i\",\"0\"]," +
				"\"IsUserNotFirstTime\":[\"i\",\"1\"],\"LastLevelUnlocked\":[\"i\",\"" + unlocked + "\"]" + prefs + "}");
		}

		// The way to the main menu (Play on the splash, then the loading), then the commands.
		public static string[] ToMenu(params string[] then) { return ToMenu(5, then); }

		// The same with another wait, in seconds, after Play.
		public static string[] ToMenu(int wait, params string[] then) { return new[] { "wait 5", "tap Play", "wait " + wait }.Concat(then).ToArray(); }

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
	}
}
