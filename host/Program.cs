// The start: does Unity's part for the game. Builds each scene by name (host/Scenes), runs the
// frame loop and turns typed commands (one a line, from standard input or a file) into input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public const string FirstScene = "logos";

		/// <summary>
		/// Commands come from the file named by the first argument, or from standard input if there
		/// is none. One frame runs before the first command so the first scene is built before
		/// anything is read.
		/// </summary>
		public static int Main(string[] args)
		{
			TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
			Scenes.Register();
			Engine.Start(FirstScene);
			Engine.Frame();
			string line;
			// The quit flag is checked before each read, so a quit raised by the game stops the
			// loop before the next command. End of input or a "quit" command also ends it.
			while (!Engine.s_QuitRequested && (line = input.ReadLine()) != null)
			{
				line = line.Trim();
				// Blank lines and lines starting with '#' are skipped without being echoed.
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				if (!Run(line)) break;
			}
			Engine.Quit();
			return 0;
		}

		/// <summary>
		/// Returns false only for "quit". The first word always exists because Main drops blank
		/// lines.
		/// </summary>
		static bool Run(string line)
		{
			string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			string cmd = w[0].ToLowerInvariant();
			// The rest of the line after the command word keeps inner spaces. For example, "tap
			// Pause/Buttons/Resume" gives rest "Pause/Buttons/Resume".
			string rest = line.Substring(w[0].Length).Trim();
			switch (cmd)
			{
				case "quit": return false;
				// Seconds are parsed with the invariant culture, so "0.5" reads the same under any
				// locale.
				case "wait": Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); return true;
				case "look": Look(); return true;
				// The key name is matched case-insensitively; for example, "key escape" becomes
				// KeyCode.Escape.
				case "key": Input.HostPressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); Engine.Frame(); return true;
				case "tilt": Input.HostSetAcceleration(new Vector3(F(w[1]), F(w[2]), F(w[3]))); Engine.Frame(); return true;
				case "tap":
					// With no argument, tap hits the screen centre. With a name, it clicks only a
					// clickable object.
					if (w.Length == 1) FingerGestures.HostTap(new Vector2(Screen.width / 2f, Screen.height / 2f));
					else
					{
						GameObject go = Find(rest, true);
						if (go == null) Console.WriteLine("no clickable object: " + rest);
						else UICamera.Click(go);
					}
					Engine.Frame();
					return true;
				case "swipe":
					FingerGestures.SwipeDirection dir = (FingerGestures.SwipeDirection)Enum.Parse(typeof(FingerGestures.SwipeDirection), w[1], true);
					FingerGestures.HostSwipe(dir, new Vector2(Screen.width / 2f, Screen.height / 2f));
					Engine.Frame();
					return true;
				case "touch":
				{
					// A finger on an object where its UI camera shows it: a tap, or a swipe from there.
					GameObject go = Find(w[1], false);
					// The camera is the first one under the object's root, the one that draws its
					// hierarchy. The object's world position is projected through it to a screen
					// point.
					Camera cam = go == null ? null : go.transform.root.GetComponentInChildren<Camera>();
					if (cam == null) { Console.WriteLine("no object on a camera: " + w[1]); return true; }
					Vector3 at = cam.WorldToScreenPoint(go.transform.position);
					if (w.Length > 2) FingerGestures.HostSwipe((FingerGestures.SwipeDirection)Enum.Parse(typeof(FingerGestures.SwipeDirection), w[2], true), at);
					else FingerGestures.HostTap(at);
					Engine.Frame();
					return true;
				}
				case "slide":
				{
					UISlider s = Component<UISlider>(w[1]);
					if (s != null) s.sliderValue = F(w[2]);
					Engine.Frame();
					return true;
				}
				case "check":
				{
					UICheckbox c = Component<UICheckbox>(w[1]);
					if (c != null) c.isChecked = w[2] == "on";
					Engine.Frame();
					return true;
				}
				case "pick":
				{
					UIPopupList p = Component<UIPopupList>(w[1]);
					// The selection is the text after the second word, searched from after the
					// command word, so options keep their spaces. For example, "pick Lang English
					// (UK)" gives "English (UK)".
					if (p != null) p.selection = line.Substring(line.IndexOf(w[1], w[0].Length) + w[1].Length).Trim();
					Engine.Frame();
					return true;
				}
				default: Console.WriteLine("unknown command: " + cmd); return true;
			}
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>
		/// Prints a message and returns null when the object or the component is missing. The
		/// callers then skip setting the value but still run a frame.
		/// </summary>
		static T Component<T>(string name) where T : UnityEngine.Component
		{
			GameObject go = Find(name, false);
			T c = go == null ? null : go.GetComponent<T>();
			if (c == null) Console.WriteLine("no " + typeof(T).Name + ": " + name);
			return c;
		}

		// Path of an object from its root, names joined by '/'.
		static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

		static IEnumerable<GameObject> Active()
		{
			return UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>();
		}

		// An active object by name or by the end of its path; clickable ones first.
		static GameObject Find(string name, bool clickable)
		{
			// An object matches by exact name, by a path ending in "/" plus the name, or by its
			// full path. For example, "Buttons/Resume" matches "UI Root
			// (HUD)/Pause/Buttons/Resume".
			var all = Active().Where(g => g.name == name || PathOf(g.transform).EndsWith("/" + name) || PathOf(g.transform) == name).ToList();
			// Clickable matches are preferred. When a clickable object is required and none
			// matches, the result is null.
			return all.FirstOrDefault(UICamera.IsClickable) ?? (clickable ? null : all.FirstOrDefault());
		}

		// A UI object: one of its scripts answers NGUI's touch messages (world colliders don't).
		static bool TakesClicks(GameObject g)
		{
			// Sliders and popup lists count at once. Otherwise each script's class and its base
			// classes up to MonoBehaviour are searched for a declared OnClick or OnPress, so
			// inherited handlers count too.
			if (g.GetComponent<UISlider>() != null || g.GetComponent<UIPopupList>() != null) return true;
			foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>())
				for (Type t = m.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					if (t.GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)
						.Any(x => x.Name == "OnClick" || x.Name == "OnPress")) return true;
			return false;
		}

		/// <summary>
		/// Prints the scene name, then each enabled label that has text (newlines shown as \n),
		/// each state machine's named current state, and the clickable objects that take clicks as
		/// buttons.
		/// </summary>
		static void Look()
		{
			Console.WriteLine("scene: " + Application.loadedLevelName);
			foreach (UILabel l in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
				if (l.enabled && !string.IsNullOrEmpty(l.text)) Console.WriteLine("label " + PathOf(l.transform) + ": " + l.text.Replace("\n", "\\n"));
			foreach (MecanimBehaviour m in UnityEngine.Object.FindObjectsOfType(typeof(MecanimBehaviour)))
				if (!string.IsNullOrEmpty(m.currentState.name)) Console.WriteLine("state " + PathOf(m.transform) + ": " + m.currentState.name);
			foreach (GameObject g in Active())
				if (UICamera.IsClickable(g) && TakesClicks(g)) Console.WriteLine("button " + PathOf(g.transform));
		}
	}
}
