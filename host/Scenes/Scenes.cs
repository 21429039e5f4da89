// The scenes the host can build, by the names the game loads.
using UnityEngine;

namespace Host
{
	static partial class Scenes
	{
		public static void Register()
		{
			Engine.RegisterScene(Program.FirstScene, Logos);
		}
	}
}
