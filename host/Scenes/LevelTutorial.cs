// The "Tutorial" scene a first-time player's Play loads: the story level's builder with the
// tutorial's track, its hint and the try-again message (TutorialTryAgain: a death shows it, then
// the scene loads again).
using UnityEngine;

namespace Host
{
	static partial class Scenes
	{
		// The tutorial's track: the left lane is barred on pieces 7-9, the End is piece 13.
		static readonly string[] TutorialTrack = { "Straight", "Straight", "Straight", "Straight", "Straight", "Straight", "Jump", "Jump", "Jump", "Straight", "Straight", "Straight", "End" };

		static void RegisterTutorial()
		{
			Engine.RegisterScene("Tutorial", Tutorial);
		}

		static void Tutorial()
		{
			string track = string.Join("\n", System.Array.ConvertAll(TutorialTrack, p => "Chunks/NovaPrime_Tangredi_J/" + p + ".prefab"));
			Level(new TextAsset("Tutorial", track), EChunkType.NovaPrime_Tangredi_J);
			GameObject ui = GameObject.Find("UI Root (HUD)");
			GameObject hints = Build.Go("Tutorials", ui);
			Build.Label(hints, "Hint", "Swipe to change lane, up to jump");
			GameObject again = Build.Go("TryAgain", ui, false);
			Build.Label(again, "Message", "Try again!");
			ui.GetComponentInChildren<HudManager>().guiTutorials = hints;
			Build.Add<TutorialTryAgain>(ui, t => { t.tutorial_message = again; t.defaultTutorialMessages = hints; t.timer = 3f; });
		}
	}
}
