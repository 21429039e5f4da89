// The story levels: one builder for every story mission scene, given the level's chunk file (the
// game's data in src/Resources/Levels, read by LevelGenerator). The track pieces, the hero, the
// enemy and the pick-ups are blank prefabs of the right shape; the state machines get small
// controllers, and the recipe books carry what only scene data would do.
using System;
using System.IO;
using UnityEngine;
using Fsm = AnimatorIngredient.EStateMachineAnimator;

namespace Host
{
	static partial class Scenes
	{
		const float PieceLength = 25f, Lane = 1.5f;
		static GameObject s_Male, s_Female;

		// The story missions' scenes, by the names the menu loads (SRC_LevelSectionLoadLevel): each
		// runs its level's chunk file, or chapter 1 mission 1's where it has none.
		static void RegisterLevels()
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", "Levels");
			foreach (string world in new[] { "NovaPrime_Ranger", "NovaPrime_City", "Nova_Tangredi", "Iphitos_Wildland", "Iphitos_lab" })
				foreach (string mission in new[] { "_L1", "_L2", "_LBonus1", "_L3" })
				{
					string level = world + mission, file = Path.Combine(folder, level + ".txt");
					if (!File.Exists(file)) file = Path.Combine(folder, "NovaPrime_Ranger_L1.txt");
					Engine.RegisterScene(level, () => Level(new TextAsset(level, File.ReadAllText(file)), EChunkType.NovaPrime_Tangredi_J));
				}
		}

		static void Level(TextAsset chunks, EChunkType world)
		{
			if (s_Male == null) LevelAssets();
			GameObject logic = Build.Go("GameLogic");
			logic.tag = "GameLogic";
			Build.Add<GameLogic>(logic, g => { g.gameMode = EGameMode.Story; g.DistanceBetweenCoins = 10f; g.playerMale = g.MaleSkipJack = s_Male; g.playerFemale = g.FemaleSkipJack = s_Female; });
			Machine(Build.Add<GameBehaviour>(logic), "Init", "SimpleRun", "GameOver", "SecondChance", "EndLevel", "Idle");
			Build.Add<PlayerHealth>(logic);
			Build.Add<CalmBalance>(logic);
			// A reference time for each of the 20 story levels (LastLevelPlayed - 1 indexes it).
			Build.Add<PlayerProgressionManager>(logic, p => p.m_PerfectTimePerLevel = new float[20]);
			Build.Add<PlayerConsumablesManager>(logic);
			Build.Add<PlayerUpgradesManager>(logic);
			Build.Add<LevelGenerator>(logic, g => { g.filePath = chunks; g.chunkType = world; });

			GameObject books = Build.Go("Books");
			GameObject rules = Book(books, "GameLogic");
			// The run starts once the level is in: the hero leaves Idle for Run.
			Recipe(rules, global::Recipe.ERecipeName.eStartLevel, Fsm.Player, "1", "Run");
			// After the death animation the game goes to GameOver (then the second chance).
			Recipe(rules, global::Recipe.ERecipeName.eGamePlayerDie, Fsm.GameLogic, "1.5", "GameOver");
			// A revived hero comes back through Idle, which sets him running again.
			Recipe(rules, global::Recipe.ERecipeName.eSecondChanceRestart, Fsm.Player, "Idle", "0.2", "!Idle", "Run");
			foreach (string title in new[] { "Player", "Camera", "SoundFX", "Music" }) Book(books, title);

			MenuInput(null);

			GameObject cam = Build.Go("CameraLogic");
			Build.Add<CameraLogic>(cam);
			GameObject view = Build.Go("CameraFSM", cam);
			Machine(Build.Add<CameraMechanimBehaviour>(view, c => c.UseAutomatedParamaters = true), "Idle", "RunView");
			Build.Add<Camera>(Build.Go("Main Camera", view)).tag = "MainCamera";

			LevelHud();
			LevelSpecial(chunks);
		}

		// The HUD (HudManager's objects), the pause menu, the countdown and the second-chance pop-up.
		static void LevelHud()
		{
			GameObject ui = Build.Go("UI Root (HUD)");
			GameObject uiCam = Build.Go("2D UICamera", ui);
			Build.Add<Camera>(uiCam);
			GameObject hud = Build.Go("HUD", ui);
			HudManager h = Build.Add<HudManager>(hud);
			h.guiHud = hud;
			h.distanceLabel = Build.Label(hud, "Distance");
			h.distanceMultiplierLabel = Build.Label(hud, "DistanceMultiplier");
			h.coinLabel = Build.Label(hud, "Credits Text");
			h.pauseButton = Build.Button<UIButtonOnClick>(hud, "PauseButton", b => b.function = EUIButtonFunctions.Pause).gameObject;
			Build.Go("CalmIndex", hud).tag = "HUD_CalmIndex";
			h.calmMultiplier = Build.Clips(Build.Label(hud, "Multiplier").gameObject, 0.5f, "HUD_Multiplier", "HUD_Multiplier_Change");
			h.calmMultiplierTitle = Build.Go("MultiplierTitle", hud, false);
			h.PlayerHealthBar = Build.Add<UIHealthBar>(Build.Go("HealthBar", hud));

			GameObject pause = h.guiPause = Build.Go("Pause", ui, false);
			Build.Add<HudPause>(pause);
			GameObject buttons = Build.Go("Buttons", pause);
			Build.Button<UIButtonOnClick>(buttons, "Resume", b => b.function = EUIButtonFunctions.Resume);
			Build.Button<UIButtonOnClick>(buttons, "MainMenu", b => { b.function = EUIButtonFunctions.LoadLevel; b.parameter = "menu"; });
			Build.Button<UIButtonOnClick>(buttons, "Restart", b => { b.function = EUIButtonFunctions.LoadLevel; b.parameter = ""; });
			Build.Button<UIButtonOnClick>(buttons, "Restart_tutorial", b => { b.function = EUIButtonFunctions.LoadLevel; b.parameter = "Tutorial"; });
			h.skinMale = Build.Label(pause, "SkinMale", "male ranger").gameObject;
			h.skinFemale = Build.Label(pause, "SkinFemale", "female ranger").gameObject;
			h.nickNameLabel = Build.Label(pause, "Name");
			h.rankLabel = Build.LocLabel(pause, "Rank");

			GameObject count = h.countdown = Build.Go("Countdown", ui, false);
			Build.Add<SRC_HUDCountdown>(count, c =>
			{
				c.countdown = count;
				c.anim = Build.Clips(count, 3f, "HUD_Countdown");
				c.count1 = Build.Label(count, "Count1", "1").gameObject;
				c.count2 = Build.Label(count, "Count2", "2").gameObject;
				c.count3 = Build.Label(count, "Count3", "3").gameObject;
				c.blockCollider = Build.Go("BlockCollider", count);
			});

			GameObject second = h.guiSecondChance = Build.Go("SecondChance", ui, false);
			h.secondChanceDescription = Build.LocLabel(second, "Description");
			h.secondChanceSlider = Build.Add<UISlider>(Build.Go("Timer", second));
			GameObject use = Build.Button<UIButtonOnClick>(second, "SecondChanceButton", b => b.function = EUIButtonFunctions.UseSecondChance).gameObject;
			h.secondChanceUseButtonTitle = Build.LocLabel(use, "UseTitle", "Common_But_Use").gameObject;
			h.secondChanceBuyButtonTitle = Build.LocLabel(use, "BuyTitle", "Common_But_Buy").gameObject;
			h.secondChanceGemsCostLabel = Build.Label(use, "GemsCost");
			h.secondChanceAmountLabel = Build.Label(second, "Amount");
			Build.Button<UIButtonOnClick>(second, "Cancel", b => b.function = EUIButtonFunctions.CancelSecondChance);

			// Where a coin won from an enemy flies to the HUD (Enemy.OnHit).
			GameObject fx = Build.Go("CoinFxManager", ui);
			fx.tag = "CoinFxManager";
			Build.Add<CoinPickupFx>(Build.Go("CoinFXManager", fx), c =>
			{
				c.coinToCreate = c.GoldCoinToCreate = Engine.Prefab("FxCoin", g => Build.Add<MeshFilter>(Build.Go("Mesh", g)));
				c.fxCamera = Build.Add<Camera>(Build.Go("FxCamera", fx));
				c.offset = new float[2];
			});
			LevelInventory(ui, h);
		}

		// A state machine with a small controller (an Animator on the machine's object) and its states.
		static void Machine(MecanimBehaviour fsm, params string[] states)
		{
			Build.Add<Animator>(fsm.gameObject, a => a.runtimeAnimatorController = new RuntimeAnimatorController());
			AddStates(fsm, states);
		}

		// States for a machine: every state is entered when its bool is set; "Name:seconds>Back" goes
		// back after the time, "Name~Back" when its bool is cleared, "Name@Bool" is entered by
		// another bool than its name.
		static void AddStates(MecanimBehaviour fsm, params string[] states)
		{
			RuntimeAnimatorController c = fsm.GetComponent<Animator>().runtimeAnimatorController;
			foreach (string s in states)
			{
				string[] p = s.Split(':', '>', '~', '@');
				fsm.mecanim_states.Add(p[0]);
				AnimatorControllerState st = c.AddState(p[0], s.Contains(":") ? float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture) : 1f, s.Contains(">") || s.Contains("~") ? p[p.Length - 1] : null);
				st.returnWhenFalse = s.Contains("~");
				if (s.Contains("@")) st.parameter = p[1];
			}
		}

		static GameObject Book(GameObject parent, string title)
		{
			GameObject b = Build.Go(title, parent);
			Build.Add<CookeryBook>(b, c => c.m_Title = title);
			return b;
		}

		// A recipe of steps one after another: a delay ("1.5" seconds) or setting a bool ("!Name"
		// clears it) of a state machine's animator.
		static void Recipe(GameObject book, Recipe.ERecipeName type, Fsm fsm, params string[] steps)
		{
			GameObject r = Build.Go(type.ToString(), book);
			Build.Add<Recipe>(r, x => x.m_Type = type);
			Build.Add<IngredientSequence>(r);
			for (int i = 0; i < steps.Length; i++)
			{
				string step = steps[i];
				GameObject go = Build.Go((i + 1).ToString(), r);
				float delay;
				if (float.TryParse(step, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out delay))
					Build.Add<DelayIngredient>(go, d => d.m_Amount = delay);
				else Build.Add<AnimatorIngredient>(go, a =>
				{
					a.m_eStateMachineAnimator = fsm;
					a.m_eEventType = AnimatorIngredient.EEventType.Bool;
					a.m_ParameterName = step.TrimStart('!');
					a.m_bValue = !step.StartsWith("!");
				});
			}
		}
	}
}
