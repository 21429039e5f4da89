// The "splash" scene: SplashScreen loads the save and starts the menu music; the play button.
using UnityEngine;

namespace Host
{
	static partial class Scenes
	{
		static void Splash()
		{
			GameObject root = Build.Go("Splash");
			Build.Add<SplashScreen>(root);
			Build.Button<UIPlayTutorial>(root, "Play");
		}
	}
}
