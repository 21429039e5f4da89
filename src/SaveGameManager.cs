/*
 * Keeps one player profile in memory and persists it through Unity PlayerPrefs. The first read of
 * Instance builds the manager, creates an empty PlayerProfile and runs Load, which fills it from
 * stored keys or defaults, lets the achievement manager read it and sends a stats event. Save
 * writes every field when the profile is dirty, while Flush only commits PlayerPrefs and clears
 * the dirty flag. Consumables, upgrades, unlocks, premiums, daily challenges and per-level gem
 * rewards each use one key per enum member name. The date methods detect a new calendar day, which
 * CheckForGemInSecretLevels uses to zero gem rewards.
 */
using System;
using UnityEngine;

public class SaveGameManager 
{
    /// <summary>
    /// The profile that every method here reads and writes; it is assigned only in Instance, so
    /// callers holding PlayerSlot see the current data.
    /// </summary>
    private  PlayerProfile	m_PlayerSlot; 	
    private static SaveGameManager sInstance = null;
    public static SaveGameManager Instance {
        get { 
            // sInstance is assigned before Load runs, so any access to Instance made during Load
            // returns this same object instead of building a second one.
            if(sInstance == null) {
                sInstance = new SaveGameManager();
                sInstance.m_PlayerSlot = new PlayerProfile();
                sInstance.Load();
            }
            return sInstance;
        }
    }
                
	public PlayerProfile PlayerSlot { get { return m_PlayerSlot; } }

	/// <summary>
	/// Fills the in-memory profile for a new ranger; nothing reaches PlayerPrefs until Save runs,
	/// so DoesProfileExist stays false until then.
	/// </summary>
	public void CreateRanger( string name, ERangerSex eSex, float fNextLevelSkillPoints ) {
		Debug.Log("SaveGameManager> CreateRanger");
		// Some player data initialization
		m_PlayerSlot.ProfileCreated = 1;
		// ProfileCreated was set to 1 just above, the value DoesProfileExist tests for once it is
		// saved.
		m_PlayerSlot.Name = name;
		m_PlayerSlot.Sex = eSex;
		// After these fields, a SecondChance count of zero or less is raised to 1, while a count
		// already above zero, such as 3, is kept.
		m_PlayerSlot.NextLevelSkillPoints = fNextLevelSkillPoints;

        //First time player starts to play betty gives him a second chance.
        if (m_PlayerSlot.GetConsumableAmount(Consumable.EType.SecondChance) <= 0)
            m_PlayerSlot.SetConsumableAmount(Consumable.EType.SecondChance, 1);    
    }
	
    /// <summary>
    /// Does nothing unless the profile is dirty. Collection keys are written first, then the fixed
    /// keys, then PlayerPrefs.Save commits them all; IsDirty is left set, and only Flush clears it.
    /// </summary>
    public void Save() {
        if( m_PlayerSlot.IsDirty ) {
            Debug.Log("SaveGameManager> Save");
            // Each helper writes one key per enum member named by its ToString, in the same key
            // space as the fixed names below, so member names must not repeat across these enums
            // or match a fixed key.
            SaveConsumables( m_PlayerSlot );
            SaveUpgrades( m_PlayerSlot );
			SaveUnlocks( m_PlayerSlot );
			SavePremiums( m_PlayerSlot );
			SaveDailyChallenges( m_PlayerSlot );
			SaveLevelsGemReward( m_PlayerSlot );

            // Some variables
		    PlayerPrefs.SetInt( "ProfileCreated", m_PlayerSlot.ProfileCreated );
            PlayerPrefs.SetFloat( "Credits", m_PlayerSlot.CreditsAmount );
            PlayerPrefs.SetFloat( "Jewels", m_PlayerSlot.JewelsAmount );
            PlayerPrefs.SetFloat( "TotalDistance", m_PlayerSlot.TotalDistance );
            PlayerPrefs.SetFloat( "SkillPoints", m_PlayerSlot.SkillPoints ); 
            PlayerPrefs.SetFloat( "NextLevelSkillPoints", m_PlayerSlot.NextLevelSkillPoints );
			PlayerPrefs.SetFloat( "PrevLevelSkillPoints", m_PlayerSlot.PrevLevelSkillPoints );
            // Enums are stored as their integer values and cast back in Load, so their numbering
            // must stay stable for existing saves to read correctly.
            PlayerPrefs.SetInt( "RangerRank", (int)m_PlayerSlot.Rank );
			PlayerPrefs.SetInt( "MaxHealth", m_PlayerSlot.MaxHealth );
            PlayerPrefs.SetString( "RangerName", m_PlayerSlot.Name );
            PlayerPrefs.SetInt( "RangerSex", (int)m_PlayerSlot.Sex );
            PlayerPrefs.SetInt( "LastLevelUnlocked", (int)m_PlayerSlot.LastLevelUnlocked );
            PlayerPrefs.SetInt( "LastLevelPlayed", (int)m_PlayerSlot.LastLevelPlayed );
            PlayerPrefs.SetFloat( "SFXVolume", m_PlayerSlot.SFXVolume );
            PlayerPrefs.SetFloat( "MusicVolume", m_PlayerSlot.MusicVolume );
            PlayerPrefs.SetInt( "InvertedYAxis", m_PlayerSlot.InvertedYAxis );
            PlayerPrefs.SetFloat( "TotalCreditsCollected", m_PlayerSlot.TotalCreditsCollected );
            PlayerPrefs.SetInt( "TotalNumberOfDeaths", m_PlayerSlot.TotalNumberOfDeaths );
            PlayerPrefs.SetInt( "TotalNumberOfAntidotes", m_PlayerSlot.TotalNumberOfAntidotes );
            PlayerPrefs.SetFloat( "TotalTimePlayed", m_PlayerSlot.TotalTimePlayed );
            PlayerPrefs.SetFloat( "LongestSingleEndless", m_PlayerSlot.LongestSingleEndless );
			PlayerPrefs.SetString("LastPlayingDate", m_PlayerSlot.LastPlayingDate );
			PlayerPrefs.SetInt( "CurrentDailyChallenge", (int)m_PlayerSlot.CurrentDailyChallenge );
			PlayerPrefs.SetFloat( "CurrentDailyChallengeValue", m_PlayerSlot.CurrentDailyChallengeValue );
			PlayerPrefs.SetInt( "CurrentDailyChallengeCompleted", m_PlayerSlot.CurrentDailyChallengeCompleted );
			PlayerPrefs.SetInt( "NewDailyChallengeMessageShowed", m_PlayerSlot.NewDailyChallengeMessageShowed );
			PlayerPrefs.SetInt( "CompleteLevelsChapter1", m_PlayerSlot.CompleteLevelsChapter1);
			PlayerPrefs.SetInt( "CompleteLevelsChapter2", m_PlayerSlot.CompleteLevelsChapter2 );
			PlayerPrefs.SetInt( "CompleteLevelsChapter3", m_PlayerSlot.CompleteLevelsChapter3 );
			PlayerPrefs.SetInt( "CompleteLevelsChapter4", m_PlayerSlot.CompleteLevelsChapter4);
			PlayerPrefs.SetInt( "CompleteLevelsChapter5", m_PlayerSlot.CompleteLevelsChapter5 );
			PlayerPrefs.SetInt( "RoadEnemiesBitList", m_PlayerSlot.RoadEnemiesBitList );
			PlayerPrefs.SetInt( "WallRuns", m_PlayerSlot.WallRuns );
			PlayerPrefs.SetInt( "EnemiesWithCutlass", m_PlayerSlot.EnemiesWithCutlass );
			PlayerPrefs.SetFloat( "DistanceOnZipLine", m_PlayerSlot.DistanceOnZipLine );
			PlayerPrefs.SetInt( "FreeSupplyCrates", m_PlayerSlot.FreeSupplyCrates );
			PlayerPrefs.SetFloat( "DistanceFalling", m_PlayerSlot.DistanceFalling );
			PlayerPrefs.SetInt( "HiddenLevelsBitList", m_PlayerSlot.HiddenLevelsBitList );
			PlayerPrefs.SetString( "HistoryCards", m_PlayerSlot.HistoryCards );
			PlayerPrefs.SetString( "AchievementsCompleted", m_PlayerSlot.AchievementsCompleted );
			PlayerPrefs.SetInt( "UseTiltForRun", m_PlayerSlot.UseTiltForRun );
			PlayerPrefs.SetFloat( "TiltSensitivity", m_PlayerSlot.TiltSensitivity );
			PlayerPrefs.SetInt( "PostedScore", m_PlayerSlot.PostedScore );
            // Booleans are stored as 1 or 0; Load maps 0 to false and any other value to true.
            PlayerPrefs.SetInt("IsFTUEStore1Done", m_PlayerSlot.IsFTUEStore1Done ? 1 : 0);
            PlayerPrefs.SetInt("IsFTUEStore2Done", m_PlayerSlot.IsFTUEStore2Done ? 1 : 0);
            PlayerPrefs.SetInt("IsUserNotFirstTime", m_PlayerSlot.IsUserNotFirstTime ? 1 : 0);
            PlayerPrefs.SetInt("IsFTUEStoreEnable", m_PlayerSlot.IsFTUEStoreEnable ? 1 : 0);

			PlayerPrefs.Save();
        }
    }
        
    /// <summary>
    /// Reads every saved value into the existing profile, overwriting its fields. Keys never saved
    /// fall back to the defaults given here, for example 3 jewels, MaxHealth 2, volumes of 0.85 and
    /// tilt sensitivity 0.5.
    /// </summary>
    public void Load() {
        Debug.Log("SaveGameManager> Load");
        
        // The collection loaders apply only keys that exist, so a member never saved keeps
        // whatever value the profile already holds.
        LoadConsumables( m_PlayerSlot );
        LoadUpgrades( m_PlayerSlot );
		LoadUnlocks( m_PlayerSlot );
		LoadPremiums( m_PlayerSlot );
		LoadDailyChallenges( m_PlayerSlot );
		LoadLevelsGemReward( m_PlayerSlot );

		m_PlayerSlot.ProfileCreated = PlayerPrefs.GetInt( "ProfileCreated", 0 );
		m_PlayerSlot.Name = PlayerPrefs.GetString( "RangerName", "Ranger Name" );
		m_PlayerSlot.Sex = (ERangerSex)PlayerPrefs.GetInt( "RangerSex", (int)ERangerSex.notDefined );
        m_PlayerSlot.CreditsAmount = PlayerPrefs.GetFloat( "Credits", 0f);
        m_PlayerSlot.JewelsAmount = PlayerPrefs.GetFloat( "Jewels", 3f);
        m_PlayerSlot.TotalDistance = PlayerPrefs.GetFloat( "TotalDistance", 0f);
        m_PlayerSlot.SkillPoints = PlayerPrefs.GetFloat( "SkillPoints", 0f);
		m_PlayerSlot.PrevLevelSkillPoints = PlayerPrefs.GetFloat( "PrevLevelSkillPoints", 0f);
        m_PlayerSlot.NextLevelSkillPoints = PlayerPrefs.GetFloat( "NextLevelSkillPoints", 0f);
        m_PlayerSlot.Rank = (ERangerRanks)PlayerPrefs.GetInt( "RangerRank", (int)ERangerRanks.eRecruit );
		m_PlayerSlot.MaxHealth = PlayerPrefs.GetInt( "MaxHealth", 2 );
        m_PlayerSlot.LastLevelUnlocked = (ELevels)PlayerPrefs.GetInt( "LastLevelUnlocked", (int)ELevels.eNoLevel );
		m_PlayerSlot.LastLevelPlayed = (ELevels)PlayerPrefs.GetInt( "LastLevelPlayed", (int)ELevels.eNoLevel );
        m_PlayerSlot.SFXVolume = PlayerPrefs.GetFloat( "SFXVolume", 0.85f);
        m_PlayerSlot.MusicVolume = PlayerPrefs.GetFloat( "MusicVolume", 0.85f);
        m_PlayerSlot.InvertedYAxis = PlayerPrefs.GetInt( "InvertedYAxis", 0);
        m_PlayerSlot.TotalCreditsCollected = PlayerPrefs.GetFloat( "TotalCreditsCollected", 0.0f );  
        m_PlayerSlot.TotalNumberOfDeaths = PlayerPrefs.GetInt( "TotalNumberOfDeaths", 0 );  
        m_PlayerSlot.TotalNumberOfAntidotes = PlayerPrefs.GetInt( "TotalNumberOfAntidotes", 0 );  
        m_PlayerSlot.TotalTimePlayed = PlayerPrefs.GetFloat( "TotalTimePlayed", 0.0f );  
        m_PlayerSlot.LongestSingleEndless = PlayerPrefs.GetFloat( "LongestSingleEndless", 0.0f );  
		m_PlayerSlot.CurrentDailyChallenge = (EDailyChallengeType)PlayerPrefs.GetInt( "CurrentDailyChallenge", (int)EDailyChallengeType.None );
		// The default is DateTimeOffset.MinValue as text in the current culture's format;
		// CheckLastPlayingDate parses it back, and a failed parse also leaves MinValue, so a first
		// run counts as a new day.
		m_PlayerSlot.LastPlayingDate = PlayerPrefs.GetString( "LastPlayingDate", System.DateTimeOffset.MinValue.ToString() );
		m_PlayerSlot.CurrentDailyChallengeValue = PlayerPrefs.GetFloat( "CurrentDailyChallengeValue", 0.0f );  
		m_PlayerSlot.CurrentDailyChallengeCompleted = PlayerPrefs.GetInt( "CurrentDailyChallengeCompleted", 0 );
		m_PlayerSlot.NewDailyChallengeMessageShowed = PlayerPrefs.GetInt( "NewDailyChallengeMessageShowed", (int)0 );
		m_PlayerSlot.CompleteLevelsChapter1 = PlayerPrefs.GetInt( "CompleteLevelsChapter1", 0 );
		m_PlayerSlot.CompleteLevelsChapter2 = PlayerPrefs.GetInt( "CompleteLevelsChapter2", 0 );
		m_PlayerSlot.CompleteLevelsChapter3 = PlayerPrefs.GetInt( "CompleteLevelsChapter3", 0 );
		m_PlayerSlot.CompleteLevelsChapter4 = PlayerPrefs.GetInt( "CompleteLevelsChapter4", 0 );
		m_PlayerSlot.CompleteLevelsChapter5 = PlayerPrefs.GetInt( "CompleteLevelsChapter5", 0 );
		m_PlayerSlot.RoadEnemiesBitList = PlayerPrefs.GetInt( "RoadEnemiesBitList", 0 );
		m_PlayerSlot.WallRuns = PlayerPrefs.GetInt( "WallRuns", 0 );
		m_PlayerSlot.EnemiesWithCutlass = PlayerPrefs.GetInt( "EnemiesWithCutlass", 0 );
		m_PlayerSlot.DistanceOnZipLine = PlayerPrefs.GetFloat( "DistanceOnZipLine", 0f );
		m_PlayerSlot.FreeSupplyCrates = PlayerPrefs.GetInt( "FreeSupplyCrates", 0 );
		m_PlayerSlot.DistanceFalling = PlayerPrefs.GetFloat( "DistanceFalling", 0.0f );
		m_PlayerSlot.HiddenLevelsBitList = PlayerPrefs.GetInt( "HiddenLevelsBitList", 0 );
		m_PlayerSlot.HistoryCards = PlayerPrefs.GetString( "HistoryCards", "00000000000000000000000000000000" );
        
        if (PlayerPrefs.GetInt("IsFTUEStore1Done",0) == 0)
            m_PlayerSlot.IsFTUEStore1Done = false;
        else
            m_PlayerSlot.IsFTUEStore1Done = true;
        if (PlayerPrefs.GetInt("IsFTUEStore2Done", 0) == 0)
            m_PlayerSlot.IsFTUEStore2Done = false;
        else
            m_PlayerSlot.IsFTUEStore2Done = true;

        if (PlayerPrefs.GetInt("IsUserNotFirstTime", 0) == 0)
            m_PlayerSlot.IsUserNotFirstTime = false;
        else
            m_PlayerSlot.IsUserNotFirstTime = true;

        if (PlayerPrefs.GetInt("IsFTUEStoreEnable",0) == 0)
            m_PlayerSlot.IsFTUEStoreEnable = false;
        else
            m_PlayerSlot.IsFTUEStoreEnable = true;

		m_PlayerSlot.AchievementsCompleted = PlayerPrefs.GetString( "AchievementsCompleted", "000000000000000000000000000000" );
		m_PlayerSlot.UseTiltForRun = PlayerPrefs.GetInt( "UseTiltForRun", 0 );
		m_PlayerSlot.TiltSensitivity = PlayerPrefs.GetFloat( "TiltSensitivity", 0.5f );
		m_PlayerSlot.PostedScore = PlayerPrefs.GetInt( "PostedScore", 0 );
		
		// Runs after all profile fields are loaded, so the achievement manager reads the loaded
		// AchievementsCompleted rather than an older value; skipped when Instance is null.
		if( MonoSingleton<AchievementManager>.Instance != null ) {
			MonoSingleton<AchievementManager>.Instance.ReadFromProfile();
			MonoSingleton<AchievementManager>.Instance.UploadAllAchievements();
		}
		
		// The Stats event joins five totals with semicolons: distance, credits collected, deaths,
		// time played and longest endless run, giving for example 1200;350;4;600;800. Float values
		// are formatted by the current culture.
		if( RalletecMobileAnalyticsManager.getInstance() ) {
			RalletecMobileAnalyticsManager.getInstance().SendEvent("Stats", 
			                                                    m_PlayerSlot.TotalDistance.ToString() + ";" + 
			                                                    m_PlayerSlot.TotalCreditsCollected.ToString() + ";" + 
			                                                    m_PlayerSlot.TotalNumberOfDeaths.ToString() + ";" +
			                                                    m_PlayerSlot.TotalTimePlayed.ToString() + ";" +
			                                                    m_PlayerSlot.LongestSingleEndless.ToString(),
			                                                    null,null,null);
		}
    }
    
    /// <summary>
    /// Commits only what is already in PlayerPrefs and clears IsDirty; it copies no profile fields,
    /// so Save must run first for them to be included, and after Flush, Save does nothing until the
    /// profile is marked dirty again.
    /// </summary>
    public void Flush() {
        if  ( m_PlayerSlot.IsDirty ) {
            PlayerPrefs.Save();
            m_PlayerSlot.IsDirty = false;
        }
    }

    /// <summary>
    /// Reads the stored key, not the in-memory profile, so a ranger made by CreateRanger counts
    /// only after Save has run.
    /// </summary>
    public bool DoesProfileExist() {
        return ( PlayerPrefs.GetInt( "ProfileCreated", 0 ) == 1);
    }
    
    /// <summary>
    /// A ranger exists only once Sex is male or female; the loaded default notDefined means none
    /// has been created.
    /// </summary>
    public bool DoesRangerExist() {
        return ( m_PlayerSlot != null ) && ( ( m_PlayerSlot.Sex == ERangerSex.eMale ) || ( m_PlayerSlot.Sex == ERangerSex.eFemale ) );
    }
    
    private void LoadConsumables( PlayerProfile data ) {
        foreach( Consumable.EType eType in Enum.GetValues(typeof(Consumable.EType)) ) {
            if( PlayerPrefs.HasKey(eType.ToString()) ) {
				data.LoadConsumable( eType, PlayerPrefs.GetInt( eType.ToString() ) );
            }
        }
    }
     
    private void SaveConsumables( PlayerProfile data ) {
        foreach( Consumable.EType eType in Enum.GetValues(typeof(Consumable.EType)) ) {
            PlayerPrefs.SetInt( eType.ToString(), data.GetConsumableAmount( eType ) );
        }
    }
         
    private void LoadUpgrades( PlayerProfile data ) {
        foreach( Upgrade.EType eType in Enum.GetValues(typeof(Upgrade.EType)) ) {
            if( PlayerPrefs.HasKey(eType.ToString()) ) {
				data.LoadUpgrade( eType, PlayerPrefs.GetInt( eType.ToString() ) );
            }
        }
    }
     
    private void SaveUpgrades( PlayerProfile data ) {
        foreach( Upgrade.EType eType in Enum.GetValues(typeof(Upgrade.EType)) ) {
            PlayerPrefs.SetInt( eType.ToString(), data.GetUpgradeLevel( eType ) );
        }
    }
    
    private void LoadUnlocks( PlayerProfile data ) {
        foreach( Unlock.EType eType in Enum.GetValues(typeof(Unlock.EType)) ) {
            if( PlayerPrefs.HasKey(eType.ToString()) ) {
				data.LoadUnlock( eType, PlayerPrefs.GetInt( eType.ToString() ) );
            }
        }
    }
     
    private void SaveUnlocks( PlayerProfile data ) {
        foreach( Unlock.EType eType in Enum.GetValues(typeof(Unlock.EType)) ) {
            PlayerPrefs.SetInt( eType.ToString(), data.GetUnlockAmount( eType ) );
        }
    }
    
    private void LoadPremiums( PlayerProfile data ) {
        foreach( Premium.EType eType in Enum.GetValues(typeof(Premium.EType)) ) {
            if( PlayerPrefs.HasKey(eType.ToString()) ) {
                data.LoadPremium( eType, PlayerPrefs.GetInt( eType.ToString() ) );
            }
        }
    }
     
    private void SavePremiums( PlayerProfile data ) {
        foreach( Premium.EType eType in Enum.GetValues(typeof(Premium.EType)) ) {
            PlayerPrefs.SetInt( eType.ToString(), data.GetPremiumAmount( eType ) );
        }
    }
	
	/// <summary>
	/// Daily challenge values to beat are stored as floats, unlike the int keys of the other
	/// collections; the current challenge is saved separately under CurrentDailyChallenge.
	/// </summary>
	private void LoadDailyChallenges( PlayerProfile data ) {
		foreach( EDailyChallengeType eType in Enum.GetValues(typeof(EDailyChallengeType)) ) {
			if( PlayerPrefs.HasKey(eType.ToString()) ) {
				data.LoadDailyChallenge( eType, PlayerPrefs.GetFloat( eType.ToString() ) );
			}
		}
	}
	
	private void SaveDailyChallenges( PlayerProfile data ) {
		foreach( EDailyChallengeType eType in Enum.GetValues(typeof(EDailyChallengeType)) ) {
			PlayerPrefs.SetFloat( eType.ToString(), data.GetDailyChallengeValueToBeat( eType ) );
		}
	}
	
	private void LoadLevelsGemReward( PlayerProfile data ) {
		foreach( ELevels eType in Enum.GetValues(typeof(ELevels)) ) {
			if( PlayerPrefs.HasKey(eType.ToString()) ) {
				data.LoadLevelGemsReward( eType, PlayerPrefs.GetInt( eType.ToString() ) );
			}
		}
	}
	
	private void SaveLevelsGemReward( PlayerProfile data ) {
		foreach( ELevels eType in Enum.GetValues(typeof(ELevels)) ) {
			PlayerPrefs.SetInt( eType.ToString(), data.GetLevelsGemReward( eType ) );
		}
	}
	
	/// <summary>
	/// Returns true only when now falls on a later calendar day than the stored date. For example,
	/// stored day 100 at 23:00 and now day 101 at 01:00 give a two-hour difference and 101 &gt;
	/// 100, so true; a later hour of the same day gives false. A clock set before the stored date
	/// makes the difference negative and returns false.
	/// </summary>
	public bool CheckLastPlayingDate() {
		System.DateTimeOffset lastPlayingDate = System.DateTimeOffset.MinValue;
		System.DateTimeOffset.TryParse( m_PlayerSlot.LastPlayingDate, out lastPlayingDate );
		Debug.LogWarning("CheckLastPlayingDate - Last playing date:" + lastPlayingDate.ToString());
		
		// Building a DateTimeOffset from a DateTime takes a zero offset for UTC values and the
		// local offset otherwise; Year and DayOfYear below are read in each value's own offset.
		System.DateTimeOffset now = new System.DateTimeOffset(DateTimeManager.Instance.CurrentDate);
		Debug.LogWarning("CheckLastPlayingDate - CurrentDate:" + DateTimeManager.Instance.CurrentDate.ToString());
		Debug.LogWarning("CheckLastPlayingDate - now:" + now.ToString());
		
		TimeSpan dayDifference = now.Subtract (lastPlayingDate);
		if( dayDifference.TotalDays >= 0.0 ) {
		// Actual device date is newer than the last played time
			Debug.LogWarning("CheckLastPlayingDate - Last playing date is older than now");
			// Reset and clean all data from secret levels if are not collected
			return ( ( now.Year == lastPlayingDate.Year && now.DayOfYear > lastPlayingDate.DayOfYear ) || now.Year > lastPlayingDate.Year );
		} else {
			// if here, something got wrong, maybe the player played with device date, nothing to do
			Debug.LogWarning("CheckLastPlayingDate - if here, something got wrong, maybe the player played with device date, nothing to do");
			return false;
		}
	}
	
	/// <summary>
	/// Stores now when it is not earlier than the stored date, so a clock moved backwards never
	/// pulls the date back. Call CheckLastPlayingDate before this: once the stored date equals now,
	/// the check returns false until the next calendar day.
	/// </summary>
	public void UpdateLastPlayingDate() {
		System.DateTimeOffset lastPlayingDate = System.DateTimeOffset.MinValue;
		System.DateTimeOffset.TryParse( m_PlayerSlot.LastPlayingDate, out lastPlayingDate );
		Debug.LogWarning("UpdateLastPlayingDate - Last playing date:" + lastPlayingDate.ToString());
		
		System.DateTimeOffset now = new System.DateTimeOffset(DateTimeManager.Instance.CurrentDate);
		Debug.LogWarning("UpdateLastPlayingDate - now:" + now.ToString());
		
		TimeSpan dayDifference = now.Subtract (lastPlayingDate);
		if( dayDifference.TotalDays >= 0.0 ) {
			// Actual device date is newer than the last played time
			Debug.LogWarning("UpdateLastPlayingDate - Last playing date is older than now - Updating!");
			// Written in the current culture's format, which TryParse in both date methods reads
			// back.
			m_PlayerSlot.LastPlayingDate = now.ToString();
			Debug.LogWarning("UpdateLastPlayingDate - Last playing date:" + m_PlayerSlot.LastPlayingDate );
		} 
		Debug.LogWarning("UpdateLastPlayingDate - Last playing date is NOT older than now - Nothing to do!");
	}

	/// <summary>
	/// When a new day has begun or bForce is true, zeroes the gem reward of every ELevels member,
	/// eNoLevel included. It does not update the stored date, so repeated calls keep zeroing until
	/// UpdateLastPlayingDate runs.
	/// </summary>
	public void CheckForGemInSecretLevels(bool bForce) {
		if( SaveGameManager.Instance.CheckLastPlayingDate() || bForce ) {
			foreach( ELevels eType in Enum.GetValues(typeof(ELevels)) ) {
				m_PlayerSlot.SetLevelsGemReward(eType,0);
			}
		}
	}
	
	/// <summary>
	/// Clears the popup flag, resets the profile in memory and, when an achievement manager exists,
	/// reinitializes and resets achievements; this method writes nothing to PlayerPrefs itself.
	/// </summary>
	public void ResetRangerInfo() {
		Debug.Log("ResetRangerInfo");
		PopUpState.IsActive = false;
		m_PlayerSlot.ResetRanger();
		
		if(MonoSingleton<AchievementManager>.Instance!=null)
		{
			MonoSingleton<AchievementManager>.Instance.InitializeAchievements();
			MonoSingleton<AchievementManager>.Instance.ResetAllAchievements();
		}
	}
	
	/// <summary>
	/// Clears the in-memory profile, then removes every PlayerPrefs key, including keys this class
	/// never wrote. The singleton keeps the same profile object, so a later Save writes back its
	/// state after Delete.
	/// </summary>
	public void DeletePlayerProfile() {
		// Delete Some Variables
		m_PlayerSlot.Delete();
		PlayerPrefs.DeleteAll();
	}
}
