// The story levels' assets (prefabs), blank placeholders of the right shape: the hero, the track
// pieces the chunk files name (lane splines, bonus spline, obstacle triggers), an enemy, pick-ups.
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
			Piece("Straight", PathType.Straight, EPathCategory.Plain, null);
			// A barrier in the left lane.
			Piece("Jump", PathType.Jump, EPathCategory.Obstacle, p => Box(p, "triggerJump", new Vector3(-Lane, 1f, 0f), new Vector3(1f, 2f, 1f)));
			Piece("End", PathType.End, EPathCategory.End, null);
			TurnPiece("TurnLeft", PathType.TurnLeft, -1f);
			TurnPiece("TurnRight", PathType.TurnRight, 1f);
			Resources.Register("Prefabs/Enemies/BMScavenger", Engine.Prefab("BMScavenger", e =>
			{
				Build.Add<Enemy>(e, x => { x.enemyType = Enemy.EnemyList.BMScavenger; x.Enemyshadow = Build.Go("Shadow", e); x.deathFx = Engine.Prefab("DeathFx", null); });
				Build.Add<CapsuleCollider>(e, c => { c.isTrigger = true; c.center = new Vector3(0f, 1f, 0f); });
				Build.Add<Animator>(e);
			}));
			Pickup(BonusItem.GetCoinPrefabPath(), BonusItem.BonusItemType.kBonusItemCoin);
			Pickup(BonusItem.GetCardPrefabPath(), BonusItem.BonusItemType.kBonusItemCard);
			Pickup(BonusItem.GetGemPrefabPath(), BonusItem.BonusItemType.kBonusItemGem);
		}

		static GameObject Hero(string name)
		{
			return Engine.Prefab(name, p =>
			{
				p.tag = "Player";
				GameObject armor = Build.Go("Armor", p);
				Build.Add<Player>(p, x => { x.m_wings = Build.Go("Wings", p, false); x.slashFx = Build.Go("SlashFx", p, false); x.m_TargetRenderer = armor; });
				Machine(p, Build.Add<PlayerMecanimBehaviour>(p), "Idle", "Run", "Turn~Run", "Jump:0.6>Run", "Slide:0.6>Run", "Attack:0.5>Run", "Damage:0.4>Run", "Dead", "EndLevel");
				Build.Add<PlayerSpeed>(p, s => s.MinRunSpeed = 8f);
				SkinnedMeshRenderer skin = Build.Add<SkinnedMeshRenderer>(armor, r => r.sharedMaterials = new[] { new Material((Shader)null) });
				Build.Add<PlayerArmor>(p, a => a.m_TargetRenderer = skin);
				GameObject body = Build.Go("Body", p);
				Build.Add<CharacterController>(body, c => { c.center = new Vector3(0f, 1f, 0f); c.radius = 0.4f; });
				Build.Add<PlayerTriggerHandler>(body);
				// The cutlass reaches a few steps ahead; the attack switches it on.
				Build.Add<CutlassHit>(Box(p, "CutlassCollision", new Vector3(0f, 1f, 3f), new Vector3(1.8f, 2f, 6f)).gameObject).GetComponent<BoxCollider>().enabled = false;
			});
		}

		// A straight track piece, registered under the path the chunk files use.
		static void Piece(string name, PathType type, EPathCategory category, Action<GameObject> more)
		{
			Resources.Register("Chunks/NovaPrime_Tangredi_J/" + name, Engine.Prefab(name, p =>
			{
				Build.Add<PathElement>(p, e => { e.Category = category; e.m_type = type; e.bounds = new Vector3(0f, 0f, PieceLength); });
				Build.Add<PathMesh>(p, m => { m.Category = category; m.m_type = type; m.ZiplineObstacleCenter = m.ZiplineObstacleLeft = m.ZiplineObstacleRight = m.m_plants = new GameObject[0]; });
				Build.Add<PathInfo>(p);
				GameObject lanes = Build.Go("Lanes", p);
				LaneGroup group = Build.Add<LaneGroup>(lanes, g => { g.LaneLeft = Points(lanes, "Left", -Lane, 0f); g.LaneCenter = Points(lanes, "Center", 0f, 0f); g.LaneRight = Points(lanes, "Right", Lane, 0f); });
				Build.Add<PathSpline>(p, s => { s.FirstLaneGroup = group; s.BonusItemSplineRoot = Points(p, "Bonus", 0f, 1f); });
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

		static GameObject Line(GameObject parent, string name, Vector3 from, Vector3 to)
		{
			GameObject s = Build.Go(name, parent);
			Build.Go("P0", s).transform.localPosition = from;
			Build.Go("P1", s).transform.localPosition = to;
			return s;
		}

		// A spline along the piece (its pivot in the middle, where the hero starts): its points,
		// sorted by name.
		static GameObject Points(GameObject parent, string name, float x, float y)
		{
			GameObject s = Build.Go(name, parent);
			Build.Go("P0", s).transform.localPosition = new Vector3(x, y, -PieceLength / 2f);
			Build.Go("P1", s).transform.localPosition = new Vector3(x, y, PieceLength / 2f);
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
