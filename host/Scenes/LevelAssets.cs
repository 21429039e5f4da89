// The levels' assets (prefabs), blank placeholders of the right shape: the hero, the track pieces
// the chunk files and the endless worlds name (lane splines, bonus spline, obstacle triggers, the
// special sections' pieces), an enemy, pick-ups and power-ups.
using System;
using UnityEngine;

namespace Host
{
	static partial class Scenes
	{
		static void LevelAssets()
		{
			s_Male = Hero("PlayerMale");
			s_Female = Hero("PlayerFemale");
			// The obstacles bar the left lane.
			Func<string, Action<GameObject>> barred = trigger => p => Box(p, trigger, new Vector3(-Lane, 1f, 0f), new Vector3(1f, 2f, 1f));
			Piece("Straight", PathType.Straight, EPathCategory.Plain, 1);
			Piece("Jump", PathType.Jump, EPathCategory.Obstacle, 1, barred("triggerJump"));
			Piece("Slide", PathType.Slide, EPathCategory.Obstacle, 1, barred("triggerSlide"));
			Piece("Slide_jump", PathType.Slide_jump, EPathCategory.Obstacle, 1, barred("triggerJumpSlide"));
			Piece("End", PathType.End, EPathCategory.End, 1);
			TurnPiece("TurnLeft", PathType.TurnLeft, -1f);
			TurnPiece("TurnRight", PathType.TurnRight, 1f);
			SpecialPieces();
			Resources.Register("Prefabs/Enemies/BMScavenger", Engine.Prefab("BMScavenger", e =>
			{
				Build.Add<Enemy>(e, x => { x.enemyType = Enemy.EnemyList.BMScavenger; x.Enemyshadow = Build.Go("Shadow", e); x.deathFx = Engine.Prefab("DeathFx", null); });
				Build.Add<CapsuleCollider>(e, c => { c.isTrigger = true; c.center = new Vector3(0f, 1f, 0f); });
				Build.Add<Animator>(e);
			}));
			Pickup(BonusItem.GetCoinPrefabPath(), BonusItem.BonusItemType.kBonusItemCoin);
			Pickup(BonusItem.GetCardPrefabPath(), BonusItem.BonusItemType.kBonusItemCard);
			Pickup(BonusItem.GetGemPrefabPath(), BonusItem.BonusItemType.kBonusItemGem);
			// The power-ups EventProcessManager lets the endless track carry.
			string[] powerUps = { BonusItem.GePsyche_GelPrefabPath(), BonusItem.GeRanger_Wings_prefabPath(), BonusItem.GeRanger_Shield_prefabPath(), BonusItem.GeCredit_Magnet_prefabPath(), BonusItem.GeHealth_Gel_prefabPath() };
			for (int i = 0; i < powerUps.Length; i++) Pickup(powerUps[i], BonusItem.BonusItemType.kBonusItemPsycheGel + i);
		}

		static GameObject Hero(string name)
		{
			return Engine.Prefab(name, p =>
			{
				p.tag = "Player";
				GameObject armor = Build.Go("Armor", p);
				Build.Add<Player>(p, x => { x.m_wings = Build.Go("Wings", p, false); x.slashFx = Build.Go("SlashFx", p, false); x.m_TargetRenderer = armor; });
				Machine(Build.Add<PlayerMecanimBehaviour>(p), "Idle", "Run", "Turn~Run", "Jump:0.6>Run", "Slide:0.6>Run", "Attack:0.5>Run", "Damage:0.4>Run", "Dead", "EndLevel");
				Build.Add<PlayerSpeed>(p, s => s.MinRunSpeed = 8f);
				SkinnedMeshRenderer skin = Build.Add<SkinnedMeshRenderer>(armor, r => r.sharedMaterials = new[] { new Material((Shader)null) });
				Build.Add<PlayerArmor>(p, a => a.m_TargetRenderer = skin);
				GameObject body = Build.Go("Body", p);
				Build.Add<CharacterController>(body, c => { c.center = new Vector3(0f, 1f, 0f); c.radius = 0.4f; });
				Build.Add<PlayerTriggerHandler>(body);
				// The cutlass reaches a few steps ahead; the attack switches it on.
				Build.Add<CutlassHit>(Box(p, "CutlassCollision", new Vector3(0f, 1f, 3f), new Vector3(1.8f, 2f, 6f)).gameObject).GetComponent<BoxCollider>().enabled = false;
				HeroMagnet(p);
				HeroSpecials(p);
			});
		}

		// A straight track piece, registered under the path the chunk files use: its lane groups
		// (root, second, third) share its length one after another.
		static void Piece(string name, PathType type, EPathCategory category, int groups, Action<GameObject> more = null)
		{
			Resources.Register("Chunks/NovaPrime_Tangredi_J/" + name, Engine.Prefab(name, p =>
			{
				Build.Add<PathElement>(p, e => { e.Category = category; e.m_type = type; e.bounds = new Vector3(0f, 0f, PieceLength); });
				Build.Add<PathMesh>(p, m => { m.Category = category; m.m_type = type; m.ZiplineObstacleCenter = m.ZiplineObstacleLeft = m.ZiplineObstacleRight = m.m_plants = new GameObject[0]; });
				Build.Add<PathInfo>(p);
				// The splines run along the piece (its pivot in the middle, where the hero starts).
				PathSpline spline = Build.Add<PathSpline>(p, s => s.BonusItemSplineRoot = Line(p, "Bonus", new Vector3(0f, 1f, -PieceLength / 2f), new Vector3(0f, 1f, PieceLength / 2f)));
				float length = PieceLength / groups;
				ELaneGroup[] types = { ELaneGroup.ELaneGroupRoot, ELaneGroup.ELaneGroupSecond, ELaneGroup.ELaneGroupThird };
				LaneGroup[] g = new LaneGroup[3];
				for (int i = 0; i < groups; i++)
				{
					float z = -PieceLength / 2f + i * length;
					g[i] = Lanes(p, types[i], new Vector3(0f, 0f, z), new Vector3(0f, 0f, z + length), Vector3.right);
				}
				spline.FirstLaneGroup = g[0]; spline.SecondLaneGroup = g[1]; spline.ThirdLaneGroup = g[2];
				if (more != null) more(p);
			}));
		}

		// A turn piece (dir -1 left, 1 right): the root lane group runs to the corner in the middle,
		// the second and third lead off to that side, where the next piece follows, turned; the turn
		// zone ("inputZone", the piece's turn colliders) lies before the corner.
		static void TurnPiece(string name, PathType type, float dir)
		{
			Resources.Register("Chunks/NovaPrime_Tangredi_J/" + name, Engine.Prefab(name, p =>
			{
				float h = PieceLength / 2f;
				GameObject zone = Build.Go("TurnColliders", p);
				Box(zone, "inputZone", new Vector3(0f, 1f, -h / 2f), new Vector3(4f * Lane, 4f, h));
				Build.Add<PathElement>(p, e => { e.Category = EPathCategory.Turn; e.m_type = type; e.bounds = new Vector3(dir * PieceLength, 0f, 0f); e.rotation = new Vector3(0f, dir * 90f, 0f); e.turnColliders = zone; });
				Build.Add<PathMesh>(p, m => { m.Category = EPathCategory.Turn; m.m_type = type; m.ZiplineObstacleCenter = m.ZiplineObstacleLeft = m.ZiplineObstacleRight = m.m_plants = new GameObject[0]; });
				Build.Add<PathInfo>(p);
				Vector3 corner = Vector3.zero, side = new Vector3(dir * h / 2f, 0f, 0f), right = new Vector3(0f, 0f, -dir);
				Build.Add<PathSpline>(p, s =>
				{
					s.BonusItemSplineRoot = Line(p, "Bonus", new Vector3(0f, 1f, -h), new Vector3(0f, 1f, 0f));
					s.FirstLaneGroup = Lanes(p, ELaneGroup.ELaneGroupRoot, new Vector3(0f, 0f, -h), corner, Vector3.right);
					s.SecondLaneGroup = Lanes(p, ELaneGroup.ELaneGroupSecond, corner, side, right);
					s.ThirdLaneGroup = Lanes(p, ELaneGroup.ELaneGroupThird, side, side * 2f, right);
				});
			}));
		}

		// A lane group from one point to another, its side lanes a lane apart ('right': the hero's right).
		static LaneGroup Lanes(GameObject piece, ELaneGroup type, Vector3 from, Vector3 to, Vector3 right)
		{
			GameObject lanes = Build.Go(type.ToString(), piece);
			return Build.Add<LaneGroup>(lanes, g => { g.Type = type; g.LaneLeft = Line(lanes, "Left", from - right * Lane, to - right * Lane); g.LaneCenter = Line(lanes, "Center", from, to); g.LaneRight = Line(lanes, "Right", from + right * Lane, to + right * Lane); });
		}

		// A spline of two points (sorted by name).
		static GameObject Line(GameObject parent, string name, Vector3 from, Vector3 to)
		{
			GameObject s = Build.Go(name, parent);
			Build.Go("P0", s).transform.localPosition = from;
			Build.Go("P1", s).transform.localPosition = to;
			return s;
		}

		static BoxCollider Box(GameObject parent, string name, Vector3 center, Vector3 size)
		{
			return Build.Add<BoxCollider>(Build.Go(name, parent), c => { c.isTrigger = true; c.center = center; c.size = size; });
		}

		static void Pickup(string path, BonusItem.BonusItemType type)
		{
			Resources.Register(path, Engine.Prefab(type.ToString(), g =>
			{
				g.tag = "BonusItem";
				Build.Add<BonusItem>(g, b => { b.m_BonusType = type; b.m_Value = 1; });
				Build.Add<BoxCollider>(g, c => { c.isTrigger = true; c.size = new Vector3(0.6f, 0.6f, 0.6f); });
			}));
		}
	}
}
