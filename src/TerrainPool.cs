using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pool of track pieces. Pieces are preloaded per PathType and handed out in preload order; the
/// pieces on the track are kept oldest first, linked by PathElement.nextChunk, and the player's
/// piece and lane group are tracked here.
/// </summary>
public class TerrainPool {

	private GameObject TerrainFolder;

	private static TerrainPool sInstance = null;
	public static TerrainPool Instance
	{
		get
		{
			if(sInstance == null)
			{
				sInstance = new TerrainPool();
			}
			return sInstance;
		}
	}

	/// <summary>
	/// Inactive pieces waiting per type, first preloaded first handed out; a recycled piece goes
	/// to the back of its type's list.
	/// </summary>
	private Dictionary<PathType, List<GameObject>> mPoolNonActive = new Dictionary<PathType, List<GameObject>>();
	/// <summary>
	/// First prefab preloaded per type, copied again when every piece of that type is in use.
	/// </summary>
	private Dictionary<PathType, GameObject> mPrefabs = new Dictionary<PathType, GameObject>();
	/// <summary>
	/// Every instance the pool made, by the type it was preloaded under.
	/// </summary>
	private Dictionary<GameObject, PathType> mTypes = new Dictionary<GameObject, PathType>();
	/// <summary>
	/// Pieces laid on the track, oldest first.
	/// </summary>
	private List<GameObject> mTrack = new List<GameObject>();

	private int m_iTotalSpawned = 0;
	private int m_iPassedTracks = 0;
	private GameObject m_CurrentUsedPiece = null;
	private ELaneGroup m_eCurrentLaneGroup = ELaneGroup.ELaneGroupRoot;

	/// <summary>
	/// Pieces handed out since the last Clear.
	/// </summary>
	public int TotalSpawned
	{
		get { return m_iTotalSpawned; }
	}

	/// <summary>
	/// Pieces the player has left since the last Clear.
	/// </summary>
	public int PassedTracks
	{
		get { return m_iPassedTracks; }
	}

	/// <summary>
	/// The piece the player runs on; the first piece laid until the player moves on.
	/// </summary>
	public GameObject CurrentUsedPiece
	{
		get { return m_CurrentUsedPiece; }
	}

	/// <summary>
	/// Starts a level: counters and track are reset and the folder for the pieces is made.
	/// </summary>
	public void PreloadLogic()
	{
		Clear();
		if(TerrainFolder == null)
		{
			TerrainFolder = new GameObject();
			TerrainFolder.name = "__TerrainPool";
		}
	}

	/// <summary>
	/// Makes count inactive copies of the prefab, filed under the type of its PathMesh, in the folder
	/// PreloadLogic made.
	/// </summary>
	public void Preload(GameObject prefab, int count)
	{
		if(prefab == null)
		{
			return;
		}

		PathType type = prefab.GetComponent<PathMesh>().m_type;
		if(!mPoolNonActive.ContainsKey(type))
		{
			mPoolNonActive.Add(type, new List<GameObject>());
			mPrefabs.Add(type, prefab);
		}

		for(int i = 0; i < count; ++i)
		{
			mPoolNonActive[type].Add(CreatePiece(prefab, type));
		}
	}

	private GameObject CreatePiece(GameObject prefab, PathType type)
	{
		GameObject newObj = (GameObject)GameObject.Instantiate(prefab);
		newObj.SetActive(false);
		newObj.transform.parent = TerrainFolder.transform;
		mTypes.Add(newObj, type);
		return newObj;
	}

	/// <summary>
	/// Hands out the longest waiting piece of the type, active and unlinked. When all of them are
	/// in use another copy is made; a type never preloaded gives null.
	/// </summary>
	public GameObject Spawn(PathType type)
	{
		if(!mPoolNonActive.ContainsKey(type))
		{
			return null;
		}

		List<GameObject> Pool = mPoolNonActive[type];
		GameObject piece = null;
		if(Pool.Count > 0)
		{
			piece = Pool[0];
			Pool.RemoveAt(0);
		}
		else
		{
			piece = CreatePiece(mPrefabs[type], type);
		}

		piece.GetComponent<PathElement>().nextChunk = null;
		piece.SetActive(true);
		m_iTotalSpawned++;
		return piece;
	}

	/// <summary>
	/// Lays the newest piece on the track; the first piece laid becomes the current one. Pieces
	/// beyond stackSize that lie more than one piece behind the player go back to the pool.
	/// </summary>
	public void UpdateTrack(GameObject newPiece, int stackSize)
	{
		mTrack.Add(newPiece);
		if(m_CurrentUsedPiece == null)
		{
			m_CurrentUsedPiece = newPiece;
			m_eCurrentLaneGroup = ELaneGroup.ELaneGroupRoot;
		}

		while(mTrack.Count > stackSize && mTrack.IndexOf(m_CurrentUsedPiece) > 1)
		{
			GameObject oldPiece = mTrack[0];
			mTrack.RemoveAt(0);
			Recycle(oldPiece);
		}
	}

	private void Recycle(GameObject piece)
	{
		piece.GetComponent<PathElement>().OnDespawned();
		piece.GetComponent<PathElement>().nextChunk = null;
		piece.SetActive(false);
		mPoolNonActive[mTypes[piece]].Add(piece);
	}

	/// <summary>
	/// The lane group of the current piece whose Type is the current one; null with no piece.
	/// </summary>
	public LaneGroup GetCurrentLaneGroup()
	{
		if(m_CurrentUsedPiece == null)
		{
			return null;
		}

		foreach(LaneGroup group in m_CurrentUsedPiece.GetComponentsInChildren<LaneGroup>())
		{
			if(group.Type == m_eCurrentLaneGroup)
			{
				return group;
			}
		}
		return null;
	}

	/// <summary>
	/// Moves the player on to the next piece along nextChunk, on its root lane group.
	/// </summary>
	public void SetNextPiecePath()
	{
		if(m_CurrentUsedPiece == null)
		{
			return;
		}

		m_CurrentUsedPiece = m_CurrentUsedPiece.GetComponent<PathElement>().nextChunk;
		m_eCurrentLaneGroup = ELaneGroup.ELaneGroupRoot;
		m_iPassedTracks++;
	}

	/// <summary>
	/// Moves the player to another lane group of the same piece.
	/// </summary>
	public void SetNextLaneGroup(ELaneGroup type)
	{
		m_eCurrentLaneGroup = type;
	}

	/// <summary>
	/// Destroys the pieces waiting in the pool; the pieces on the track stay.
	/// </summary>
	public void DestroyPreloadedPieces()
	{
		foreach(List<GameObject> Pool in mPoolNonActive.Values)
		{
			foreach(GameObject piece in Pool)
			{
				mTypes.Remove(piece);
				GameObject.Destroy(piece);
			}
			Pool.Clear();
		}
	}

	/// <summary>
	/// Drops the bookkeeping and the counters; the objects themselves are left to the scene.
	/// </summary>
	public void Clear()
	{
		mPoolNonActive.Clear();
		mPrefabs.Clear();
		mTypes.Clear();
		mTrack.Clear();
		m_iTotalSpawned = 0;
		m_iPassedTracks = 0;
		m_CurrentUsedPiece = null;
		m_eCurrentLaneGroup = ELaneGroup.ELaneGroupRoot;
	}
}
