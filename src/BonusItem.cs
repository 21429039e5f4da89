/*
 * Spawns pickups through the shared BonusPool by mapping a BonusItemType to a prefab path, and
 * names each spawned object with a running counter. When an item is collected, it plays a sound
 * for its type, updates challenge and achievement tracking, and then returns itself to the pool.
 * Instantiate is the entry point. After spawning, the m_BonusType stored on the prefab, not the
 * requested type, decides the name prefix. Start must run before OnCollected, because OnCollected
 * uses the sound book that Start fetches.
 */
using System;
using UnityEngine;

public class BonusItem : MonoBehaviour {
	
	/// <summary>
	/// The order matters: BonusPool.GetRandomBonusItemType adds 0 to 5 to kBonusItemPsycheGel,
	/// which reaches PsycheGel, RangerWings, RangerShield, Creditmagnet, HealthGel and Gem in that
	/// order. Reordering these values changes which pickups it can return.
	/// </summary>
	public enum BonusItemType
	{
		kBonusItemNone,
		kBonusItemCoin,
		kBonusItemCard,
		kBonusItemCoinBag,
		kBonusItemPsycheGel,
		kBonusItemRangerWings,
		kBonusItemRangerShield,
		kBonusItemCreditmagnet,
		kBonusItemHealthGel,
		kBonusItemGem,
		kBonusItemMax
	};
	
	static String s_coin_prefab_path = "Prefabs/BonusItem/Coins/coin_prefab";
	static String s_card_prefab_path = "Prefabs/BonusItem/Cards/card_normal_prefab";
	static String s_coinbag_prefab_path = "Prefabs/BonusItem/Coins/coin_bag_prefab";
	static String s_gem_prefab_path = "Prefabs/BonusItem/Gems/gem_prefab";
	
	static String s_Psyche_Gel_prefab_path = "Prefabs/BonusItem/Psyche_Gel/Psyche_Gel_prefab";
	static String s_Credit_Magnet_prefab_path = "Prefabs/BonusItem/Credit_Magnet/Credit_Magnet_prefab";
	static String s_Health_Gel_prefab_path = "Prefabs/BonusItem/Health_Gel/Health_Gel_prefab";
	static String s_Ranger_Shield_prefab_path = "Prefabs/BonusItem/Ranger_Shield/Ranger_Shield_prefab";
	static String s_Ranger_Wings_prefab_path = "Prefabs/BonusItem/Ranger_Wings/Ranger_Wings_prefab";
	
	
	public static string GetCoinPrefabPath()
	{
		return s_coin_prefab_path;
	}
	
	public static string GetCardPrefabPath()
	{
		return s_card_prefab_path;
	}
	
	public static string GetCoinBagPrefabPath()
	{
		return s_coinbag_prefab_path;
	}
	
	public static string GetGemPrefabPath()
	{
		return s_gem_prefab_path;
	}
	public static string GePsyche_GelPrefabPath()
	{
		return s_Psyche_Gel_prefab_path;
	}
	public static string GeCredit_Magnet_prefabPath()
	{
		return s_Credit_Magnet_prefab_path;
	}
	public static string GeHealth_Gel_prefabPath()
	{
		return s_Health_Gel_prefab_path;
	}
	public static string GeRanger_Shield_prefabPath()
	{
		return s_Ranger_Shield_prefab_path;
	}
	public static string GeRanger_Wings_prefabPath()
	{
		return s_Ranger_Wings_prefab_path;
	}
	
	/// <summary>
	/// Returns how many objects Instantiate has named, summed over all types. Nothing in this class
	/// resets the count.
	/// </summary>
	public static int GetBonusCount()
	{
		return sCount;
	}
	
	/// <summary>
	/// Coins and coin bags count toward the credit-creation achievement as soon as they are
	/// requested, before the pool spawns anything. kBonusItemNone, kBonusItemMax and any unlisted
	/// type log an error and return null.
	/// </summary>
	public static BonusItem Instantiate(BonusItemType type)
	{
		string prefab_path = null;
		switch(type)
		{
		case BonusItemType.kBonusItemCoin:
			prefab_path = s_coin_prefab_path;

				// The achievement manager may not exist yet, so the update is skipped rather than
				// failing.
				if (MonoSingleton<AchievementManager>.Instance != null)
				{
					MonoSingleton<AchievementManager>.Instance.UpdateAchievement(EAchievementType.IphitosCollector, 
					                                                             EAchievementEvent.IphitosCollectorCreateCredit, 1, 0);
				}
			break;
		case BonusItemType.kBonusItemCard:
			prefab_path = s_card_prefab_path;
			break;
		case BonusItemType.kBonusItemCoinBag:
			prefab_path = s_coinbag_prefab_path;

				if (MonoSingleton<AchievementManager>.Instance != null)
				{
					MonoSingleton<AchievementManager>.Instance.UpdateAchievement(EAchievementType.IphitosCollector, 
					                                                             EAchievementEvent.IphitosCollectorCreateCredit, 1, 0);
				}
			break;
		case BonusItemType.kBonusItemGem:
			prefab_path = s_gem_prefab_path;
			break;
			//Powerups

		case BonusItemType.kBonusItemPsycheGel:
			prefab_path = s_Psyche_Gel_prefab_path;
			break;
			
		case BonusItemType.kBonusItemHealthGel:
			prefab_path = s_Health_Gel_prefab_path;
		break;
			
		case BonusItemType.kBonusItemRangerWings:
			prefab_path = s_Ranger_Wings_prefab_path;
		break;
			
		case BonusItemType.kBonusItemRangerShield:
			prefab_path = s_Ranger_Shield_prefab_path;
		break;
			
		case BonusItemType.kBonusItemCreditmagnet:
			prefab_path = s_Credit_Magnet_prefab_path;
		break;
		default:
			Debug.LogError("Not setup for this type of bonus item yet: " + type);
			break;			
			
		}
		if( prefab_path != null)
		{
			// Reuses an inactive pooled instance of this prefab if one exists; otherwise a new one
			// is created.
			GameObject obj = BonusPool.Instance.Spawn(prefab_path);
			BonusItem bi = obj.GetComponent<BonusItem>();
			// The prefix comes from the spawned prefab's own m_BonusType, and one counter is
			// shared by all kinds. If sCount is 2, the next coin is named "Coin_2" and sCount
			// becomes 3.
			if(bi.IsACoin())
			{
				obj.name = "Coin_" + sCount++;
			}
			else if(bi.IsACard())
			{
				obj.name = "Card_" + sCount++;
			}
			else if(bi.IsACoinBag())
			{
				obj.name = "CoinBag_" + sCount++;
			}
			else if(bi.IsAGem())
			{
				obj.name = "Gem_" + sCount++;
			}
			else if(bi.IsPsycheGel())
			{
				obj.name = "PsychGel_" + sCount++;
			}
			else if(bi.IsCreditMagnet())
			{
				obj.name = "CreditMagnet_" + sCount++;
			}
			else if(bi.IsRangerWings())
			{
				obj.name = "RangerWings_" + sCount++;
			}
			else if(bi.IsRangerShield())
			{
				obj.name = "RangerShield_" + sCount++;
			}
			else if(bi.IsHealthGel())
			{
				obj.name = "HealthGel_" + sCount++;
			}
			
			// The component is enabled on every spawn, including reused pooled objects.
			bi.enabled = true;
			
			return bi;
		}		
		
		return null;
	}
	/// <summary>
	/// The sound recipe book is looked up once in Start. If it is missing, an error is logged and
	/// OnCollected cannot play sounds.
	/// </summary>
	private CookeryBook m_SoundFXCookeryBook = null;
	void Start()
	{
	    m_SoundFXCookeryBook = CookeryLibrary.Instance.GetBook("SoundFX");
		if (m_SoundFXCookeryBook == null)
		{
		    Debug.LogError("Cant find recipe book for soundFX!");
		}
	}
	
	/// <summary>
	/// A shared counter across all instances and types, used only for object names.
	/// </summary>
	static int sCount = 0;
	
	/// <summary>
	/// The checks are independent, but m_BonusType holds one value, so at most one branch runs.
	/// Coins and coin bags also reset the "run distance without collecting credits" daily challenge
	/// and count toward the collection achievement. A gem plays the coin sound. Types with no
	/// branch only return to the pool.
	/// </summary>
	public void OnCollected()
    {
		if (IsACoin())
		{
			DailyChallengesManager.Instance.ResetChallenge(EDailyChallengeType.RunDistanceWithoutCollectingCredits);
			m_SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eCollectCoinAudio);
			
				if(MonoSingleton<AchievementManager>.Instance != null)
				{
				MonoSingleton<AchievementManager>.Instance.UpdateAchievement(
					EAchievementType.IphitosCollector, 
					EAchievementEvent.IphitosCollectorGetCredit, 1, 0);
				}
		}
		if (IsAGem())
		{
			m_SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eCollectCoinAudio);
		}	
		if (IsACard())
		{
			m_SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eCollectCardAudio);
		}
		if (IsACoinBag())
		{
			DailyChallengesManager.Instance.ResetChallenge(EDailyChallengeType.RunDistanceWithoutCollectingCredits);
			m_SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eCollectCoinsBagAudio);
			
				if(MonoSingleton<AchievementManager>.Instance != null)
				{
				MonoSingleton<AchievementManager>.Instance.UpdateAchievement(
					EAchievementType.IphitosCollector, 
					EAchievementEvent.IphitosCollectorGetCredit, 1, 0);
				}
		}
		//Powerups if needed can be added.
		if (IsCreditMagnet())
		{
			m_SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePowerUpCollectCreditMagnetAudio);
		}
		if (IsHealthGel())
		{
			m_SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePowerUpCollectHealthGelAudio);
		}
		if (IsPsycheGel())
		{
			m_SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePowerUpCollectPshycheGelAudio);
		}
		if (IsRangerShield())
		{
			m_SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePowerUpCollectRangerShieldAudio);
		}
		if (IsRangerWings())
		{
			m_SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePowerUpCollectRangerWingsAudio);
		}
		
		
		// The item goes back to the pool only after its type-specific effects have run.
		UnSpawn();
	}
	
	/// <summary>
	/// BonusPool ignores objects it does not track as active, so calling this twice, or on an
	/// object not spawned by the pool, does nothing.
	/// </summary>
	public void UnSpawn()
	{
		BonusPool.Instance.Unspawn(gameObject);
	}
	
	/// <summary>
	/// Set on each prefab; every Is* check and every effect in OnCollected reads it.
	/// </summary>
	public BonusItemType m_BonusType;
	
	public int m_Value;
	
	public bool IsACoin()
	{
		return (m_BonusType == BonusItemType.kBonusItemCoin);
	}
	
	public bool IsACard()
	{
		return (m_BonusType == BonusItemType.kBonusItemCard);
	}
	
	public bool IsACoinBag()
	{
		return (m_BonusType == BonusItemType.kBonusItemCoinBag);
	}
	
	public bool IsAGem()
	{
		return (m_BonusType == BonusItemType.kBonusItemGem);
	}
	
	//Powerups
	public bool IsPsycheGel()
	{
		return (m_BonusType == BonusItemType.kBonusItemPsycheGel);
	}
	
	public bool IsCreditMagnet()
	{
		return (m_BonusType == BonusItemType.kBonusItemCreditmagnet);
	}
	
	public bool IsHealthGel()
	{
		return (m_BonusType == BonusItemType.kBonusItemHealthGel);
	}
	public bool IsRangerShield()
	{
		return (m_BonusType == BonusItemType.kBonusItemRangerShield);
	}
	public bool IsRangerWings()
	{
		return (m_BonusType == BonusItemType.kBonusItemRangerWings);
	}
	//Powerups
	
	public void SetLocalX(float x)
	{		
		// localPosition is a struct property, so one axis is changed by building a new vector that
		// keeps the other two.
		transform.localPosition = new Vector3 (x,transform.localPosition.y,transform.localPosition.z);
	}
	
	public void SetLocalY(float y)
	{
		transform.localPosition = new Vector3 (transform.localPosition.x,y,transform.localPosition.z);
	}
	
	public void SetLocalZ(float z)
	{
		transform.localPosition = new Vector3 (transform.localPosition.x,transform.localPosition.y,z);
	}
}
