/*
 * Holds one track piece's lane settings and its bonus-item lane plan. The inspector fields give
 * each lane's X offset, say which lanes may hold items, and set the percent weights that
 * PathElement.SetUsedLanes rolls against. The start, end and extra positions and HasCoins are
 * written while items are placed and read back when the next piece is filled.
 */
using UnityEngine;

public class PathInfo: MonoBehaviour
{
	public float m_CenterSideOffset = 0.0f;
	public float m_LeftSideOffset = -1.5f;
	public float m_RightSideOffset = 1.5f;
	public bool m_AllowLeftCoins = true;
	/// <summary>
	/// Compared with a roll of 1 to 99: left wins from this value up to left plus right, so with 33
	/// and 33, rolls 33 to 65 mean left.
	/// </summary>
	public float m_LeftCoinsProbability = 33.0f;
	public bool m_AllowRightCoins = true;
	public float m_RightCoinsProbability = 33.0f;
	public bool m_AllowCenterCoins = true;
	public float SwapLaneProbability = 50.0f;
	
	public enum EBonusItemPosition
    {
    	kCenterLane = 0,
        kLeftLane = 1,
        kRightLane = 2
    }
	private EBonusItemPosition m_eBonusItemsEndPosition = EBonusItemPosition.kCenterLane;
	private EBonusItemPosition m_eBonusItemsStartPosition = EBonusItemPosition.kCenterLane;
	private EBonusItemPosition m_eExtraBonusItemsPosition = EBonusItemPosition.kCenterLane;
	/// <summary>
	/// Set once coins are placed on this piece; the next piece uses it to line its trail up.
	/// </summary>
	private bool m_bHasCoins = false;
	
	public bool IsAllowLeftCoins()
	{
		return m_AllowLeftCoins;
	}
	
	public bool IsAllowCenterCoins()
	{
		return m_AllowCenterCoins;
	}
	
	public bool IsAllowRightCoins()
	{
		return m_AllowRightCoins;
	}
	
	#region Getters/Setters
	public EBonusItemPosition BonusItemsEndPosition 
	{
		get { return m_eBonusItemsEndPosition; }
		set { m_eBonusItemsEndPosition = value; }
	}
	
	public EBonusItemPosition BonusItemsStartPosition
	{
		get { return m_eBonusItemsStartPosition; }
		set { m_eBonusItemsStartPosition = value; }
	}
	
	public EBonusItemPosition ExtraBonusItemsPosition 
	{
		get { return m_eExtraBonusItemsPosition; }
		set { m_eExtraBonusItemsPosition = value; }
	}
	
	public bool HasCoins 
	{
		get { return m_bHasCoins; }
		set { m_bHasCoins = value; }
	}
	#endregion
}
