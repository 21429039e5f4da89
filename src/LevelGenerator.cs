/*
 * Builds the running track ahead of the player from pooled terrain pieces, placed end to end. In
 * story mode the pieces come in order from a text layout, and in endless mode they are chosen by
 * rule and weighted chance. Start preloads the pools and generates the opening piece, and
 * FixedUpdate then calls GenerateTrack whenever too few spawned pieces remain ahead of the passed
 * count. In endless mode CheckRules picks each next PathType from the last spawned piece. It
 * either continues an active multi-piece sequence (side view, free fall, split path, action
 * sequence, zip line) through its counter and flag, or draws a weighted category. SpawnPiece
 * places every piece at the shared end pose, links it to the previous piece and adds pickups.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Level generator will keep a list of pieces that are around the Player.
/// </summary>
public class LevelGenerator : MonoSingleton<LevelGenerator>
{
	/// <summary>
	/// Relative weights for the weighted category draws, not true percentages; a weight of 0
	/// removes that category from the draw.
	/// </summary>
	public int plainPercent = 1;
	public int plainRampPercent = 1;
	public int obstaclePercent = 1;
	public int obstacleKillPercent = 1;
	public int turnPercent = 1;
	public int enemyPercent = 1;
	public int splitPathPercent = 1;
	public int wallRunPercent = 1;
	
	/// <summary>
	/// Inclusive length ranges for multi-piece sequences: GetRandomFromCategory passes Max+1 to
	/// UnityEngine.Random.Range, whose int form excludes the upper bound, so Min 5 and Max 10 give
	/// 5 to 10 middle pieces before the end piece.
	/// </summary>
	public int MinSideViewLength = 5;
	public int MaxSideViewLength = 10;

	public int MinFreeFallLength = 5;
	public int MaxFreeFallLength = 10;

	public int MinSplitPathLength = 5;
	public int MaxSplitPathLength = 10;

	public int MinActionSequenceLength = 10;
	public int MaxActionSequenceLength = 30;

	public int MinZipLineLength = 5;
	public int MaxZipLineLength = 10;
	
	/// <summary>
	/// Story layout: one piece per non-empty line, the prefab name first, then optional
	/// ';'-separated enemy prefab names.
	/// </summary>
	public TextAsset filePath;
	public TextAsset TutorialBossFilePath;

	/// <summary>
	/// In story mode this selects the asset bundle for chunk prefabs; in endless mode its name is
	/// the Resources folder that PreloadEndlessMode loads.
	/// </summary>
	public EChunkType chunkType;
	
	/// <summary>
	/// Each sequence has a remaining-piece counter and an active flag. GetRandomFromCategory sets
	/// both when it chooses the start piece, the matching Get...RandomPiece method decrements the
	/// counter once per piece, and the flag clears when the end piece is returned.
	/// </summary>
	private int m_iChosenSideViewLength;
	private bool m_bSideViewPath;

	private int m_iChosenFreeFallLength;
	private bool m_bFreeFallPath;

	private int m_iChosenSplitPathLength;
	private bool m_bSplitPath;

	private int m_iChosenActionSequenceLength;
	private bool m_bActionSequence;

	private int m_iZipLineLength;
	
	public bool FreeFallMode{
		get { return m_bFreeFallPath; }
	}
	
	public bool SplitPathMode{
		get { return m_bSplitPath; }
	}

	public bool ActionSequenceMode{
		get { return m_bActionSequence; }
	}

	public bool m_bZipLine{
		get;
		set;
	}
	
	/// <summary>
	/// Set when a Split piece is chosen; GenerateEndlessPiece adds nothing while it stays true.
	/// </summary>
	[HideInInspector]
	public bool WaitOnTSplit = false;
	
	/// <summary>
	/// The last two spawned pieces, passed together to the pickup and gem placement calls.
	/// </summary>
	private Transform currentTransform;
	private Transform previousTransform;
	private GameObject currentSpawnedPiece;
	/// <summary>
	/// endPos and endRotation are where the next piece starts; prevPos and prevRotation keep the
	/// last piece's exit offset and rotation so GetStraightAfterSplit can undo that advance.
	/// </summary>
	Vector3 endPos = Vector3.zero;
	Vector3 prevPos = Vector3.zero;
	Quaternion endRotation = Quaternion.Euler(0, 0, 0);
	Quaternion prevRotation = Quaternion.Euler(0, 0, 0);

	[HideInInspector]
	public PathType SplitTDirection = PathType.None;

	/// <summary>
	/// Added to the end height after a FreeFallStart or FreeFallEnd piece, so the following piece
	/// starts that much higher.
	/// </summary>
	public float FreeFallChunkOffset = 300;

	//Endless mode pieces to spawn
	//Must be at least 2 because we need to have one past piece always active.
	private int stackSize = 7; 
	
	// Preload Amount of piece. Not included Reusable piece.
	private int preloadCount = 5;


	/// <summary>
	/// Counts repeated same-direction turns inside a split path; only a forced direction flip
	/// resets it.
	/// </summary>
	private int m_consecutiveTurns = 0;

	/// <summary>
	/// Shared generator for GetRandomFromCategory; the other random helpers create a new
	/// System.Random on each call.
	/// </summary>
	private static readonly System.Random s_categoryRandom = new System.Random();

	/// <summary>
	/// Story queue of pieces with their enemy prefabs, filled in file order by PreloadStoryMode and
	/// consumed from the front by GenerateStoryPiece.
	/// </summary>
	private List<KeyValuePair<PathMesh,List<GameObject>>> track = new List<KeyValuePair<PathMesh,List<GameObject>>>();

	//List of all the available pieces for this environment that are not in the ReusablePath list.
	// The int represents spawn amount before a reentry
	private Dictionary<PathType, int> dAvailableMeshes  = new Dictionary<PathType, int>();
	
	/// <summary>
	/// SpawnPiece reads the selected category to decide zip line obstacles and pickups, and
	/// CheckRules reads it to continue an active sequence.
	/// </summary>
	EPathCategory m_eSelectedCategory = EPathCategory.None;
	PathType m_eSelectedType = PathType.None;
	PathType m_previousTurn = PathType.None;

	/// <summary>
	/// The pools are set up before any piece is generated: PreloadLogic runs first, then the mode's
	/// pieces and 50 coins are preloaded, then one GenerateTrack call builds the opening track
	/// (four Straight pieces in endless mode).
	/// </summary>
	void Start()
	{
		GameBehaviour.isObjectiveScreenOn = false;
		m_bZipLine = false;
		TerrainPool.Instance.PreloadLogic();

		//Story mode Pieces preload
		if(MonoSingleton<GameLogic>.Instance.IsStoryMode())
		{
			PreloadStoryMode();
		}
		else
		{
			PreloadEndlessMode();
		}

		BonusPool.Instance.Preload(BonusItem.BonusItemType.kBonusItemCoin, 50);

		//Generate first chunks
		for (int i = 0; i < 1; ++i)
		{
			GenerateTrack();
		}
	}

	/// <summary>
	/// A BossBattleDeath value of 1 switches to the tutorial boss layout for this load only,
	/// because the preference is reset to 0 straight away.
	/// </summary>
	void PreloadStoryMode()
	{
		string [] tempArray;

		if (PlayerPrefs.GetInt("BossBattleDeath")==1)
		{
			if (TutorialBossFilePath != null)
			{
				tempArray = TutorialBossFilePath.text.Split( '\n' );
			}
			else
			{
				Debug.LogError("Cant find tutorial filepath");
				tempArray = filePath.text.Split('\n');
			}
			PlayerPrefs.SetInt("BossBattleDeath" , 0);
			if( MonoSingleton<TutorialTryAgain>.Instance != null)
			{
				MonoSingleton<TutorialTryAgain>.Instance.DeactivateDefaultTutorialMessages();
			}
		}
		else
		{
			tempArray = filePath.text.Split( '\n' );
		}

		foreach (string line in tempArray)
		{
			if (line.Length > 0)
			{
				string[] split = line.Split( '/' );
				string cat = split[0].Trim();
				
				split = line.Split( ';' );
				
				Debug.Log("split[0] = " + split[0] +" chunkType = "+chunkType);
				
				// Resources
				GameObject chunkResource = null;
				
				// Only NovaPrime_Tangredi_J loads a chunk here; with any other chunkType the
				// resource stays null, so each line is logged and skipped and track stays empty.
				switch(chunkType)
				{
				case EChunkType.NovaPrime_Tangredi_J:
				{
					chunkResource = Utility.LoadResource(split[0].Trim(),LoadAssetBundles.abNovaPrime_Tangredi_J) as GameObject;
					break;
				}
				}
				
				if (!chunkResource)
				{
					Debug.LogError("cant find prefab " + split[0]);
					continue;
				}
				
				List<GameObject> EnemyArrayList = new List<GameObject>();
				split = line.Split( ';' );
				
				// Each field after the first ';' is loaded with .prefab appended. Failed loads are
				// still added as null and CreateEnemy skips them, so later enemies keep their list
				// index, which sets their lane.
				for (int i = 1; i < split.Count(); ++i)
				{
					GameObject Obstacle = Utility.LoadResource(split[i] + ".prefab",LoadAssetBundles.abResources) as GameObject;
					EnemyArrayList.Add(Obstacle);
				}
				// One pooled instance per story chunk; the prefab's PathMesh is later read for its
				// type and category.
				TerrainPool.Instance.Preload(chunkResource as GameObject,1);
				track.Add(new KeyValuePair<PathMesh,List<GameObject>>(chunkResource.GetComponent<PathMesh>(), EnemyArrayList));

			}
		}
	}

	/// <summary>
	/// Pools every prefab in the chunkType folder preloadCount times and registers its PathType in
	/// dAvailableMeshes, which later decides whether a chosen type can be spawned; prefabs sharing
	/// a type share one entry.
	/// </summary>
	void PreloadEndlessMode()
	{
		List<GameObject> chunks = Resources.LoadAll(chunkType.ToString()).Cast<GameObject>().ToList();
		foreach (var subPiece in chunks)
		{
			TerrainPool.Instance.Preload(subPiece, preloadCount);

			PathType type = subPiece.GetComponent<PathMesh>().m_type;
			if(!dAvailableMeshes.ContainsKey(type))
			{
				dAvailableMeshes.Add(subPiece.GetComponent<PathMesh>().m_type , 5);
			}
		}

		if (!MonoSingleton<GameLogic>.Instance.IsStoryMode())
		{
			MonoSingleton<EventProcessManager>.Instance.BroadcastMessage("ResetPowerupSpawnDistance");
		}
		WaitOnTSplit = false;
	}

	/// <summary>
	/// Generates while fewer than stackSize - 1 spawned pieces lie beyond the passed count. With
	/// stackSize 7 and 10 pieces spawned, 5 passed tracks gives 5 &gt; 4, so a piece is added.
	/// </summary>
	void FixedUpdate()
	{
		// Generate if needed.
		if (TerrainPool.Instance.PassedTracks > TerrainPool.Instance.TotalSpawned - stackSize + 1)
		{
			GenerateTrack();
		}
	}

	/// <summary>
	/// One call can spawn several pieces, for example an end piece plus its two trailing straights.
	/// </summary>
	public void GenerateTrack()
	{
		if(MonoSingleton<GameLogic>.Instance.IsStoryMode())
		{
			GenerateStoryPiece();
		}
		else
		{
			GenerateEndlessPiece();
		}
	}

	/// <summary>
	/// The category is set before GetPiece so that SpawnPiece uses it for pickups. Enemies are then
	/// attached by list index to the piece just spawned. An empty queue spawns nothing.
	/// </summary>
	void GenerateStoryPiece()
	{
		if (track.Count > 0)
		{
			PathMesh m  = track[ 0 ].Key;
			List<GameObject> enemies = track[0].Value;
			PathType type = m.m_type;
			
			m_eSelectedCategory = m.Category;
			
			track.RemoveAt(0);
			GetPiece(type);
			
			for( int i=0; i<enemies.Count; ++i)
			{
				CreateEnemy(enemies[i] , i);
			}
		}
	}

	/// <summary>
	/// Works from the type of the last spawned piece rather than m_eSelectedType, so lead-in pieces
	/// that SpawnPiece added directly, such as zip line or free fall straights, count as the
	/// previous piece.
	/// </summary>
	void GenerateEndlessPiece()
	{
		if(GameBehaviour.isObjectiveScreenOn)
		{
			return ;
		}

		// Wait till picked side path
		if (WaitOnTSplit)
		{
			return;
		}

		//If this is the first piece. Start it on straight pieces
		if (!currentSpawnedPiece)
		{
			// With nothing spawned yet, the track opens with four Straight pieces and no rule
			// check.
			GetPiece(PathType.Straight);
			GetPiece(PathType.Straight);
			GetPiece(PathType.Straight);
			GetPiece(PathType.Straight);
			return;
		}

		//Get current path type
		PathType prevType = currentSpawnedPiece.GetComponent<PathElement>().GetPathType();

		//since we need to return to plain mode
		if (prevType == PathType.FreeFallEnd)
		{
			GetPiece(PathType.Straight);
			GetPiece(PathType.Straight);
			prevType = PathType.Straight; // make sure that we get a plain from the check rules after freefall
		}

		// CheckRules also updates the selected category, counters and flags, so it runs once per
		// generated piece.
		PathType type = CheckRules(prevType);

		PlayerProfile profile = SaveGameManager.Instance.PlayerSlot;

		// Only eMarathonChapter5 spawns FreeFallRockDoor; other levels get FreeFallRockUp in its
		// place.
		if(type == PathType.FreeFallRockDoor)//only marathon chapter 5 keeps this piece, other levels get a rock up piece instead
		{
			if(profile.LastLevelPlayed != ELevels.eMarathonChapter5)
				GetPiece(PathType.FreeFallRockUp);
			else
				GetPiece(type);
		}
		else
			GetPiece(type);

	}

	/// <summary>
	/// Priority runs in this order. After a Split, go straight from the chosen branch; after a
	/// sequence end piece, use a Straight. Otherwise continue an active sequence whose category is
	/// selected, use the drop zone draw, take LevelRulesManager.ProcessRules's type, or do the
	/// normal weighted draw if that type is None.
	/// </summary>
	PathType CheckRules(PathType type)
	{
		if (type == PathType.Split)
		{
			// Runs before the next piece is placed, because it rewrites endPos and endRotation
			// from the Split piece, which is still currentSpawnedPiece.
			GetStraightAfterSplit();
			//Static for why type has no enemy - value.  CheckRules must be called before we can do SpawnEnemies
			m_eSelectedCategory = EPathCategory.Plain;
			m_eSelectedType = PathType.Straight;
			return m_eSelectedType;
		}

		//ugly, but works :S
		if(type == PathType.SideViewEnd || type == PathType.FreeFallEnd || type == PathType.SplitPathEnd)
		{
			m_eSelectedCategory = EPathCategory.Plain;
			m_eSelectedType = PathType.Straight;
			return m_eSelectedType;
		}


		if(m_eSelectedCategory == EPathCategory.Sideview && m_bSideViewPath)
		{
			return GetSideViewRandomPiece();
		}
		else if(m_eSelectedCategory == EPathCategory.Freefall && m_bFreeFallPath)
		{
			return GetFreeFallRandomPiece(type);
		}
		else if(m_eSelectedCategory == EPathCategory.SplitPath && m_bSplitPath)
		{
			return GetSplitPathRandomPiece(type);
		}
		else if(m_eSelectedCategory == EPathCategory.ActionSequence && m_bActionSequence)
		{
			return GetActionSequenceRandomPiece();
		}
		else if(m_eSelectedCategory == EPathCategory.Zipline && m_bZipLine)
		{
			return GetZipLinePiece(type);
		}
		else if(LevelRulesManager.Instance.DropZoneActive)
		{
			return GetRandomPieceDuringDropZone();
		}

		PathType LastChapterPieceOccurState =  LevelRulesManager.Instance.ProcessRules(m_eSelectedCategory);
		if(LastChapterPieceOccurState != PathType.None)
			return LastChapterPieceOccurState;
		else
			return GetRandomPiece();
	}

	/// <summary>
	/// On Zip_Start, two Zip_Straight pieces are spawned directly first; they bypass GetPiece and
	/// the counter. Later calls return a random EPathZipline value cast to PathType, which relies
	/// on the two enums sharing values. With a length of 5, five random pieces follow and the sixth
	/// call returns Zip_End.
	/// </summary>
	PathType GetZipLinePiece(PathType type)
	{
		if(type == PathType.Zip_Start)
		{
			SpawnPiece(PathType.Zip_Straight);
			SpawnPiece(PathType.Zip_Straight);
		}

		Array values = null;
		System.Random r = new System.Random();
		
		
		if(m_iZipLineLength > 0 )
		{
			values = Enum.GetValues(typeof(EPathZipline));
			m_eSelectedType = (PathType)values.GetValue(r.Next(values.Length));
			m_iZipLineLength--;
			Debug.Log("m_eSelectedType:" + m_eSelectedType + " - length:"+ m_iZipLineLength);
		}
		else
		{
			m_eSelectedType = PathType.Zip_End;
			m_bZipLine = false;
		}
		
		return m_eSelectedType;
	}

	/// <summary>
	/// Same counter pattern without lead-in pieces; a length of 0 returns SideViewEnd on the first
	/// call.
	/// </summary>
	PathType GetSideViewRandomPiece()
	{
		Array values = null;
		System.Random r = new System.Random();


		if(m_iChosenSideViewLength > 0 )
		{
			values = Enum.GetValues(typeof(EPathSideView));
			m_eSelectedType = (PathType)values.GetValue(r.Next(values.Length));
			m_iChosenSideViewLength--;
		}
		else
		{
			m_eSelectedType = PathType.SideViewEnd;
			m_bSideViewPath = false;
		}

		return m_eSelectedType;
	}

	/// <summary>
	/// Two FreeFallRockFree pieces follow FreeFallStart before any random free fall piece is drawn.
	/// </summary>
	PathType GetFreeFallRandomPiece(PathType type)
	{
		//Setup rocks to be safe start
		if(type == PathType.FreeFallStart)
		{
			SpawnPiece(PathType.FreeFallRockFree);
			SpawnPiece(PathType.FreeFallRockFree);
		}

		Array values = null;
		System.Random r = new System.Random();
		
		
		if(m_iChosenFreeFallLength > 0 )
		{
			values = Enum.GetValues(typeof(EPathFreeFall));
			m_eSelectedType = (PathType)values.GetValue(r.Next(values.Length));
			m_iChosenFreeFallLength--;
			Debug.Log("m_eSelectedType:" + m_eSelectedType + " - m_iChosenFreeFallLength:"+ m_iChosenFreeFallLength);
		}
		else
		{
			m_eSelectedType = PathType.FreeFallEnd;
			m_bFreeFallPath = false;
		}
		
		return m_eSelectedType;
	}

	/// <summary>
	/// Repeated turns are capped: four Left turns in a row come out as Left, Left, Left, Right.
	/// Non-turn pieces and turns the other way leave the counter unchanged, so repeats are counted
	/// across them.
	/// </summary>
	PathType GetSplitPathRandomPiece(PathType prevType)
	{
		if(m_iChosenSplitPathLength > 0 )
		{	
			m_eSelectedType = LevelRulesManager.Instance.CheckRuleForSplitPath(prevType);

			if(m_eSelectedType == PathType.SplitPathTurnLeft || m_eSelectedType == PathType.SplitPathTurnRight)
			{
				if(m_eSelectedType == m_previousTurn )
				{
					m_consecutiveTurns++;

					if(m_consecutiveTurns > 2)
					{
						m_consecutiveTurns = 0;
						//Change the direction
						if(m_eSelectedType == PathType.SplitPathTurnLeft)
						{
							m_eSelectedType = PathType.SplitPathTurnRight;
						}
						else
						{
							m_eSelectedType = PathType.SplitPathTurnLeft;
						}

					}
				}

				m_previousTurn = m_eSelectedType;
			}

			m_iChosenSplitPathLength--;
		}
		else
		{
			m_eSelectedType = PathType.SplitPathEnd;
			m_bSplitPath = false;
		}

		return m_eSelectedType;
	}

	/// <summary>
	/// Same counter pattern as side view and free fall, using EPathActionSequence values and
	/// ActionSequenceEnd.
	/// </summary>
	PathType GetActionSequenceRandomPiece()
	{
		Array values = null;
		System.Random r = new System.Random();
		
		if(m_iChosenActionSequenceLength > 0 )
		{
			values = Enum.GetValues(typeof(EPathActionSequence));
			m_eSelectedType = (PathType)values.GetValue(r.Next(values.Length));
			m_iChosenActionSequenceLength--;
			Debug.Log("m_eSelectedType:" + m_eSelectedType + " - m_iChosenActionSequenceLength:"+ m_iChosenActionSequenceLength);
		}
		else
		{
			m_eSelectedType = PathType.ActionSequenceEnd;
			m_bActionSequence = false;
		}
		
		return m_eSelectedType;
	}

	PathType GetRandomPiece()
	{
		System.Random rand = new System.Random();

		Dictionary<EPathCategory, int> weightList = new Dictionary<EPathCategory, int> { 
			{ EPathCategory.Plain, plainPercent }, 
			{ EPathCategory.PlainRamp, plainRampPercent }, 
			{ EPathCategory.Obstacle, obstaclePercent },
			{ EPathCategory.ObstacleKill, obstacleKillPercent },
			{ EPathCategory.Turn, turnPercent },
			{ EPathCategory.Enemy, enemyPercent },
			{ EPathCategory.SplitPath, splitPathPercent },
		}; 

		// Random value
		int chance = rand.Next(weightList.Values.Sum() + 1);

		// chance is drawn from 0 to the weight sum inclusive and matched by running total. With
		// all seven weights at 1 in the listed order, chance runs from 0 to 7: 0 and 1 both pick
		// Plain and 7 picks SplitPath, so Plain gets 2 of 8 outcomes. If every weight is 0, None
		// is passed on.
		int cumul = 0;
		m_eSelectedCategory = EPathCategory.None;
		
		foreach (KeyValuePair<EPathCategory, int> v in weightList)
		{
			if (v.Value == 0) continue;
			
			cumul += v.Value;
			
			if (cumul >= chance)
			{
				m_eSelectedCategory = v.Key;
				break;
			}
		}
		
		m_eSelectedType = GetRandomFromCategory(m_eSelectedCategory);

		if (m_eSelectedType == PathType.Split)
		{
			WaitOnTSplit = true;
		}
		
		return m_eSelectedType;

	}

	/// <summary>
	/// Same scheme, but Turn and SplitPath are left out and WallRun is added.
	/// </summary>
	PathType GetRandomPieceDuringDropZone()
	{
		System.Random rand = new System.Random();

		Dictionary<EPathCategory, int> weightList = new Dictionary<EPathCategory, int> { 
			{ EPathCategory.Plain, plainPercent }, 
			{ EPathCategory.PlainRamp, plainRampPercent }, 
			{ EPathCategory.Obstacle, obstaclePercent },
			{ EPathCategory.ObstacleKill, obstacleKillPercent },
			{ EPathCategory.Enemy, enemyPercent },
			{ EPathCategory.WallRun, wallRunPercent },
		}; 

		// Random value
		int chance = rand.Next(weightList.Values.Sum() + 1);

		int cumul = 0;
		m_eSelectedCategory = EPathCategory.None;
		
		foreach (KeyValuePair<EPathCategory, int> v in weightList)
		{
			if (v.Value == 0) continue;
			
			cumul += v.Value;
			
			if (cumul >= chance)
			{
				m_eSelectedCategory = v.Key;
				break;
			}
		}
		
		m_eSelectedType = GetRandomFromCategory(m_eSelectedCategory);

		if (m_eSelectedType == PathType.Split)
		{
			WaitOnTSplit = true;
		}
		
		return m_eSelectedType;
		
	}
	
	/// <summary>
	/// Also makes the given category current. Sequence categories return their start piece and set
	/// their counter and flag, Enemy gives PathRobot, and the others draw from their own enum, cast
	/// to PathType.
	/// </summary>
	public PathType GetRandomFromCategory(EPathCategory cat)
	{
		m_eSelectedCategory = cat;
		
		Array values = null;
		System.Random r = s_categoryRandom;
		PathType type = PathType.None;

		switch (cat)
		{
			case EPathCategory.Plain:
			values = Enum.GetValues(typeof(EPathPlain));
			type = (PathType)values.GetValue(r.Next(values.Length));
			break;
			case EPathCategory.Obstacle:
			values = Enum.GetValues(typeof(EPathObstacle));
			type = (PathType)values.GetValue(r.Next(values.Length));

				break;
			case EPathCategory.Turn:
			values = Enum.GetValues(typeof(EPathTurn));
			type = (PathType)values.GetValue(r.Next(values.Length));
			break;
			case EPathCategory.PlainRamp:
			values = Enum.GetValues(typeof(EPathPlainRamp));
			type = (PathType)values.GetValue(r.Next(values.Length));
			break;
			case EPathCategory.ObstacleKill:
			values = Enum.GetValues(typeof(EPathObstacleKill));
			type = (PathType)values.GetValue(r.Next(values.Length));
			break;
			case EPathCategory.Sideview:
			type = PathType.SideViewStart;

			m_iChosenSideViewLength = UnityEngine.Random.Range(MinSideViewLength, MaxSideViewLength+1);
			Debug.Log("Chosen side view SIZE:" + m_iChosenSideViewLength);

			m_bSideViewPath = true;
			break;
			case EPathCategory.Freefall:
			type = PathType.FreeFallStart;

			m_iChosenFreeFallLength = UnityEngine.Random.Range(MinFreeFallLength, MaxFreeFallLength+1);
			Debug.Log("Chosen FreeFall SIZE:" + m_iChosenFreeFallLength);

			m_bFreeFallPath = true;
			break;
			case EPathCategory.Enemy:
			type = PathType.PathRobot;
			break;
			case EPathCategory.SplitPath:
			type = PathType.SplitPathStart;

			m_iChosenSplitPathLength = UnityEngine.Random.Range(MinSplitPathLength, MaxSplitPathLength+1);
			Debug.Log("Chosen SplitPath SIZE:" + m_iChosenSplitPathLength);

			m_bSplitPath = true;
			break;
			case EPathCategory.ActionSequence:
			MonoSingleton<PlayerProgressionManager>.Instance.HasActionSequence = true;
			type = PathType.ActionSequenceStart;
			
			m_iChosenActionSequenceLength = UnityEngine.Random.Range(MinActionSequenceLength, MaxActionSequenceLength+1);
			Debug.Log("Chosen Action Sequence SIZE:" + m_iChosenActionSequenceLength);
			
			m_bActionSequence = true;
			break;
			case EPathCategory.Zipline:
			type = PathType.Zip_Start;
			
			m_iZipLineLength = UnityEngine.Random.Range(MinZipLineLength, MaxZipLineLength+1);
			
			m_bZipLine = true;
			break;
		case EPathCategory.WallRun:
			values = Enum.GetValues(typeof(EPathWallRun));
			type = (PathType)values.GetValue(r.Next(values.Length));
			break;
			default:
			type = PathType.None;
			break;
		}

		//Missing a category above?
		if (type == PathType.None)
		{
			Debug.LogError("Cant find a path type from the chosen category!" + cat);
		}

		//Check if type exists or if this path is blacklisted
		if (TypeDoesntExist(type))
		{
			m_eSelectedCategory = EPathCategory.Plain;
			return GetRandomFromCategory(m_eSelectedCategory);
		}

		return type;

	}
	
	/// <summary>
	/// A type is available only if a pooled prefab registered it. On a miss the zip line, action
	/// sequence, split path and free fall flags are cleared.
	/// </summary>
	bool TypeDoesntExist(PathType type)
	{
		if (!dAvailableMeshes.ContainsKey(type))
		{
			m_bZipLine = false;
			m_bActionSequence = false;
			m_bSplitPath = false;
			m_bFreeFallPath = false;
			
			Debug.LogWarning("This environment doesnt have this piece :" + type);
			return true;
		}
		return false;
	}

	/// <summary>
	/// In endless mode each sequence end piece is followed by two Straight pieces; story mode
	/// spawns only the listed piece.
	/// </summary>
	void GetPiece(PathType type)
	{
		SpawnPiece(type);

		if (!MonoSingleton<GameLogic>.Instance.IsStoryMode())
		{
			if (type == PathType.Zip_End || type == PathType.ActionSequenceEnd || type == PathType.FreeFallEnd || type == PathType.SideViewEnd || type == PathType.SplitPathEnd )
			{
				SpawnPiece(PathType.Straight);
				SpawnPiece(PathType.Straight);
			}
		}
	}

	/// <summary>
	/// The exit offset bounds is local and is rotated by the current end rotation. From identity,
	/// bounds (0,0,10) with rotation (0,90,0) moves the end 10 along z and turns it 90 degrees
	/// about y, so the next piece's (0,0,10) becomes a step along x. A null spawn changes nothing.
	/// </summary>
	void SpawnPiece(PathType type)
	{
		
		GameObject TerrainPiece = TerrainPool.Instance.Spawn(type);
		
		// A null piece is logged and nothing is spawned.
		if (TerrainPiece == null)
		{
			Debug.LogError("Could not find piece of type: " + type);
			return;
		}
		
		TerrainPiece.name = "Path" + TerrainPool.Instance.TotalSpawned;
		TerrainPiece.transform.position = endPos;
		TerrainPiece.transform.rotation = endRotation;
		
		// Saved before currentTransform moves on, so the pickup calls below receive both the
		// previous and the new piece.
		previousTransform = currentTransform;
		
		if (currentSpawnedPiece)
		{
			currentSpawnedPiece.GetComponent<PathElement>().nextChunk = TerrainPiece;
		}
		
		currentSpawnedPiece = TerrainPiece;
		currentTransform = currentSpawnedPiece.transform;
		
		prevPos = TerrainPiece.GetComponent<PathElement>().bounds;
		prevRotation = Quaternion.Euler(TerrainPiece.GetComponent<PathElement>().rotation);
		
		// The position advances before the rotation is composed; GetStraightAfterSplit undoes
		// these two steps in reverse order.
		endPos += endRotation * prevPos;
		endRotation *= prevRotation;


		if(type == PathType.FreeFallStart || type == PathType.FreeFallEnd)
		{
			endPos.y += FreeFallChunkOffset;
		}
		

		// Add track path to path List so powerups + coins etc.. will follow
		currentSpawnedPiece.GetComponent<PathSpline>().ConfigPaths();
		

		// On SD devices the first active child whose name contains FX_G is disabled.
		if (DeviceInfo.IsSD())
		{
			Transform FX_G = FindTransform(TerrainPiece.transform, "FX_G");
			
			if(FX_G)
			{
				FX_G.gameObject.SetActive(false);
			}
		}

		// Activates exactly one obstacle from the combined left, right and center arrays; Range
		// with int arguments excludes high, so the index is valid.
		if( m_eSelectedCategory == EPathCategory.Zipline && type == PathType.Zip_Straight)
		{
			GameObject[] ZiplineObstacleLeft = currentSpawnedPiece.GetComponentInChildren<PathMesh>().ZiplineObstacleLeft;
			GameObject[] ZiplineObstacleRight = currentSpawnedPiece.GetComponentInChildren<PathMesh>().ZiplineObstacleRight;
			GameObject[] ZiplineObstacleCenter = currentSpawnedPiece.GetComponentInChildren<PathMesh>().ZiplineObstacleCenter;
			
			List<GameObject> LstOl = new List<GameObject>();
			
			foreach (GameObject ZipObject in ZiplineObstacleLeft)
			{
				LstOl.Add(ZipObject);
			}
			
			foreach (GameObject ZipObject in ZiplineObstacleRight)
			{
				LstOl.Add(ZipObject);				
			}
			
			foreach (GameObject ZipObject in ZiplineObstacleCenter)
			{
				LstOl.Add(ZipObject);				
			}
			
			if(LstOl.Count > 0)
			{
				int high = LstOl.Count;
				int rand = UnityEngine.Random.Range(0, high);
				LstOl[rand].SetActive(true);
			}
		}
		
		PathElement PathElem = currentSpawnedPiece.GetComponent<PathElement>();



		// Adding collectibles as well as random enemies
		if (m_eSelectedCategory !=  EPathCategory.ActionSequence)
		{
			// Powerups are offered only in endless mode while bPowerUpSpawned is set, and a
			// successful placement resets the spawn distance. Coins are tried only when no card
			// was placed.
			if(!MonoSingleton<GameLogic>.Instance.IsStoryMode() && MonoSingleton<EventProcessManager>.Instance.bPowerUpSpawned)
			{
				bool Status = PathElem.AddPowerups(previousTransform, currentSpawnedPiece.transform, m_eSelectedCategory);
				
				if(Status)
				{
					//Resets powerup spawn distance
					//reduces percentage chance to spawn powerups
					MonoSingleton<EventProcessManager>.Instance.ResetPowerupSpawnDistance();				
				}
			}
			
			bool cardAdded = PathElem.AddCard(previousTransform, currentSpawnedPiece.transform, m_eSelectedCategory);
			
			if(!cardAdded)
			{
				cardAdded = PathElem.AddCoins(previousTransform, currentSpawnedPiece.transform, m_eSelectedCategory);
			}
		}

		if (!MonoSingleton<GameLogic>.Instance.IsStoryMode())
		{
			// In endless mode random enemies go only on robot pieces.
			if (type == PathType.PathRobot || type == PathType.PathRobot_short) // Right now robots makes it more impossible, only add on side piece. Need to be changed.
			{
				// ADD ROBOTS (random) to PATH
				PathElem.SpawnRandomEnemy();
			}
		}

		if (CheckForBonusGem(type))
		{
			PathElem.AddGem(previousTransform, currentSpawnedPiece.transform, m_eSelectedCategory);
		}

		// Hands the piece to the pool with stackSize, the same count FixedUpdate uses.
		TerrainPool.Instance.UpdateTrack(currentSpawnedPiece, stackSize);
	}

	/// <summary>
	/// Position 0, 1 and 2 use the piece's PathInfo left, center and right offsets at local z 2.5;
	/// other positions get no local position here. A null prefab is ignored.
	/// </summary>
	void CreateEnemy(GameObject enemy, int position)
	{
		if (enemy == null)
		{
			return;
		}
		
		GameObject EnemyPiece = Instantiate(enemy) as GameObject;
		
		EnemyPiece.transform.parent = currentSpawnedPiece.transform;
		EnemyPiece.transform.rotation = currentSpawnedPiece.transform.rotation;
		EnemyPiece.name = "Enemy";
		EnemyPiece.tag = "Untagged";
		
		float leftoffset = currentSpawnedPiece.GetComponent<PathInfo>().m_LeftSideOffset;
		float rightoffset = currentSpawnedPiece.GetComponent<PathInfo>().m_RightSideOffset;
		float centeroffset = currentSpawnedPiece.GetComponent<PathInfo>().m_CenterSideOffset;
		
		if (position == 0)
		{
			EnemyPiece.transform.localPosition = new Vector3(leftoffset, 0, 2.5f);
		}
		else if (position == 1)
		{
			EnemyPiece.transform.localPosition = new Vector3(centeroffset, 0, 2.5f);
		}
		if (position == 2)
		{
			EnemyPiece.transform.localPosition = new Vector3(rightoffset, 0, 2.5f);
		}
		
		currentSpawnedPiece.GetComponent<PathElement>().AddEnemy(EnemyPiece);

	}

	/// <summary>
	/// Undoes SpawnPiece's advance in reverse order, returning to the Split piece's start. The
	/// rotation goes back by the inverse of prevRotation, then the position goes back by that
	/// rotation times prevPos. It then advances by the main or split exit of currentSpawnedPiece,
	/// which must still be the Split piece.
	/// </summary>
	void GetStraightAfterSplit()
	{
		endRotation *= Quaternion.Inverse(prevRotation);
		endPos -= endRotation * prevPos;
		if (SplitTDirection == PathType.TurnLeft)
		{
			endPos += endRotation * currentSpawnedPiece.GetComponent<PathElement>().bounds;
			endRotation *= Quaternion.Euler(currentSpawnedPiece.GetComponent<PathElement>().rotation);
		}
		else
		{
			endPos += endRotation * currentSpawnedPiece.GetComponent<PathElement>().splitBounds;
			endRotation *= Quaternion.Euler(currentSpawnedPiece.GetComponent<PathElement>().splitRotation);
		}
	}

	/// <summary>
	/// True only for an End piece on one of the five chapter level 4 levels whose gem reward is
	/// still 0.
	/// </summary>
	bool CheckForBonusGem(PathType type)
	{
		PlayerProfile profile = SaveGameManager.Instance.PlayerSlot;
		if (type == PathType.End)
		{
			if(profile.LastLevelPlayed == ELevels.eChapter1Level4 ||profile.LastLevelPlayed == ELevels.eChapter2Level4||profile.LastLevelPlayed == ELevels.eChapter3Level4||profile.LastLevelPlayed == ELevels.eChapter4Level4||profile.LastLevelPlayed == ELevels.eChapter5Level4)
			{
				if(profile.GetLevelsGemReward(profile.LastLevelPlayed) == 0)
				{
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Depth-first search for a transform whose name contains the text, returning the first match
	/// in child order. Inactive transforms and their subtrees are skipped, including the starting
	/// one.
	/// </summary>
	public static Transform FindTransform(Transform parent, string name)
	{
		Transform objectTransform = FindTransformRec(parent , name);
		return objectTransform;
	}
	
	static Transform FindTransformRec(Transform parent, string name)
	{
		if(!parent.gameObject.activeSelf)//added to prevent the finding of disabled gameobjects like 'FX_G' that causes exceptions
		{
			return null;
		}
		if (parent.name.Contains (name))
		{
			return parent;
		}
		int childCount = parent.childCount;
		
		Transform child = null;
		for ( int i = 0; i < childCount; ++i )
		{
			child = FindTransformRec( parent.GetChild( i ), name );
			if (child != null)
			{
				break;
			}
		}
		return child;
	}
}
