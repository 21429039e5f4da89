/*
 * A lazily created singleton that pools pickup GameObjects per prefab. Path-based calls load each
 * prefab once and cache it in mPaths. Spawn reuses an inactive instance when one exists, otherwise
 * it instantiates a new one under a shared "__CoinsPool" parent, and it records every handed-out
 * object with its prefab in mPoolActive so Unspawn can file it back. Preload fills the inactive
 * lists ahead of time. Clear forgets all three maps and resets the random powerup state;
 * DestroyAllCoins also destroys the pooled objects.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class BonusPool  {
	
	/// <summary>
	/// The shared parent object is created on first need by Spawn, Unspawn or Preload.
	/// </summary>
	private GameObject CoinFolder;
	
	private static BonusPool sInstance = null;
	/// <summary>
	/// This is a plain class, not a component, so it is created with new on first access instead of
	/// being found in a scene.
	/// </summary>
	public static BonusPool Instance
	{
		get
		{
			if(sInstance == null)
			{
				sInstance = new BonusPool();
			}
			return sInstance;
		}
	}
	
	/// <summary>
	/// Maps each prefab to its deactivated instances that are ready for reuse.
	/// </summary>
	public Dictionary<UnityEngine.Object, List<GameObject>> mPoolNonActive = new Dictionary<UnityEngine.Object, List<GameObject>>();
	/// <summary>
	/// Maps each handed-out instance to the prefab it came from.
	/// </summary>
	public Dictionary<GameObject, UnityEngine.Object> mPoolActive = new Dictionary<GameObject, UnityEngine.Object>();
	/// <summary>
	/// Caches loaded prefabs by resource path, so each path is loaded once.
	/// </summary>
	public Dictionary<string, UnityEngine.Object> mPaths = new Dictionary<string, UnityEngine.Object>();
	
	/// <summary>
	/// Only drops references: instances already in the scene stay there but are no longer tracked.
	/// </summary>
	public void Clear()
	{
		mPoolNonActive.Clear();
		mPoolActive.Clear();
		mPaths.Clear();
		
		PowerupCounter = 0;
		isGemGenarated = false;
	}
	
	/// <summary>
	/// Clears the tracking first, then destroys every child of the shared parent while keeping the
	/// parent itself.
	/// </summary>
	public void DestroyAllCoins()
	{	
		Clear();
		// need to destroy previous pool coins. above clear will reset the pool counter and set it empty.
		if(CoinFolder != null)
		{
			foreach (Transform child in CoinFolder.transform) {
				GameObject.DestroyObject(child.gameObject);
			}
		}
	}
	
	/// <summary>
	/// A failed load is cached too, so later calls with the same path get null from Spawn(Object)
	/// until Clear runs.
	/// </summary>
	public GameObject Spawn(string path)
	{
		UnityEngine.Object obj = null;
		if(mPaths.ContainsKey(path))
		{
			obj = mPaths[path];
		}
		else
		{
			obj = Utility.LoadResource(path + ".prefab", LoadAssetBundles.abResources);
			mPaths.Add(path, obj);
		}
		return Spawn(obj);
	}
	
	public GameObject Spawn(UnityEngine.Object prefab)
	{
		
		if(prefab == null)
		{
			return null;
		}
		
		GameObject newObj = null;
		if(mPoolNonActive.ContainsKey(prefab))
		{
			List<GameObject> Pool = mPoolNonActive[prefab];
			// Takes the last entry so the removal does not shift the list.
			if(Pool.Count > 0)
			{
				newObj = Pool[Pool.Count-1];
				Pool.RemoveAt(Pool.Count-1);
				newObj.SetActive(true);
				mPoolActive.Add(newObj, prefab);
				return newObj;
			}
		}
		
		if(CoinFolder == null)
		{
			CoinFolder = new GameObject();
			CoinFolder.name = "__CoinsPool";
			
		}
		
		// New instances start active and are registered as active right away.
		newObj = (GameObject)GameObject.Instantiate(prefab);
		mPoolActive.Add(newObj, prefab);
		
		newObj.transform.parent = CoinFolder.transform;
		return newObj;
	}
	
	/// <summary>
	/// The shared parent is created before any checks, so it exists even when the call returns
	/// early.
	/// </summary>
	public void Unspawn(GameObject objectToDestroy)
	{	
		if(CoinFolder == null)
		{
			CoinFolder = new GameObject();
			CoinFolder.name = "__CoinsPool";
			
		}
		
	  if(objectToDestroy == null)
	  {
			return;
	  }
	  
	  // Only tracked, active objects are pooled, so a second Unspawn of the same object is a
	  // no-op.
	  if(mPoolActive.ContainsKey(objectToDestroy))
	  {
			UnityEngine.Object prefab = mPoolActive[objectToDestroy];
			
			mPoolActive.Remove(objectToDestroy);
			
			if(!mPoolNonActive.ContainsKey(prefab))
			{
				mPoolNonActive.Add(prefab,new List<GameObject>());
			}
			
			mPoolNonActive[prefab].Add(objectToDestroy);
			objectToDestroy.SetActive(false);//to avoid destroying the same object.
		    objectToDestroy.transform.parent = CoinFolder.transform;
	  }
	}

	/// <summary>
	/// Only coins can be preloaded by type; any other type logs an error and preloads nothing.
	/// </summary>
	public void Preload(BonusItem.BonusItemType type, int count)
	{
		string prefab_path = null;	
		switch(type)
		{
		case BonusItem.BonusItemType.kBonusItemCoin:
			prefab_path = BonusItem.GetCoinPrefabPath();
			break;			
		default:
			Debug.LogError("Not setup for this type of bonus item yet: " + type);
			break;			
			
		}
		
		if( prefab_path != null)
		{
			UnityEngine.Object obj = null;
			if(mPaths.ContainsKey(prefab_path))
			{
				obj = mPaths[prefab_path];
			}
			else
			{
				obj = Utility.LoadResource(prefab_path + ".prefab", LoadAssetBundles.abResources);
				mPaths.Add(prefab_path, obj);
			}
			Preload(obj, count);
		}		
	}

	/// <summary>
	/// Creates count minus the active count, ignoring any instances already inactive. With 3 active
	/// and count 10, it creates 7 more, even if 5 already sit in the pool. If the active count is
	/// at least count, it creates nothing.
	/// </summary>
	public void Preload(UnityEngine.Object prefab, int count)
	{
		int usedCt = GetUsedCount(prefab);
		for (int i = usedCt; i < count; ++i)
		{
			Preload(prefab);
		}
	}
	
	public void Preload(UnityEngine.Object Prefab)
	{
		if(CoinFolder == null)
		{
			CoinFolder = new GameObject();
			CoinFolder.name = "__CoinsPool";
			
		}
		
	  if(Prefab == null)
	  {
			return;
	  }
		
		if(!mPoolNonActive.ContainsKey(Prefab))
		{
			mPoolNonActive.Add(Prefab, new List<GameObject>());
		}
		
		GameObject newObj = (GameObject)GameObject.Instantiate(Prefab);
		newObj.SetActive(false);

		// add to _coinspool for bonus coins
		newObj.transform.parent = CoinFolder.transform;		
		
		mPoolNonActive[Prefab].Add(newObj);		
		
	}
	
	/// <summary>
	/// A linear scan of all active instances, counting those from this prefab.
	/// </summary>
	public int GetUsedCount(UnityEngine.Object prefab)
	{
		int ret = 0;
		foreach (UnityEngine.Object p in mPoolActive.Values)
		{
			if (p.Equals(prefab))
			{
				ret += 1;
			}
		}
		
		return ret;
	}
	/// <summary>
	/// Counts calls to GetRandomBonusItemType; it wraps at 20 and is reset by Clear.
	/// </summary>
	int PowerupCounter =0;
	bool isGemGenarated =false; //gem should genarated only once per level.
	
	/// <summary>
	/// random / 19 maps 0..99 to steps 0..5: 0–18 gives 0, through 76–94 gives 4, and 95–99 gives
	/// 5, which is Gem. Each powerup has a 19% chance and the gem 5%. Once a gem is drawn, gem
	/// results are rerolled until another type comes up.
	/// </summary>
	public BonusItem.BonusItemType GetRandomBonusItemType()
	{
		BonusItem.BonusItemType ret = BonusItem.BonusItemType.kBonusItemNone;
		
		int random = UnityEngine.Random.Range(0,100);// create a 5% chance for gem.
		int step = (random / 19) ; // 1-5 powerups and +1 is for gem.
		ret = (BonusItem.BonusItemType)BonusItem.BonusItemType.kBonusItemPsycheGel + step;
		if(ret == BonusItem.BonusItemType.kBonusItemGem)//randomly the Gem should appear once.
		{
			if(isGemGenarated)
			{
				while (ret == BonusItem.BonusItemType.kBonusItemGem)
				{
					random = UnityEngine.Random.Range(0,100);
					step = (random / 19) ;
					ret = (BonusItem.BonusItemType)BonusItem.BonusItemType.kBonusItemPsycheGel + step;
				}
			}
			else
			{
				isGemGenarated = true;
			}
		}
	
		PowerupCounter += 1;
		// On every 20th call, a gem is returned if isGemGenarated is still false. If calls 1 to 19
		// draw no gem, call 20 returns Gem.
		if(PowerupCounter >= 20)
		{
			PowerupCounter = 0;
			if(!isGemGenarated)
			{
				return BonusItem.BonusItemType.kBonusItemGem;
			}
		}
		
		return ret;
	}
	
}
