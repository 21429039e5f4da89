// The endless levels: the story level's builder in endless mode, under each name the menu loads,
// with a difficulty (MonoLevelRule), the world's track pieces for Resources.LoadAll, and the
// objective screen shown after a death (ObjectiveScreen: rows "00_Buttons".., skip to the tally).
using UnityEngine;

namespace Host
{
	static partial class Scenes
	{
		static void RegisterEndless()
		{
			// UIMainMenuButton (endless mode) and UIMenuMarathonButton (levels 1-5) load these.
			string[] scenes = { "Nova Prime_Renvilia_J", "Nova Prime_Ranger_T", "Nova Prime_City", "Nova Prime_Sector_B", "Iphitos_Wildlands", "Iphitos_Research_Facility" };
			EChunkType[] worlds = { EChunkType.NovaPrime_Tangredi_J, EChunkType.NovaPrime, EChunkType.NovaPrimeCity, EChunkType.NovaPrime_Tangredi_J, EChunkType.Iphitos_Wildlands, EChunkType.Iphitos_Lab };
			for (int i = 0; i < scenes.Length; i++)
			{
				EChunkType world = worlds[i];
				Engine.RegisterScene(scenes[i], () => Endless(world));
			}
		}

		static void Endless(EChunkType world)
		{
			Level(new TextAsset(world.ToString(), ""), world);
			// The world's pieces: the story's straight, jump, slide and slide-jump (the left lane barred).
			foreach (string piece in new[] { "Straight", "Jump", "Slide", "Slide_jump" })
				Resources.Register(world + "/" + piece, Resources.Load("Chunks/NovaPrime_Tangredi_J/" + piece));
			GameObject logic = GameObject.Find("GameLogic");
			LevelGenerator gen = logic.GetComponent<LevelGenerator>();
			gen.plainPercent = gen.obstaclePercent = 1;
			gen.plainRampPercent = gen.obstacleKillPercent = gen.turnPercent = gen.enemyPercent = gen.splitPathPercent = 0;
			GameLogic g = logic.GetComponent<GameLogic>();
			g.gameMode = EGameMode.Endless;
			g.NumberOfCoins = -1;
			// The difficulty: an obstacle after each plain piece; 10% faster every 500 m, up to 50%.
			g.m_currentDifficulty = Build.Go("Difficulty", logic);
			Build.Add<MonoLevelRule>(g.m_currentDifficulty, r =>
			{
				r.m_rules.Add(new LevelRule { m_ruleType = ELevelRulesType.MustHaveAfter, m_cat = EPathCategory.Plain, m_targetCat = EPathCategory.Obstacle });
				r.m_rules.Add(new LevelRule { m_ruleType = ELevelRulesType.SpeedRule, m_firstFloat = 1.1f, m_secondFloat = 500f, m_thirdFloat = 1.5f });
			});
			logic.GetComponent<GameBehaviour>().ObjectiveDisplayScreen = ObjectiveScreen(GameObject.Find("UI Root (HUD)"));
		}

		static GameObject ObjectiveScreen(GameObject ui)
		{
			GameObject screen = Build.Go("ObjectiveScreen", ui, false);
			Build.Label(screen, "2X Name");
			ObjectiveScreen o = Build.Add<ObjectiveScreen>(screen, s => { s.levelSlider_btn = new UISlider[2]; s.ValueOwned_btn = new UILabel[2]; s.ValueNeeded_btn = new UILabel[2]; });
			for (int i = 0; i < 2; i++)
			{
				GameObject row = Build.Go("0" + i + "_Buttons", screen);
				Build.Label(row, "Task");
				Build.Label(Build.Go("ObjectiveButtonActive", row), "Done", "Done");
				Build.Go("ObjectiveButtonDeactive", row);
				o.ValueOwned_btn[i] = Build.Label(row, "Owned");
				o.ValueNeeded_btn[i] = Build.Label(row, "Needed");
				o.levelSlider_btn[i] = Build.Add<UISlider>(Build.Go("Bar", row));
			}
			Build.Button<ObjectiveScreenSkipPress>(screen, "Skip");
			return screen;
		}
	}
}
