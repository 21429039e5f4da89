// Runs the host as a user would: a fresh process, commands typed one a line, its own PlayerPrefs file.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.Json;

namespace Game.Tests
{
	public sealed class HostRun
	{
		public readonly string Dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		public string PrefsFile { get { return Path.Combine(Dir, "prefs.json"); } }

		// More settings (environment variables) for the runs, e.g. http_proxy.
		public readonly Dictionary<string, string> Env = new Dictionary<string, string>();

		public HostRun() { Directory.CreateDirectory(Dir); }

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
