// The scenes the host can build, by the names the game loads. Each scene is built in code with
// only what the game's scripts look up; parts of a scene that belong to one job area are built in
// that area's file through the partial methods below (an area not written yet builds nothing).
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

		static partial void RegisterLevels();
		static partial void RegisterTally();

		// Persistent managers made in the first scene and kept (DontDestroyOnLoad) by the game.
		static partial void ShopManagers(GameObject root);
		static partial void ProgressManagers(GameObject root);
		static partial void SocialManagers(GameObject root);

		// Sections of the "menu" scene; ui is the NGUI root, panels are made with MenuPanel.
		static partial void MenuLevels(GameObject ui);
		static partial void MenuShop(GameObject ui);
		static partial void MenuSocial(GameObject ui);

		static GameObject s_MenuUi;

		// The menu panel of that name under the menu's NGUI root, made (inactive) on first use.
		// Names in use: "Main", "Story", "Endless", "RangerHQ", "Store", "Settings",
		// "CharacterSelection", "Popups".
		static GameObject MenuPanel(string name)
		{
			Transform t = s_MenuUi.transform.Find(name);
			return t != null ? t.gameObject : Build.Go(name, s_MenuUi, false);
		}
	}
}
