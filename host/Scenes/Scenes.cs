// The scenes the host can build, by the names the game loads. Each scene is built in code with
// only what the game's scripts look up; a scene's parts are built in the files of their topics
// (the level's HUD, the menu's store...).
using UnityEngine;

namespace Host
{
	static partial class Scenes
	{
		public static void Register()
		{
			Engine.RegisterScene(Program.FirstScene, Logos);
			Engine.RegisterScene("splash", Splash);
			Engine.RegisterScene("loading", Loading);
			Engine.RegisterScene("menu", Menu);
			RegisterLevels();
			RegisterTally();
			RegisterEndless();
			RegisterTutorial();
		}
	}
}
