/*
 * Fills one track piece with coins, cards, power-ups, coin bags, gems and enemies, and releases
 * them when the piece goes back to the pool. Each Add method reads the PathInfo lane settings of
 * the new piece and of the piece before it. It then picks a bonus spline from the piece's
 * PathSpline and calls SetUsedLanes to choose start and end lanes. Finally it places items along
 * the spline and shifts them sideways by lane offsets. Lane choices are written into the current
 * piece's PathInfo and read back as the parent's when the next piece is filled, so a parent should
 * be filled before its child. Items and enemies are kept in lists and fields so OnDespawned can
 * unspawn or destroy what this piece placed.
 */
using System.Collections.Generic;
using UnityEngine;

public class PathElement: MonoBehaviour
{
	public EPathCategory Category;
	
	public PathType m_type;
	/// <summary>
	/// Piece size; in this class only the PathRobot_short enemy placement reads it.
	/// </summary>
	public Vector3 bounds = Vector3.zero;
	public Vector3 splitBounds = Vector3.zero;
	public Vector3 rotation = Vector3.zero;
	public Vector3 splitRotation = Vector3.zero;
	/// <summary>
	/// Child object switched on each time the piece is enabled and off by DisableTurnColliders;
	/// both places tolerate it being unset.
	/// </summary>
	public GameObject turnColliders;
	private GameObject m_next = null;
	
	/// <summary>
	/// Enemies cloned by SpawnRandomEnemy; OnDespawned destroys them only when m_type is PathRobot
	/// or PathRobot_short.
	/// </summary>
	private GameObject m_enemyInstance = null;
	private GameObject m_enemyInstance2 = null;
	
	// hack in support for extra coins until we can perfect the coin system
	// this stays here so we don't have to instantiate/destroy the extra coin objects every second to save on performance
	private bool m_bUseExtraCoins = false;

	/// <summary>
	/// Items this piece placed, in placement order; OnEnable and OnDespawned empty it.
	/// </summary>
	private List<BonusItem> m_BonusItems = new List<BonusItem>();
	/// <summary>
	/// Twin coins for a second lane, stored at the same index as the coin they copy in m_BonusItems
	/// so the offset pass in AddCoins can pair them.
	/// </summary>
	private List<BonusItem> m_ExtraBonusItems = new List<BonusItem>();
	
	// This can be anything from bombs, to more enemies
	private List<GameObject> m_storyEnemies = new List<GameObject>();
	
	public GameObject nextChunk { get { return m_next; } set { m_next = value; } }
	
	public PathType GetPathType()
	{
		return m_type; 
	}
	
	private void Start()
	{
		// Reseeds Unity's global generator, which every roll in this class draws from; the cast
		// applies before the multiply, so the seed steps by 100 per whole second of game time.
		Random.seed = (int)Time.time * 100;
	}
	
	/// <summary>
	/// Story enemies are also registered with PlayerArmor; OnDespawned unregisters and destroys
	/// each one.
	/// </summary>
	public void AddEnemy(GameObject enemy)
	{
		m_storyEnemies.Add(enemy);
		MonoSingleton<PlayerArmor>.Instance.AddEnemy( enemy.gameObject );
	}
	
	/// <summary>
	/// Runs each time a pooled piece is switched on: drops item lists from its last use and
	/// restores turn colliders that DisableTurnColliders may have switched off.
	/// </summary>
	private void OnEnable()
	{
		if(m_BonusItems != null)
		{
			m_BonusItems.Clear();
		}
		
		if(m_ExtraBonusItems != null)
		{
			m_ExtraBonusItems.Clear();
		}
		
	    if (turnColliders)
	    {
	        turnColliders.SetActive(true);
	    }
	}

    public void DisableTurnColliders()
    {
        if (turnColliders)
        {
            turnColliders.SetActive(false);
        }
    }
	
	#region Bonus items
	/// <summary>
	/// Lays a trail of coins along a bonus spline of currentPiece, parented under this object, and
	/// returns true only when coins were placed. It returns false without placing anything on a
	/// missing parent, the first few spawned pieces, a piece after a free fall or zip line, a
	/// missing component or spline, no open lane, an empty coin budget or a failed probability
	/// roll. On success it sets currentInfo.HasCoins so the following piece can line its own trail
	/// up.
	/// </summary>
	public bool AddCoins(Transform parentPiece, Transform currentPiece, EPathCategory category)
	{
        // Cleared first so the choice made by an earlier call does not carry over into this one.
        m_bUseExtraCoins = false;

		if(parentPiece == null)
		{
			return false;
		}

		// No coins until more than five pieces have come out of the terrain pool.
		if(TerrainPool.Instance.TotalSpawned <= 5)
		{
			return false;
		}
		
		PathInfo parentInfo   = parentPiece.gameObject.GetComponent<PathInfo>();
		PathInfo currentInfo  = currentPiece.gameObject.GetComponent<PathInfo>();
		PathElement  parentPE = parentPiece.gameObject.GetComponent<PathElement>();
		PathElement  currentPE= currentPiece.gameObject.GetComponent<PathElement>();
		
		if(currentInfo == null || currentPE == null || parentInfo == null || parentPE == null)
		{
			return false;
		}

        // no coins right after a free fall or a zip line
		if(parentPE.GetPathType() == PathType.FreeFallEnd || 
		   parentPE.GetPathType() == PathType.Zip_End)
		{
			return false;
		}

		PathSubSpline spline = null;
		if (category == EPathCategory.SplitPath)
		{
			// With int bounds Range gives 1 to 99, so rolls 1 to 50 (50 of 99) pick the extra
			// spline and the rest the root spline; the other Add methods use the same split.
			int iRandom = Random.Range(1, 100);
			if (iRandom <= 50)
			{
				spline = currentPiece.gameObject.GetComponent<PathSpline>().GetSpline(EPathSplineType.eBonusSplineExtra);
			}
			else
			{
				spline = currentPiece.gameObject.GetComponent<PathSpline>().GetSpline(EPathSplineType.eBonusSplineRoot);
			}
		}
		else
		{
			spline = currentPiece.gameObject.GetComponent<PathSpline>().GetSpline(EPathSplineType.eBonusSplineRoot);
		}
		
		if(spline == null)
		{
			return false;
		}
		
		bool bUseCenterPosition = currentInfo.IsAllowCenterCoins();
		bool bUseLeftPosition   = currentInfo.IsAllowLeftCoins();
		bool bUseRightPosition  = currentInfo.IsAllowRightCoins();
		
		// A parent trail that ended in the left lane rules out starting on the right here, so
		// coins never jump from one side lane to the other across pieces; the next check mirrors
		// this.
		if(parentInfo.BonusItemsEndPosition == PathInfo.EBonusItemPosition.kLeftLane && parentInfo.HasCoins)
		{
			bUseRightPosition = false;
		}
		
		if(parentInfo.BonusItemsEndPosition == PathInfo.EBonusItemPosition.kRightLane && parentInfo.HasCoins)
		{
			bUseLeftPosition = false;
		}
		
		if(!bUseCenterPosition && !bUseLeftPosition && !bUseRightPosition)
		{
			return false;
		}

		GameLogic gameLogic = MonoSingleton<GameLogic>.Instance;
		if(gameLogic == null)
		{
			Debug.LogError("AddCoins: Game Logic not found!");
			return false;
		}

		// With NumberOfCoins at -1 the RemainingCoins budget is neither checked nor spent.
		if(gameLogic.NumberOfCoins != -1)
		{
			if(gameLogic.RemainingCoins <= 0)
			{
				return false;
			}
		}

		// The roll is 1 to 99, so a ProbabilityOfCoins of 100 always passes and 50 passes on rolls
		// 1 to 50.
		float iRandomResult = Random.Range(1, 100);
		if(iRandomResult > gameLogic.ProbabilityOfCoins)
		{
			return false;
		}
		
		// Writes start and end lanes into currentInfo; everything below reads them back from
		// there.
		SetUsedLanes(bUseLeftPosition, bUseRightPosition, bUseCenterPosition, currentInfo);
		
		if(currentPE.GetPathType() == PathType.CurveLeft || 
		   currentPE.GetPathType() == PathType.CurveRight || 
		   currentPE.GetPathType() == PathType.Split)
		{
			// Curves and splits keep the trail in one lane by overwriting the end lane
			// SetUsedLanes chose.
			currentInfo.BonusItemsEndPosition = currentInfo.BonusItemsStartPosition; 
		}
		
		float distanceBetween = gameLogic.DistanceBetweenCoins / 100f;
		// Coins sit DistanceBetweenCoins percent of the spline apart: a value of 5 gives 0.05 and
		// 20 coins at fractions 0, 0.05 and so on up to 0.95.
		int numCoins = Mathf.RoundToInt(1 / distanceBetween);
		
		if(gameLogic.NumberOfCoins != -1)
		{
			// Clamped to the budget: 20 wanted with 12 left places 12 and leaves RemainingCoins at
			// 0.
			if(numCoins > gameLogic.RemainingCoins)
			{
				numCoins = gameLogic.RemainingCoins;
			}
			
			gameLogic.RemainingCoins -= numCoins;
		}
		
		float angle = 0;
		for(int i = 0; i < numCoins; i++)
		{
			BonusItem item = BonusItem.Instantiate(BonusItem.BonusItemType.kBonusItemCoin);
			item.transform.parent = transform;
			// Angles accumulate, so each coin gets a random spin on top of the one before.
			angle += Random.Range(0.0f, 360.0f);
			item.transform.eulerAngles = new Vector3(0, angle, 0);
			// World position at fraction distanceBetween * i along the spline; the lane offset is
			// added to local X in the second pass.
			item.transform.position = Spline.InterpConstantSpeed(spline.Path, distanceBetween * i, EasingType.Linear, true, true);
			m_BonusItems.Add(item);
			
			// Twins are only considered when the trail stays in one lane and another lane is open:
			// a left start with right allowed, a right start with left allowed, or a center start
			// with either side. None of this depends on i, so either every coin gets a twin or
			// none does.
			if(currentInfo.BonusItemsStartPosition == currentInfo.BonusItemsEndPosition)
			{
				// hack in support for extra coins until we can perfect the coin system	
				if(currentInfo.BonusItemsStartPosition == PathInfo.EBonusItemPosition.kLeftLane && bUseRightPosition)
				{
					m_bUseExtraCoins = true;
				}
				else if(currentInfo.BonusItemsStartPosition == PathInfo.EBonusItemPosition.kRightLane && bUseLeftPosition)
				{
					m_bUseExtraCoins = true;
				}
				else if(currentInfo.BonusItemsStartPosition == PathInfo.EBonusItemPosition.kCenterLane)
				{	
					if(bUseLeftPosition || bUseRightPosition)
					{
						m_bUseExtraCoins = true;
					}
				}
				
				if(m_bUseExtraCoins)
				{
					BonusItem item1 = BonusItem.Instantiate(BonusItem.BonusItemType.kBonusItemCoin);
					item1.transform.parent = transform;
					item1.transform.eulerAngles = item.transform.eulerAngles;
					item1.transform.position = item.transform.position;
					m_ExtraBonusItems.Add(item1);
				}
			}
		}
		
		// Index where the trail switches from the start lane to the end lane. Range(1, numCoins)
		// gives 1 to numCoins - 1, and a pick within 3 of either end falls back to the middle:
		// with 20 coins, picks 1 to 3 and 17 to 19 become 10.
		int startingPoint = Random.Range(1, numCoins);
		int startRemove = 3;
		int endRemove = 3;
		if(startingPoint <= startRemove)
		{
			startingPoint = numCoins/2;
		}
		
		if(numCoins - startingPoint <= endRemove)
		{
			startingPoint = numCoins/2;		
		}	
		
		for(int i = 0; i < numCoins; i++)
		{
			BonusItem item = m_BonusItems[i];
			// Center-lane coins keep this default; the switches below replace it only for side
			// lanes.
			float offset = currentInfo.m_CenterSideOffset;
			
			if(i < startingPoint)
			{
				// When the parent has coins that ended in a different lane, up to three leading
				// coins are unspawned to leave a gap for the lane change; they stay in
				// m_BonusItems and still get an offset.
				if(startRemove > 0 && (currentInfo.BonusItemsStartPosition != parentInfo.BonusItemsEndPosition) && parentInfo.HasCoins)
				{
					startRemove--;
					item.UnSpawn();
				}
				
				switch(currentInfo.BonusItemsStartPosition)
				{
					case PathInfo.EBonusItemPosition.kLeftLane:
					{
						offset = currentInfo.m_LeftSideOffset;
						break;
					}
					
					case PathInfo.EBonusItemPosition.kRightLane:
					{
						offset = currentInfo.m_RightSideOffset;
						break;
					}
				}
			}
			else
			{
				// Likewise, when this piece changes lanes and the parent has coins, up to three
				// coins starting at the switch point are unspawned.
				if(endRemove > 0 && (currentInfo.BonusItemsStartPosition != currentInfo.BonusItemsEndPosition) && parentInfo.HasCoins)
				{
					endRemove--;
					item.UnSpawn();
				}	
				
				switch(currentInfo.BonusItemsEndPosition)
				{
					case PathInfo.EBonusItemPosition.kLeftLane:
					{
						offset = currentInfo.m_LeftSideOffset;
						break;
					}
					
					case PathInfo.EBonusItemPosition.kRightLane:
					{
						offset = currentInfo.m_RightSideOffset;
						break;
					}
				}
			}
			
			// Adds the lane offset to the local X each coin got from its spline position.
			item.SetLocalX(item.transform.localPosition.x + offset);
			
			// hack in support for extra coins until we can perfect the coin system
			if(m_bUseExtraCoins)
			{
				// The twin goes to the side lane opposite its coin; beside a center coin it takes
				// left when left is open, else right.
				BonusItem extraItem = m_ExtraBonusItems[i];
				
				if(offset == currentInfo.m_LeftSideOffset)
				{
					extraItem.SetLocalX(extraItem.transform.localPosition.x + currentInfo.m_RightSideOffset);
				}
				else if(offset == currentInfo.m_RightSideOffset)
				{
					extraItem.SetLocalX(extraItem.transform.localPosition.x + currentInfo.m_LeftSideOffset);
				}
				else if(offset == currentInfo.m_CenterSideOffset)
				{
					if(bUseLeftPosition)
					{
                        extraItem.SetLocalX(extraItem.transform.localPosition.x + currentInfo.m_LeftSideOffset);
					}
					else if(bUseRightPosition)
					{
						extraItem.SetLocalX(extraItem.transform.localPosition.x + currentInfo.m_RightSideOffset);
					}
				}
			}
		}
		
		// Read back as parentInfo.HasCoins when the next piece places its coins.
		currentInfo.HasCoins = true;
		return true;
	}
	
	/// <summary>
	/// Places one card at a random point of a bonus spline, drawing on the RemainingCards budget
	/// and a ProbabilityOfCards roll, and returns true only when the card was placed. Spline and
	/// lane choice follow AddCoins, except that the parent's end lane narrows the lanes whether or
	/// not the parent had coins.
	/// </summary>
	public bool AddCard(Transform parentPiece, Transform currentPiece, EPathCategory category)
	{
		if(parentPiece == null)
		{
			return false;
		}
		
		PathInfo currentInfo  = currentPiece.gameObject.GetComponent<PathInfo>();
		PathInfo parentInfo   = parentPiece.gameObject.GetComponent<PathInfo>();
		if(currentInfo == null && parentInfo == null)
		{
			return false;
		}
		
		PathSubSpline spline = null;
		if (category == EPathCategory.SplitPath)
		{
			int iRandom = Random.Range(1, 100);
			if (iRandom <= 50)
			{
				spline = currentPiece.gameObject.GetComponent<PathSpline>().GetSpline(EPathSplineType.eBonusSplineExtra);
			}
			else
			{
				spline = currentPiece.gameObject.GetComponent<PathSpline>().GetSpline(EPathSplineType.eBonusSplineRoot);
			}
		}
		else
		{
			spline = currentPiece.gameObject.GetComponent<PathSpline>().GetSpline(EPathSplineType.eBonusSplineRoot);
		}
		
		if(spline == null)
		{
			return false;
		}
		
		bool bUseCenterPosition = currentInfo.IsAllowCenterCoins();
		bool bUseLeftPosition   = currentInfo.IsAllowLeftCoins();
		bool bUseRightPosition  = currentInfo.IsAllowRightCoins();
		
		if(parentInfo.BonusItemsEndPosition == PathInfo.EBonusItemPosition.kLeftLane)
		{
			bUseRightPosition = false;
		}
		
		if(parentInfo.BonusItemsEndPosition == PathInfo.EBonusItemPosition.kRightLane)
		{
			bUseLeftPosition = false;
		}
		
		if(!bUseCenterPosition && !bUseLeftPosition && !bUseRightPosition)
		{
			return false;
		}

		// Looked up by tag here, where AddCoins uses the MonoSingleton instance.
		GameLogic gameLogic = GameObject.FindWithTag("GameLogic").GetComponent<GameLogic>();
		if(gameLogic == null)
		{
			Debug.LogError("AddCoins: Game Logic not found!");
			return false;
		}
		
		if(gameLogic.RemainingCards <= 0)
		{
			return false;
		}

		float iRandomResult = Random.Range(1, 100);
		if(iRandomResult > gameLogic.ProbabilityOfCards)
		{
			return false;
		}

		// Spent only after every check has passed, just before the card is created.
		gameLogic.RemainingCards--;
		
		BonusItem item = BonusItem.Instantiate(BonusItem.BonusItemType.kBonusItemCard);
		item.transform.parent = transform;
		// With float bounds Range includes both ends, so the card may sit anywhere from the start
		// to the end of the spline.
		float f = Random.Range(0.0f, 1.0f);
		item.transform.position = Spline.InterpConstantSpeed(spline.Path, f, EasingType.Linear, true, true);
		SetUsedLanes(bUseLeftPosition, bUseRightPosition, bUseCenterPosition, currentInfo);
		
		float offset = 0;
		// Only the start lane is used for the card; the end lane SetUsedLanes wrote is what the
		// next piece reads. A center start leaves the offset at 0 rather than m_CenterSideOffset.
		switch(currentInfo.BonusItemsStartPosition)
		{
			case PathInfo.EBonusItemPosition.kLeftLane:
			{
				offset = currentInfo.m_LeftSideOffset;
				break;
			}
			
			case PathInfo.EBonusItemPosition.kRightLane:
			{
				offset = currentInfo.m_RightSideOffset;
				break;
			}
		}
		
		item.SetLocalX(item.transform.localPosition.x + offset);		
		
		m_BonusItems.Add(item);
		return true;
	}	
	
	/// <summary>
	/// Places one power-up whose type comes from BonusPool at a random point of a bonus spline,
	/// lifted above the track. No budget or probability roll applies, so apart from structural
	/// checks only a kBonusItemNone type from the pool makes it return false.
	/// </summary>
	public bool AddPowerups(Transform parentPiece, Transform currentPiece, EPathCategory category)
	{
		if(parentPiece == null)
		{
			return false;
		}
		
		PathInfo currentInfo  = currentPiece.gameObject.GetComponent<PathInfo>();
		PathInfo parentInfo   = parentPiece.gameObject.GetComponent<PathInfo>();
		if(currentInfo == null && parentInfo == null)
		{
			return false;
		}
		
		PathSubSpline spline = null;
		if (category == EPathCategory.SplitPath)
		{
			int iRandomSpline = Random.Range(1, 100);
			if (iRandomSpline <= 50)
			{
				spline = currentPiece.gameObject.GetComponent<PathSpline>().GetSpline(EPathSplineType.eBonusSplineExtra);
			}
			else
			{
				spline = currentPiece.gameObject.GetComponent<PathSpline>().GetSpline(EPathSplineType.eBonusSplineRoot);
			}
		}
		else
		{
			spline = currentPiece.gameObject.GetComponent<PathSpline>().GetSpline(EPathSplineType.eBonusSplineRoot);
		}
		
		if(spline == null)
		{
			return false;
		}
		
		bool bUseCenterPosition = currentInfo.IsAllowCenterCoins();
		bool bUseLeftPosition   = currentInfo.IsAllowLeftCoins();
		bool bUseRightPosition  = currentInfo.IsAllowRightCoins();
		
		if(parentInfo.BonusItemsEndPosition == PathInfo.EBonusItemPosition.kLeftLane)
		{
			bUseRightPosition = false;
		}
		
		if(parentInfo.BonusItemsEndPosition == PathInfo.EBonusItemPosition.kRightLane)
		{
			bUseLeftPosition = false;
		}
		
		if(!bUseCenterPosition && !bUseLeftPosition && !bUseRightPosition)
		{
			return false;
		}

		GameLogic gameLogic = GameObject.FindWithTag("GameLogic").GetComponent<GameLogic>();
		if(gameLogic == null)
		{
			Debug.LogError("AddCoins: Game Logic not found!");
			return false;
		}

		BonusItem.BonusItemType type = BonusPool.Instance.GetRandomBonusItemType();
		if(type == BonusItem.BonusItemType.kBonusItemNone)
		{
			return false;
		}
		
		BonusItem item = BonusItem.Instantiate(type);
		item.transform.parent = transform;
		float f = Random.Range(0.0f, 1.0f);
		item.transform.position = Spline.InterpConstantSpeed(spline.Path, f, EasingType.Linear, true, true);
		SetUsedLanes(bUseLeftPosition, bUseRightPosition, bUseCenterPosition, currentInfo);
		
		float offset = 0;
		// Int Range excludes its upper bound, so this is 1 and the item rises by 1.25 above its
		// spline point.
		int iRandom = Random.Range(1, 2);
		switch(currentInfo.BonusItemsStartPosition)
		{
			case PathInfo.EBonusItemPosition.kLeftLane:
			{
				offset = currentInfo.m_LeftSideOffset;
				break;
			}
			
			case PathInfo.EBonusItemPosition.kRightLane:
			{
				offset = currentInfo.m_RightSideOffset;
				break;
			}
		}
		
		item.SetLocalX(item.transform.localPosition.x + offset);
		item.SetLocalY(item.transform.localPosition.y + iRandom + 0.25f);
		
		m_BonusItems.Add(item);
		return true;
	}
	
	
	/// <summary>
	/// Same flow as AddCard, drawing on the RemainingCoinBags budget and a ProbabilityOfCoinBags
	/// roll and placing one coin bag.
	/// </summary>
	public bool AddCoinsBag(Transform parentPiece, Transform currentPiece, EPathCategory category)
	{
		if(parentPiece == null)
		{
			return false;
		}
		
		PathInfo currentInfo  = currentPiece.gameObject.GetComponent<PathInfo>();
		PathInfo parentInfo   = parentPiece.gameObject.GetComponent<PathInfo>();
		if(currentInfo == null && parentInfo == null)
		{
			return false;
		}
		
		PathSubSpline spline = null;
		if (category == EPathCategory.SplitPath)
		{
			int iRandom = Random.Range(1, 100);
			if (iRandom <= 50)
			{
				spline = currentPiece.gameObject.GetComponent<PathSpline>().GetSpline(EPathSplineType.eBonusSplineExtra);
			}
			else
			{
				spline = currentPiece.gameObject.GetComponent<PathSpline>().GetSpline(EPathSplineType.eBonusSplineRoot);
			}
		}
		else
		{
			spline = currentPiece.gameObject.GetComponent<PathSpline>().GetSpline(EPathSplineType.eBonusSplineRoot);
		}
		
		if(spline == null)
		{
			return false;
		}
		
		bool bUseCenterPosition = currentInfo.IsAllowCenterCoins();
		bool bUseLeftPosition   = currentInfo.IsAllowLeftCoins();
		bool bUseRightPosition  = currentInfo.IsAllowRightCoins();
		
		if(parentInfo.BonusItemsEndPosition == PathInfo.EBonusItemPosition.kLeftLane)
		{
			bUseRightPosition = false;
		}
		
		if(parentInfo.BonusItemsEndPosition == PathInfo.EBonusItemPosition.kRightLane)
		{
			bUseLeftPosition = false;
		}
		
		if(!bUseCenterPosition && !bUseLeftPosition && !bUseRightPosition)
		{
			return false;
		}

		GameLogic gameLogic = GameObject.FindWithTag("GameLogic").GetComponent<GameLogic>();
		if(gameLogic == null)
		{
			Debug.LogError("AddCoins: Game Logic not found!");
			return false;
		}
		
		if(gameLogic.RemainingCoinBags <= 0)
		{
			return false;
		}

		float iRandomResult = Random.Range(1, 100);
		if(iRandomResult > gameLogic.ProbabilityOfCoinBags)
		{
			return false;
		}

		gameLogic.RemainingCoinBags--;
		
		BonusItem item = BonusItem.Instantiate(BonusItem.BonusItemType.kBonusItemCoinBag);
		item.transform.parent = transform;
		float f = Random.Range(0.0f, 1.0f);
		item.transform.position = Spline.InterpConstantSpeed(spline.Path, f, EasingType.Linear, true, true);
		SetUsedLanes(bUseLeftPosition, bUseRightPosition, bUseCenterPosition, currentInfo);
		
		float offset = 0;
		switch(currentInfo.BonusItemsStartPosition)
		{
			case PathInfo.EBonusItemPosition.kLeftLane:
			{
				offset = currentInfo.m_LeftSideOffset;
				break;
			}
			
			case PathInfo.EBonusItemPosition.kRightLane:
			{
				offset = currentInfo.m_RightSideOffset;
				break;
			}
		}
		
		item.SetLocalX(item.transform.localPosition.x + offset);		
		
		m_BonusItems.Add(item);
		return true;
	}
	
	/// <summary>
	/// Places one gem at the midpoint of a bonus spline, with no budget or roll. Only the center
	/// lane is passed to SetUsedLanes, which then sets both start and end to center, so the switch
	/// below leaves the offset at 0.
	/// </summary>
	public bool AddGem(Transform parentPiece, Transform currentPiece, EPathCategory category)
	{
		if(parentPiece == null)
		{
			return false;
		}
		
		PathInfo currentInfo  = currentPiece.gameObject.GetComponent<PathInfo>();
		PathInfo parentInfo   = parentPiece.gameObject.GetComponent<PathInfo>();
		if(currentInfo == null && parentInfo == null)
		{
			return false;
		}
		
		PathSubSpline spline = null;
		if (category == EPathCategory.SplitPath)
		{
			int iRandom = Random.Range(1, 100);
			if (iRandom <= 50)
			{
				spline = currentPiece.gameObject.GetComponent<PathSpline>().GetSpline(EPathSplineType.eBonusSplineExtra);
			}
			else
			{
				spline = currentPiece.gameObject.GetComponent<PathSpline>().GetSpline(EPathSplineType.eBonusSplineRoot);
			}
		}
		else
		{
			spline = currentPiece.gameObject.GetComponent<PathSpline>().GetSpline(EPathSplineType.eBonusSplineRoot);
		}
		
		if(spline == null)
		{
			return false;
		}
		
		// Forced to be the center lane!
		bool bUseCenterPosition = true;
		bool bUseLeftPosition   = false;
		bool bUseRightPosition  = false;
				
		GameLogic gameLogic = GameObject.FindWithTag("GameLogic").GetComponent<GameLogic>();
		if(gameLogic == null)
		{
			Debug.LogError("AddCoins: Game Logic not found!");
			return false;
		}
		
		BonusItem item = BonusItem.Instantiate(BonusItem.BonusItemType.kBonusItemGem);
		item.transform.parent = transform;
		float f = 0.5f;
		item.transform.position = Spline.InterpConstantSpeed(spline.Path, f, EasingType.Linear, true, true);
		SetUsedLanes(bUseLeftPosition, bUseRightPosition, bUseCenterPosition, currentInfo);
		
		float offset = 0;
		switch(currentInfo.BonusItemsStartPosition)
		{
			case PathInfo.EBonusItemPosition.kLeftLane:
			{
				offset = currentInfo.m_LeftSideOffset;
				break;
			}
			
			case PathInfo.EBonusItemPosition.kRightLane:
			{
				offset = currentInfo.m_RightSideOffset;
				break;
			}
		}
		
		item.SetLocalX(item.transform.localPosition.x + offset);		
		
		m_BonusItems.Add(item);
		return true;
	}
	
	/// <summary>
	/// Chooses currentInfo's start lane from the open lanes and the side probabilities, then
	/// decides whether the trail ends in another lane. Every roll is 1 to 99. Without center, a
	/// single open side wins outright; with both sides open, rolls from m_LeftCoinsProbability up
	/// to left plus right pick left and the rest right, so with 33 and 33, rolls 33 to 65 pick
	/// left.
	/// </summary>
	public void SetUsedLanes(bool canUseLeft, bool canUseRight, bool canUseCenter, PathInfo currentInfo)
	{
		// NOTE:
		// SwapLaneProbability should be around 50% but depending on level you might increase it...I suggest not more then 75% or less then 25%
		// ProbabilityOfCoins should be 100% for most the levels, only some of the 'hell' levels should have 50%.
		// NumberOfCoins should be -1 for most the levels, only some of the 'hell' levels should have 'a static number'
		if(!canUseCenter)
		{
			if(canUseLeft && !canUseRight)
			{
				currentInfo.BonusItemsStartPosition = PathInfo.EBonusItemPosition.kLeftLane;
			}
			else if(canUseRight && !canUseLeft)
			{
				currentInfo.BonusItemsStartPosition = PathInfo.EBonusItemPosition.kRightLane;
			}
			else
			{
				int iRandom = Random.Range(1, 100);
				if(iRandom >= currentInfo.m_LeftCoinsProbability && iRandom < currentInfo.m_LeftCoinsProbability + currentInfo.m_RightCoinsProbability)
				{
					currentInfo.BonusItemsStartPosition = PathInfo.EBonusItemPosition.kLeftLane;
				}
				else
				{
					currentInfo.BonusItemsStartPosition = PathInfo.EBonusItemPosition.kRightLane;
				}
			}
		}
		else
		{
            // With center open and weights of 33 and 33: rolls 33 to 65 pick left when left is
            // open, 66 to 99 pick right when right is open, and everything else, including 1 to
            // 32, stays in the center.
            int iRandom = Random.Range(1, 100);
            if (canUseLeft && iRandom >= currentInfo.m_LeftCoinsProbability && iRandom < currentInfo.m_LeftCoinsProbability + currentInfo.m_RightCoinsProbability)
            {
                currentInfo.BonusItemsStartPosition = PathInfo.EBonusItemPosition.kLeftLane;
            }
            else if (canUseRight && iRandom >= currentInfo.m_LeftCoinsProbability + currentInfo.m_RightCoinsProbability)
            {
                currentInfo.BonusItemsStartPosition = PathInfo.EBonusItemPosition.kRightLane;
            }
            else
            {
                currentInfo.BonusItemsStartPosition = PathInfo.EBonusItemPosition.kCenterLane;
            }
		}
		
		int iRandomResult = Random.Range(1, 100);
		// A roll below SwapLaneProbability ends the trail in another lane; at 50 that is rolls 1
		// to 49. A side start moves to center. A center start moves to the only open side, or
		// makes a 50/50 pick (rolls up to 50 give right) when both are open. Each swap returns
		// early and leaves ExtraBonusItemsPosition as it was.
		if(iRandomResult < currentInfo.SwapLaneProbability) // swap lane!
		{
			if(currentInfo.BonusItemsStartPosition == PathInfo.EBonusItemPosition.kLeftLane && canUseCenter)
			{
				currentInfo.BonusItemsEndPosition = PathInfo.EBonusItemPosition.kCenterLane;
				return;
			}
			else if(currentInfo.BonusItemsStartPosition == PathInfo.EBonusItemPosition.kRightLane && canUseCenter)
			{
				currentInfo.BonusItemsEndPosition = PathInfo.EBonusItemPosition.kCenterLane;
				return;
			}
			else if(currentInfo.BonusItemsStartPosition == PathInfo.EBonusItemPosition.kCenterLane && canUseLeft && !canUseRight)
			{
				currentInfo.BonusItemsEndPosition = PathInfo.EBonusItemPosition.kLeftLane;
				return;
			}
			else if(currentInfo.BonusItemsStartPosition == PathInfo.EBonusItemPosition.kCenterLane && !canUseLeft && canUseRight)
			{
				currentInfo.BonusItemsEndPosition = PathInfo.EBonusItemPosition.kRightLane;
				return;
			}
			else if(currentInfo.BonusItemsStartPosition == PathInfo.EBonusItemPosition.kCenterLane && canUseLeft && canUseRight)
			{
				int iRandom = Random.Range (1, 100);
				if(iRandom <= 50.0f)
				{
					currentInfo.BonusItemsEndPosition = PathInfo.EBonusItemPosition.kRightLane;
				}
				else
				{
					currentInfo.BonusItemsEndPosition =  PathInfo.EBonusItemPosition.kLeftLane;
				}
				return;
			}
		}
		
		// Reached when there is no swap or no lane to swap into: the trail ends where it started.
		currentInfo.BonusItemsEndPosition = currentInfo.BonusItemsStartPosition;
		currentInfo.ExtraBonusItemsPosition = currentInfo.BonusItemsStartPosition;
	}
	#endregion
	
	#region Clean-up
	/// <summary>
	/// Pool callback that releases what this piece placed or spawned: bonus items, robot enemies
	/// and story enemies, then empties the lists so the reused piece starts with none.
	/// </summary>
	public void OnDespawned()
	{	
		if(m_BonusItems != null)
		{
			// DO NOT simply use m_BonusItems.Clear(); because we reuse same item multiple  times so the same item might be present in multiple chunks (example ice plaform moving platform)
			for(int i = 0; i < m_BonusItems.Count; i++)
			{
				BonusItem item = m_BonusItems[i];
				if(transform == item.transform.parent) // despawn Items we created ONLY.
				{
					item.UnSpawn();
				}
			}
			
			m_BonusItems.Clear();
		}
		
		if(m_ExtraBonusItems != null)
		{
			for(int i = 0; i < m_ExtraBonusItems.Count; i++)
			{
				BonusItem item = m_ExtraBonusItems[i];
				if(transform == item.transform.parent) // despawn Items we created ONLY.
				{
					item.UnSpawn();
				}
			}
			m_ExtraBonusItems.Clear();
		}
		
		// cleanup bombs since we had instantiated them!
		if(m_type == PathType.PathRobot || m_type == PathType.PathRobot_short)
		{
			// SpawnRandomEnemy registers only the first enemy with PlayerArmor, so only that one
			// is removed there.
			if(m_enemyInstance)
			{
				MonoSingleton<PlayerArmor>.Instance.RemoveEnemy( m_enemyInstance.gameObject.GetInstanceID() );
				Destroy(m_enemyInstance);
			}
			
			if(m_enemyInstance2)
			{
				Destroy(m_enemyInstance2);
			}
		}
		
		
		if(m_storyEnemies.Count > 0)
		{
			// Each enemy given to AddEnemy was registered with PlayerArmor, so it is removed there
			// before being destroyed.
			foreach(GameObject enemyGO in m_storyEnemies)
			{
				MonoSingleton<PlayerArmor>.Instance.RemoveEnemy( enemyGO.gameObject.GetInstanceID() );
				Destroy(enemyGO);
			}
		}
		
		m_storyEnemies.Clear();
	}
	#endregion
	
	
	#region Robot
	/// <summary>
	/// Clones one or two enemies from scene objects tagged Enemy, places them across this piece's
	/// lanes and registers the first with PlayerArmor. Clones are retagged Untagged, so later
	/// searches find only the tagged originals as templates. When no tagged object exists it logs
	/// an error and spawns nothing.
	/// </summary>
	public void SpawnRandomEnemy()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		
		if(enemies.Length > 0)
		{
			int count = UnityEngine.Random.Range(1, 3); // 1 or 2 enemies
			int randomEnemy = Random.Range(0, enemies.Length);
			
			// tryToSpawnUrsa based on meters!
			if(MonoSingleton<EventProcessManager>.Instance.bTryToSpawnUrsa)
			{
				Debug.Log ("TRYING TO SPAWN Ursa  !!!!!!!"+ enemies.Length);
				// Forces a single enemy cloned from index 1 of the found objects.
				count = 1;
				randomEnemy = 1;
			}
			else
			{
				// Outside that case index 1 is swapped for 0, so that template is never picked
				// here.
				if(randomEnemy == 1)
				{
					randomEnemy = 0; //ursa only spawns in story mode right now
				}
			}
		
			GameObject enemy = Instantiate(enemies[randomEnemy]) as GameObject;
			Debug.Log ("enemy.name "+enemy.name + "iRandom : "+randomEnemy);
			GameObject enemy2 = null;
			enemy.name = "Enemy";
			enemy.tag = "Untagged";
			enemy.transform.parent = transform;
			
			if(count > 1)
			{
				enemy2 = Instantiate(enemies[randomEnemy]) as GameObject; // create second enemy (bomb)
				enemy2.name = "Enemy2";
				enemy2.tag = "Untagged";
				enemy2.transform.parent = transform;
			}
			
			// randomize position
			float leftOffset   = GetComponent<PathInfo>().m_LeftSideOffset;
			float rightOffset  = GetComponent<PathInfo>().m_RightSideOffset;
			float centerOffset = GetComponent<PathInfo>().m_CenterSideOffset;
			// Lane layout by roll: 0 puts the first enemy left and the second center, 1 puts them
			// center and right, 2 puts them right and left. The second always sits 2.5 further
			// along local Z.
			int iRandom = Random.Range (0, 3);
			
			// left
			if(iRandom == 0)
			{
				enemy.transform.localPosition = new Vector3(leftOffset, 0, 0);
				if(enemy2 != null)
				{
					enemy2.transform.localPosition = new Vector3(centerOffset, 0, 2.5f);
				}
			}
			else if(iRandom == 1)
			{
				enemy.transform.localPosition = new Vector3(centerOffset, 0, 0);
				if(enemy2 != null)
				{
					enemy2.transform.localPosition = new Vector3(rightOffset, 0, 2.5f);
				}
			}
			else
			{
				enemy.transform.localPosition = new Vector3(rightOffset, 0, 0);
				if(enemy2 != null)
				{
					enemy2.transform.localPosition = new Vector3(leftOffset, 0, 2.5f);
				}
			}

			// Short robot pieces replace the first enemy's lane position with (bounds.x, bounds.y,
			// -bounds.z / 2).
			if(m_type == PathType.PathRobot_short)
			{
				enemy.transform.localPosition = new Vector3(bounds.x, bounds.y, -(bounds.z/2.0f));	
			}
			
			enemy.transform.rotation = transform.rotation;
			if(enemy2 != null)
			{
				enemy2.transform.rotation = transform.rotation;
			}

			// Kept for OnDespawned, which destroys them for robot piece types.
			m_enemyInstance = enemy;
			if(enemy2 != null)
			{
				m_enemyInstance2 = enemy2;
			}

			//Ursa Setup
			Enemy enemyClass;
			enemyClass = enemy.GetComponent<Enemy>();

			// Rolls 0 and 2 set Ursa's approach side to left and right; a center roll of 1 makes
			// no call, so the component keeps its own setting.
			if(enemyClass.enemyType == Enemy.EnemyList.UrsaMaximus)
			{
				if(iRandom == 0)
				{
					enemyClass.IsUrsaComingFromLeft(true);
				}
				if(iRandom == 2)
				{
					enemyClass.IsUrsaComingFromLeft(false);
				}

				Debug.Log ("URSA MAXIMUS SPAWNING  :::ENDLESS MODE");
				enemy.transform.GetComponentInChildren<SkinnedMeshRenderer>().enabled = false; //Toggle Renderer for URSA
				//send message to event manager!
                MonoSingleton<EventProcessManager>.Instance.BroadcastMessage("UrsaSpawnedResetDistanceData");
			}
			
			MonoSingleton<PlayerArmor>.Instance.AddEnemy(enemy);
			
		}
		else
		{
			Debug.LogError("PathRobot chunk spawned but there is no enemy in the level!");
		}
	}
	#endregion
}
