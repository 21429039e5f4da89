// The story levels' special sections and boss (jobs 18, 19), added to a level by Level() (the
// track pieces and the hero's part with the levels' assets): the states the game, camera and hero
// machines go through there; the track pieces of side view, action sequence, split path, free
// fall, zip line, wall run and the boss end (blank pieces whose lane groups follow each other
// along the piece, with the triggers the hero meets); the action-sequence enemy; the boss, the
// battle's state machine, books, camera rigs and HUD, the boss tutorial and the retry after a death. Chapter 1 mission 3 has them all (its chunk file),
// and after a death in its boss battle the short track in Levels/TutorialBoss.
using System;
using System.IO;
using UnityEngine;
using Fsm = AnimatorIngredient.EStateMachineAnimator;

namespace Host
{
	static partial class Scenes
	{
		static void LevelSpecial(TextAsset chunks)
		{
			GameObject logic = GameObject.Find("GameLogic");
			AddStates(logic.GetComponent<GameBehaviour>(), "SideView", "ActionSequence", "SplitPath", "EnteringFreeFall", "FreeFall", "ExitingFreeFall", "ZipLine", "BossBattle");
			AddStates(GameObject.Find("CameraFSM").GetComponent<CameraMechanimBehaviour>(), "SideView", "ActionSequenceView", "FreeFallView", "ZipLineView");
			if (chunks.text.Contains("/ActionSequence")) logic.GetComponent<GameLogic>().ActSeqEnemy = ActionSequenceEnemy();
			if (!chunks.text.Contains("/BossEnd")) return;
			string retry = Path.Combine(AppContext.BaseDirectory, "Resources", "Levels", "TutorialBoss", chunks.name + ".txt");
			if (File.Exists(retry)) logic.GetComponent<LevelGenerator>().TutorialBossFilePath = new TextAsset(chunks.name, File.ReadAllText(retry));
			BossBattle();
		}

		// The special sections' track pieces (made with the levels' assets).
		static void SpecialPieces()
		{
			Piece("SideViewStart", PathType.SideViewStart, EPathCategory.Sideview, 1);
			Piece("SideViewStraight", PathType.SideViewStraight, EPathCategory.Sideview, 1);
			Piece("SideViewEnd", PathType.SideViewEnd, EPathCategory.Sideview, 1);
			Piece("ActionSequenceStart", PathType.ActionSequenceStart, EPathCategory.ActionSequence, 1);
			Piece("ActionSequenceStraight", PathType.SideViewStraight, EPathCategory.ActionSequence, 1);
			Piece("ActionSequenceEnd", PathType.ActionSequenceEnd, EPathCategory.ActionSequence, 1);
			Piece("SplitPathStart", PathType.SplitPathStart, EPathCategory.SplitPath, 2);
			Piece("SplitPathStraight", PathType.SplitPathStraight, EPathCategory.SplitPath, 1);
			Piece("SplitPathEnd", PathType.SplitPathEnd, EPathCategory.SplitPath, 2);
			Piece("FreeFallStart", PathType.FreeFallStart, EPathCategory.Freefall, 1);
			Piece("FreeFallRockFree", PathType.FreeFallRockFree, EPathCategory.Freefall, 1);
			// The hero lands near the end of the fall.
			Piece("FreeFallEnd", PathType.FreeFallEnd, EPathCategory.Freefall, 1, p => Box(p, "triggerFreeFallEnd", new Vector3(0f, 1f, 10f), new Vector3(6f, 4f, 2f)));
			Piece("Zip_Start", PathType.Zip_Start, EPathCategory.Zipline, 3);
			Piece("Zip_Straight", PathType.Zip_Straight, EPathCategory.Zipline, 1);
			Piece("Zip_End", PathType.Zip_End, EPathCategory.Zipline, 2, p => Box(p, "triggerEndZipLine", new Vector3(0f, 1f, 5f), new Vector3(6f, 4f, 2f)));
			// The wall along the left lane: a swipe left there, from the left lane, runs on it.
			Piece("WallRunLeft", PathType.WallRunLeft, EPathCategory.WallRun, 1, p => Box(p, "EnterWallRunLeft", new Vector3(-Lane, 1f, 0f), new Vector3(1f, 2f, 16f)));
			Piece("BossEnd", PathType.BossEnd, EPathCategory.End, 2);
		}

		// The hero's states in the special sections and the boss battle (made with the hero's
		// prefab); the zip line is held by the "ZipLine" bool; a hit effect and the free-fall particles.
		static void HeroSpecials(GameObject hero)
		{
			hero.GetComponent<Player>().onHitFx = Build.Go("HitFx", hero, false);
			Build.Add<ParticleSystem>(Build.Go("FreeFallSpeedParticles", hero));
			AddStates(hero.GetComponent<PlayerMecanimBehaviour>(), "FreeFall_Jump:0.6>FreeFall", "FreeFall", "FreeFall_Out", "FreeFall_Damage:0.4>FreeFall", "FreeFall_Dead",
				"ZipLine_IN@ZipLine~ZipLine_OUT", "ZipLine_OUT:0.5>Run", "ZipLine_Damage:0.4>ZipLine_IN", "ZipLine_Dead", "WallRun:1>Run",
				"ActionSequence_Jump:0.6>Run", "ActionSequence_Slide:0.6>Run", "ActionSequence_Forward:0.3>Run", "ActionSequence_Backward:0.3>Run",
				"ActionSequence_Damage:0.4>Run", "ActionSequence_Dead", "BossBattleIdle", "BossBattleIntro:1>BossBattleIdle", "BossBattleStartAttack",
				"BossBattleEndAttack:1>BossBattleIdle", "BossBattleStartDefense", "BossBattleDodge:1>BossBattleIdle", "BossBattleDamage:1>BossBattleIdle", "BossBattleDie");
		}

		// The enemy of the action sequence: it keeps ahead of the hero (its pivot follows him) and
		// goes through its phases; each shakes, then throws its projectile back to where the hero
		// runs, so he steps back (swipe left) out of its way.
		static ActionSeqEnemy ActionSequenceEnemy()
		{
			GameObject pivot = Build.Go("ActionSeqPivot");
			GameObject e = Build.Go("ActionSeqEnemy", pivot);
			ActionSeqEnemy enemy = Build.Add<ActionSeqEnemy>(e, x => { x.EnteringSideOffset = x.ExitingSideOffset = new Vector3(0f, 0f, 30f); });
			GameObject mesh = Build.Go("Mesh", e);
			for (int i = 1; i <= 2; i++)
			{
				GameObject phase = Build.Go("Phase" + i, e);
				Projectile shot = Build.Add<Projectile>(Box(phase, "Projectile", new Vector3(0f, 1f, 0f), Vector3.one).gameObject);
				shot.tag = "Projectile";
				iTweenInterface shake = Build.Add<iTweenInterface>(phase, t => { t.m_target = mesh; t.m_eAction = iTweenInterface.EiTweenAction.eShakePosition; t.m_Vector = new Vector3(0.2f, 0.2f, 0f); t.m_time = 0.5f; });
				float attack = i * 0.5f;
				Build.Add<ActionSeqEnemyPhase>(phase, ph => { ph.m_Offset = new Vector3(0f, 0f, 10f); ph.m_AttackTime = attack; ph.m_Duration = 2f; ph.m_AttackMovement = shake; ph.m_Projectile = shot; ph.m_ProjectileDirection = new Vector3(0f, 0f, -1f); ph.m_ProjectileRange = 10f; ph.m_ProjectileSpeed = 3f; });
			}
			return enemy;
		}

		// The boss, the battle's state machine with its books and camera rigs, the boss HUD, the
		// boss tutorial and the retry after a death.
		static void BossBattle()
		{
			GameObject boss = Build.Go("Boss");
			Build.Add<Boss>(boss, b => { b.m_MaxHealth = 3; b.m_SpawnPosition = new Vector3(0f, 0f, 6f); b.m_SpawnRotation = new Vector3(0f, 180f, 0f); b.onHitFx = Build.Go("HitFx", boss, false); });
			Machine(Build.Add<BossMechanimBehaviour>(boss, m => m.UseAutomatedParamaters = true), "BattleIdle", "BattleStartDefense", "BattleStartAttack",
				"BattleDamage:1>BattleIdle", "BattleDodge:1>BattleIdle", "BattleEndAttack:1>BattleIdle", "BattleDie");
			GameObject light = Build.Go("PlayerLight");
			Build.Add<Light>(light);
			Build.Add<PlayerLight>(light);

			GameObject battle = Build.Go("BossBattleStateMachine");
			battle.tag = "BossBattleStateMachine";
			Build.Add<SimonSayFight>(battle);
			BossBattleBehaviour b = Build.Add<BossBattleBehaviour>(battle, x =>
			{
				x.m_AttackAnimProbability = new[] { 1 };
				x.m_CameraStartAttack = CameraRig(battle, "CamStartAttack", 4f);
				x.m_CameraEndAttack = CameraRig(battle, "CamEndAttack", 2f);
				x.m_CameraDefense = CameraRig(battle, "CamDefense", 4f);
				x.m_CameraDamage = CameraRig(battle, "CamDamage", 2f);
				x.m_CameraDodge = CameraRig(battle, "CamDodge", 2f);
				x.m_CameraDead = CameraRig(battle, "CamDead", 2f);
				// Slow motion from a quarter of the camera's move while the sequence shows.
				x.PlayerAnimInfo = new[] { Build.Add<BossBattleAnimInfo>(battle, i => { i.StartBulletTimePercentage = 25f; i.EndBulletTimePercentage = 80f; i.BulletTimeSpeed = 0.1f; }) };
				x.BossAnimInfo = x.PlayerAnimInfo;
			});
			Machine(b, "Idle", "Intro", "CheckFightStatus", "ShowCutLassSequence", "WaitPlayerInput", "CorrectSequence", "BadSequence", "PlayerWon_Outro", "PlayerLose_Outro", "EndBattle");
			GameObject books = GameObject.Find("Books");
			GameObject book = Book(books, "BossBattle");
			Book(books, "BossBattleFX");
			Recipe(book, global::Recipe.ERecipeName.eBossBattleIntro, Fsm.Player, "BossBattleIntro", "1.5");
			Recipe(book, global::Recipe.ERecipeName.eWhenBossDieInBossBattle, Fsm.Player, "2");
			Recipe(book, global::Recipe.ERecipeName.eWhenPlayerDieInBossBattle, Fsm.Player, "2");
			Recipe(book, global::Recipe.ERecipeName.eBossBattleEnd, Fsm.Player, "1");

			GameObject ui = GameObject.Find("UI Root (HUD)");
			// NGUI draws the HUD with an orthographic camera; touches are found on it.
			Camera uiCam = GameObject.Find("2D UICamera").GetComponent<Camera>();
			uiCam.orthographic = true;
			uiCam.orthographicSize = 1f;
			GameObject hud = Build.Go("BossBattle", ui);
			hud.tag = "BossHUD";
			GameObject.Find("HUD").GetComponent<HudManager>().guiBossBattle = hud;
			Build.Add<HudBossBattle>(hud, h => { h.PlayerHealthBar = HealthNotches(hud, "PlayerHealth", 5); h.BossHealthBar = HealthNotches(hud, "BossHealth", 5); });
			GameObject names = Build.Go("Names", hud);
			Build.Add<SRC_HUDBossUpdateNames>(names, n => { n.bossName = Build.LocLabel(names, "Boss", "BossName_Chapter1"); n.playerName = Build.Label(names, "Player"); });
			GameObject cutlass = Build.Go("Cutlass", hud);
			cutlass.tag = "BossBattleCutlass";
			for (int i = 1; i <= 4; i++) CutlassElement(cutlass, i < 4 ? "Tap" + i : "Swipe", new Vector3(-1.2f + (i - 1) * 0.8f, -0.5f, 0f), i == 4);

			// The tutorial: "Fight", then a swipe to the right on its bar starts the battle.
			GameObject tut = Build.Go("BossTutorial", ui);
			Build.Add<TutorialBossBattle>(tut, t =>
			{
				t.FightMsg = TutorialMessage(tut, "Fight", "Fight!");
				t.IntroMsg = TutorialMessage(tut, "Intro", "");
				t.SwipeMsg = Build.Label(t.IntroMsg, "Swipe", "Swipe right").gameObject;
				Build.Add<UICutlassElement>(t.SwipeMsg, c => c.m_Type = UICutlassElement.EElementType.eSlider);
				t.SwipeBase = Build.Add<UISprite>(Build.Go("SwipeBase", t.SwipeMsg));
				t.SwipeBase.transform.localScale = new Vector3(1.5f, 0.4f, 1f);
			});
			GameObject again = Build.Go("TryAgain", ui);
			Build.Add<TutorialTryAgain>(again, t => { t.tutorial_message = TutorialMessage(again, "Message", "Try again!"); t.defaultTutorialMessages = Build.Go("Tutorials", again); });
		}

		// A camera move of the battle: the rig, its arm and the slot the main camera rides in.
		static Animation[] CameraRig(GameObject parent, string name, float seconds)
		{
			GameObject rig = Build.Go(name, parent);
			Build.Go("Slot", Build.Go("Arm", rig));
			return new[] { Build.Clips(rig, seconds, name) };
		}

		// Notches hp01.. whose "slot" shows a point of health.
		static UIHealthBar HealthNotches(GameObject parent, string name, int notches)
		{
			GameObject bar = Build.Go(name, parent);
			for (int i = 1; i <= notches; i++) Build.Label(Build.Go("hp" + i.ToString("00"), bar), "slot", "o");
			return Build.Add<UIHealthBar>(bar, h => h.m_MaxSprites = notches);
		}

		// A cutlass element: a tap button or a swipe bar where the finger goes (its first widget),
		// with its attack and defence fills.
		static void CutlassElement(GameObject parent, string name, Vector3 at, bool swipe)
		{
			GameObject e = Build.Go(name, parent);
			Build.Label(e, "Area", swipe ? "Swipe" : "Tap").transform.localScale = new Vector3(0.3f, 0.3f, 1f);
			UIFilledSprite attack = Build.Add<UIFilledSprite>(Build.Go("Attack", e)), defend = Build.Add<UIFilledSprite>(Build.Go("Defend", e));
			Animation anim = Build.Clips(e, 0.3f, "HudBoss_FingerButton", "HudBoss_FingerButtonPress", "HudBoss_Swipe", "HudBoss_SwipeDone");
			Build.Add<UICutlassElement>(e, c => c.m_Type = swipe ? UICutlassElement.EElementType.eSlider : UICutlassElement.EElementType.eButton);
			if (swipe) Build.Add<SRC_FillSwipeButton>(e, f => { f.anim = anim; f.attackTexture = attack; f.defendTexture = defend; f.delta = 0.1f; f.seconds = 0.05f; });
			else Build.Add<SRC_FillRoundButton>(e, f => { f.anim = anim; f.attackCircle = attack; f.defendCircle = defend; f.delta = 0.1f; f.seconds = 0.05f; });
			e.transform.localPosition = at;
		}

		static GameObject TutorialMessage(GameObject parent, string name, string text)
		{
			GameObject m = Build.Label(parent, name, text).gameObject;
			Build.Clips(m, 1f, name);
			m.SetActive(false);
			return m;
		}
	}
}
