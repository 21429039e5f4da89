// Stand-in for the Unity engine's Input and KeyCode: keys and tilt fed by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319
	}

	public sealed partial class Input
	{
		static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>(), s_Held = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>(), s_Release = new HashSet<KeyCode>();
		static Vector3 s_Acceleration = new Vector3(0f, 0f, -1f);

		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
		public static bool anyKeyDown { get { return s_Down.Count > 0; } }
		public static Vector3 acceleration { get { return s_Acceleration; } }

		// Host: the key goes down in the next frame and up in the one after.
		public static void HostPressKey(KeyCode key) { s_Down.Add(key); s_Held.Add(key); s_Release.Add(key); }
		public static void HostSetAcceleration(Vector3 a) { s_Acceleration = a; }

		internal static void EndFrame()
		{
			s_Up.Clear();
			s_Down.Clear();
			foreach (KeyCode k in s_Release) { s_Held.Remove(k); s_Up.Add(k); }
			s_Release.Clear();
		}
	}
}
