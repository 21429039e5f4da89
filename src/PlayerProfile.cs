/*
 * Holds one player's progress, currencies, settings, statistics, daily-challenge state and
 * tutorial flags in memory, and gives property and method access to them. Almost every write sets
 * a shared dirty flag, so outside code can tell the profile changed and needs saving. The
 * constructor and Delete put everything back to the same defaults; ResetRanger clears progress but
 * keeps part of the profile. Six dictionaries are filled with every value of their enum key type,
 * so the Load, Set and Get methods find any defined key, and only log a warning for one that is
 * not defined. Some setters also pass the new value to the AchievementManager singleton when one
 * exists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerProfile
{
	// Internal data
	private		bool					m_bIsDirty = false;


    // The following variables will are saved in a versionned file
    private int m_iProfileCreated;
    /// <summary>
    /// The initial 3 here is repeated in the constructor and Delete, so a new default must be
    /// changed in all three places.
    /// </summary>
    private float  m_JewelsAmount = 3; // Gems
    private float  m_CreditsAmount;
    private float  m_TotalDistance;
    private float  m_fSkillPoints;
    private float  m_fNextLevelSkillPoints;
    private float m_fPrevLevelSkillPoints;
    private ERangerRanks m_eRank;
    private int m_iMaxHealth = 2;
    private ERangerSex m_eSex = ERangerSex.notDefined;
    private string  m_sName = "BHEEM";
    //unlocked levels can be saved here
    private ELevels m_eLastLevelUnlocked;
    private ELevels m_eLastLevelPlayed;
    
    // The following are dictionnaries
    private Dictionary<Consumable.EType, int> m_Consumables;
    private Dictionary<Upgrade.EType, int> m_Upgrades;
    private Dictionary<Unlock.EType, int> m_Unlocks;
    private Dictionary<Premium.EType, int> m_Premiums;
    /// <summary>
    /// Holds a float for each challenge type. The Get method returns it as the value to beat.
    /// </summary>
    private Dictionary<EDailyChallengeType, float> m_DailyChallenges;
    private Dictionary<ELevels, int> m_LevelsGemReward;
    
    // The following variables are saved in the PlayerPrefs
    private float m_fSFXVolume = 0.85f;
    private float m_fMusicVolume = 0.85f;
    private int m_iInvertedYAxis;
    
    // Statistics
    private float m_fTotalCreditsCollected;
    private int m_iTotalNumberOfDeaths;
    private int m_iTotalNumberOfAntidotes;
    private float m_fTotalTimePlayed;
    private float m_fLongestSingleEndless;

	// Daily Challenge. The m_sLastPlayingDate is checked to determine if a new challenge needs to be generated
	private string m_sLastPlayingDate;
	private EDailyChallengeType m_eCurrentDailyChallenge;
	private float m_fCurrentDailyChallengeValue;
	private int m_iCurrentDailyChallengeCompleted;
	private int m_iNewDailyChallengeMessageShowed;
	
	// The following variable are not saved right away
	private int m_iCompleteLevelsChapter1;
	private int m_iCompleteLevelsChapter2;
	private int m_iCompleteLevelsChapter3;
	private int m_iCompleteLevelsChapter4;
	private int m_iCompleteLevelsChapter5;
	
	/// <summary>
	/// Stored and replaced as a whole int. Setting one bit means reading the property, changing it,
	/// and writing the whole value back.
	/// </summary>
	private int m_iRoadEnemiesBitList;
	private int m_iWallRuns;
	private int m_iEnemiesWithCutlass;
	private float m_fDistanceOnZipLine;
	private int m_iFreeSupplyCrates;
	private float m_fDistanceFalling;
	private int m_iHiddenLevelsBitList;
	/// <summary>
	/// The same literal is written again in the constructor, Delete and ResetRanger. A change to
	/// its length or content must be made in all four places.
	/// </summary>
	private string m_sHistoryCards = "00000000000000000000000000000000";
	/// <summary>
	/// Reset to this same literal in the constructor, Delete and ResetRanger, so all of them must
	/// agree.
	/// </summary>
	private string m_sAchievementsCompleted = "000000000000000000000000000000";

    // The following variables are saved in the PlayerPrefs
    private int m_iUseTiltForRun;
    private float m_fTiltSensitivity = 0.5f;
    private int m_fPostedScore;

    // FTUE flags
    // Those are in the PlayerProfile and not in tutorial
    // since the PlayerProof is saved on exit while this scene 
    // cannot be interupted without destroying the profile.
    private int m_iIsFTUEStore1Done;
    private int m_iIsFTUEStore2Done;

    private int m_iUserNotFirstTime;
    /// <summary>
    /// Read and written only through IsFTUEStoreEnable. The constructor does not assign it, so it
    /// starts at the int default of 0.
    /// </summary>
    private int m_enableFTUESrore;

	// Constructor
	//----------------------------------------------------------------------------
	public PlayerProfile()
	{
        // The dictionaries are built first, so every keyed accessor works as soon as the
        // constructor returns. The scalar assignments after them repeat the field initializers and
        // set the same defaults again.
        Debug.Log("PlayerProfile> constructor");

		InitConsumables();
		InitUpgrades();
		InitUnlocks();
		InitPremiums();
		InitDailyChallenges();
        InitLevelsGemReward();
        
        m_iProfileCreated = 0;
        m_JewelsAmount = 3;
        m_CreditsAmount = 0;
        m_TotalDistance = 0;
        m_fSkillPoints = 0f;
        m_fNextLevelSkillPoints = 0f;
        m_eRank = ERangerRanks.eRecruit;
        m_iMaxHealth = 2;
        m_eSex = ERangerSex.notDefined;
        m_sName = "BHEEM";
        m_eLastLevelUnlocked = ELevels.eNoLevel;
        m_eLastLevelPlayed = ELevels.eNoLevel;

        m_bIsDirty = true; // We will have to save this new profile

        m_fSFXVolume = 0.85f;
        m_fMusicVolume = 0.85f;
        m_iInvertedYAxis = 0;
        
        m_fTotalCreditsCollected = 0f;
        m_iTotalNumberOfDeaths = 0;
        m_iTotalNumberOfAntidotes = 0;
        m_fTotalTimePlayed = 0f;
        m_fLongestSingleEndless = 0f;

        // Daily Challenge
		m_eCurrentDailyChallenge = EDailyChallengeType.None;
		// The earliest representable date, turned into text with the current culture's format. Any
		// real date therefore lies after it.
		m_sLastPlayingDate = DateTimeOffset.MinValue.ToString();
		m_fCurrentDailyChallengeValue = 0f;
		m_iCurrentDailyChallengeCompleted = 0;			// 0 = not completed, 1 = completed, 2 = message was displayed. This is set before the player finish the level, and needs to wait for the message to advance. That way even if the player leave the level after completion, he will see the completed message
		m_iNewDailyChallengeMessageShowed = 0;

		// The following variable are not saved right away
		m_iCompleteLevelsChapter1 = 0;
		m_iCompleteLevelsChapter2 = 0;
		m_iCompleteLevelsChapter3 = 0;
		m_iCompleteLevelsChapter4 = 0;
		m_iCompleteLevelsChapter5 = 0;
		
		m_iRoadEnemiesBitList = 0;
		m_iWallRuns = 0;
		m_iEnemiesWithCutlass = 0;
		m_fDistanceOnZipLine = 0f;
		m_iFreeSupplyCrates = 0;
		m_fDistanceFalling = 0f;
		m_iHiddenLevelsBitList = 0;
		m_sHistoryCards = "00000000000000000000000000000000";
		m_sAchievementsCompleted = "000000000000000000000000000000";

        m_iUseTiltForRun = 0;
        m_fTiltSensitivity = 0.5f;
        m_fPostedScore = 0;
        m_iIsFTUEStore1Done = 0;
        m_iIsFTUEStore2Done = 0;
        m_iUserNotFirstTime = 0;

        m_iUserNotFirstTime = 0;
    }

	// Properties
	//----------------------------------------------------------------------------
    public bool  IsDirty
	{
		// The only member that can clear m_bIsDirty. Code that saves the profile can set it to
		// false once the data is written.
		get { return m_bIsDirty ; }
		set { m_bIsDirty = value; }
	}

    public int ProfileCreated
    {
        get { return m_iProfileCreated; }
        set
        {
            m_iProfileCreated = value;
            m_bIsDirty = true;
        }
    }

    public float CreditsAmount
    {
        get { return m_CreditsAmount; }
        set
        {
            float oldValue = m_CreditsAmount;
            // The old value is captured before the assignment, so the loss can be measured against
            // it.
            m_CreditsAmount = value;
            m_bIsDirty = true;

            // Only a decrease reports to BigSpender. For example, going from 150 to 100 sends 50,
            // while an increase sends nothing. The cast truncates toward zero, so a loss of 10.7
            // is reported as 10.
            if (oldValue > m_CreditsAmount && AchievementManager.Instance != null)
            {
                AchievementManager manager = AchievementManager.Instance;
                int deltaValue = (int)(oldValue - m_CreditsAmount); // how much has been lost
                manager.UpdateAchievement(EAchievementType.BigSpender, EAchievementEvent.DefaultEvent, deltaValue);
            }
        }
    }

    public float JewelsAmount
	{
		get { return m_JewelsAmount ; }
		set 
		{ 
			m_JewelsAmount = value;
			m_bIsDirty = true;
		}
	}
	
    public float TotalDistance
	{
		get { return m_TotalDistance; }
		set
		{
            m_TotalDistance = value;
			m_bIsDirty = true;
		}
	}
	
    public float SkillPoints
	{
		get { return m_fSkillPoints; }
		set
		{
            m_fSkillPoints = value;
			m_bIsDirty = true;
		}
	}
	
    public float NextLevelSkillPoints
	{
		get { return m_fNextLevelSkillPoints; }
		set
		{
            m_fNextLevelSkillPoints = value;
			m_bIsDirty = true;
		}
	}

    public float PrevLevelSkillPoints
    {
        get { return m_fPrevLevelSkillPoints; }
        set
        {
            m_fPrevLevelSkillPoints = value;
            m_bIsDirty = true;
        }
    }

    public ERangerRanks Rank
    {
        get { return m_eRank; }
        set
        {
            m_eRank = value;
            m_bIsDirty = true;

            // Runs on every assignment, even when the rank does not change. It sends the enum's
            // integer value as the progress value for PrimeCommander.
            if (AchievementManager.Instance != null)
            {
                AchievementManager manager = AchievementManager.Instance;
                manager.UpdateAchievement(EAchievementType.PrimeCommander, EAchievementEvent.DefaultEvent, (int)m_eRank);
            }
        }
    }

    public int MaxHealth
    {
        get { return m_iMaxHealth; }
        set
        {
            m_iMaxHealth = value;
            m_bIsDirty = true;
        }
    }

    public ERangerSex Sex
	{
		get { return m_eSex ; }
		set 
		{ 
			m_eSex = value;
			m_bIsDirty = true;
		}
	}
	
    public string Name
	{
		get { return m_sName ; }
		set 
		{ 
			m_sName = value;
			m_bIsDirty = true;
		}
	}
	
    public ELevels LastLevelUnlocked
    {
        get { return m_eLastLevelUnlocked; }
        set
        {
            m_eLastLevelUnlocked = value;
            m_bIsDirty = true;
        }
    }

    public ELevels LastLevelPlayed
    {
        get { return m_eLastLevelPlayed; }
        set
        {
            m_eLastLevelPlayed = value;
            m_bIsDirty = true;
        }
    }

    public float SFXVolume
	{
		get { return m_fSFXVolume ; }
		set 
		{ 
			m_fSFXVolume = value;
			m_bIsDirty = true;
		}
	}

	public float MusicVolume
	{
		get { return m_fMusicVolume ; }
		set 
		{ 
			m_fMusicVolume = value;
			m_bIsDirty = true;
		}
	}

	public int InvertedYAxis
	{
		get { return m_iInvertedYAxis ; }
		set 
		{ 
			m_iInvertedYAxis = value;
			m_bIsDirty = true;
		}
	}

    public float TotalCreditsCollected
	{
		get { return m_fTotalCreditsCollected ; }
		set 
		{ 
			m_fTotalCreditsCollected = value;
			m_bIsDirty = true;

            // Unlike CreditsAmount, this sends the whole running total, not the change. For
            // example, a total of 1234.9 is reported to Millionaire as 1234.
            if (AchievementManager.Instance != null)
            {
                AchievementManager manager = AchievementManager.Instance;
                int deltaValue = (int)m_fTotalCreditsCollected;
                manager.UpdateAchievement(EAchievementType.Millionaire, EAchievementEvent.DefaultEvent, deltaValue);
            }
		}
	}
	
	public int TotalNumberOfDeaths
	{
		get { return m_iTotalNumberOfDeaths ; }
		set 
		{ 
			m_iTotalNumberOfDeaths = value;
			m_bIsDirty = true;
		}
	}
	
	public int TotalNumberOfAntidotes
	{
		get { return m_iTotalNumberOfAntidotes ; }
		set 
		{ 
			m_iTotalNumberOfAntidotes = value;
			m_bIsDirty = true;
		}
	}
	
	public float TotalTimePlayed
	{
		get { return m_fTotalTimePlayed ; }
		set 
		{ 
			m_fTotalTimePlayed = value;
			m_bIsDirty = true;
		}
	}
	
	public float LongestSingleEndless
	{
		get { return m_fLongestSingleEndless ; }
		set 
		{ 
			m_fLongestSingleEndless = value;
			m_bIsDirty = true;
		}
	}
	
    public string LastPlayingDate
	{
		get { return m_sLastPlayingDate ; }
		set 
		{ 
			m_sLastPlayingDate = value;
			m_bIsDirty = true;
		}
	}
	
	public EDailyChallengeType CurrentDailyChallenge
	{
		get { return m_eCurrentDailyChallenge ; }
		set 
		{ 
			m_eCurrentDailyChallenge = value;
			m_bIsDirty = true;
		}
	}
	
	public float CurrentDailyChallengeValue
	{
		get { return m_fCurrentDailyChallengeValue ; }
		set 
		{ 
			m_fCurrentDailyChallengeValue = value;
			m_bIsDirty = true;
		}
	}
	
	public int CurrentDailyChallengeCompleted
	{
		get { return m_iCurrentDailyChallengeCompleted ; }
		set 
		{ 
			m_iCurrentDailyChallengeCompleted = value;
			m_bIsDirty = true;
		}
	}
	
	public int NewDailyChallengeMessageShowed
	{
		get { return m_iNewDailyChallengeMessageShowed ; }
		set 
		{ 
			m_iNewDailyChallengeMessageShowed = value;
			m_bIsDirty = true;
		}
	}
	
	public int CompleteLevelsChapter1
	{
		get { return m_iCompleteLevelsChapter1 ; }
		set 
		{ 
			m_iCompleteLevelsChapter1 = value;
            m_bIsDirty = true;
		}
	}
	
	public int CompleteLevelsChapter2
	{
		get { return m_iCompleteLevelsChapter2 ; }
		set 
		{ 
			m_iCompleteLevelsChapter2 = value;
            m_bIsDirty = true;
		}
	}
	
	public int CompleteLevelsChapter3
	{
		get { return m_iCompleteLevelsChapter3 ; }
		set 
		{ 
			m_iCompleteLevelsChapter3 = value;
            m_bIsDirty = true;
		}
	}
	
	public int CompleteLevelsChapter4
	{
		get { return m_iCompleteLevelsChapter4 ; }
		set 
		{ 
			m_iCompleteLevelsChapter4 = value;
            m_bIsDirty = true;
		}
	}
	
	public int CompleteLevelsChapter5
	{
		get { return m_iCompleteLevelsChapter5 ; }
		set 
		{ 
			m_iCompleteLevelsChapter5 = value;
            m_bIsDirty = true;
		}
	}
	
	public int RoadEnemiesBitList
	{
		get { return m_iRoadEnemiesBitList ; }
		set 
		{ 
			m_iRoadEnemiesBitList = value;
            m_bIsDirty = true;
		}
	}
		
	public int WallRuns
	{
		get { return m_iWallRuns ; }
		set 
		{ 
			m_iWallRuns = value;
            m_bIsDirty = true;
		}
	}
	
	public int EnemiesWithCutlass
	{
		get { return m_iEnemiesWithCutlass ; }
		set 
		{ 
			m_iEnemiesWithCutlass = value;
            m_bIsDirty = true;
		}
	}
	public float DistanceOnZipLine
	{
		get { return m_fDistanceOnZipLine ; }
		set 
		{ 
			m_fDistanceOnZipLine = value;
            m_bIsDirty = true;
		}
	}
	
	public int FreeSupplyCrates
	{
		get { return m_iFreeSupplyCrates ; }
		set 
		{ 
			m_iFreeSupplyCrates = value;
			m_bIsDirty = true;
		}
	}
	
	public float DistanceFalling
	{
		get { return m_fDistanceFalling ; }
		set 
		{ 
			m_fDistanceFalling = value;
			m_bIsDirty = true;
		}
	}
	
	public int HiddenLevelsBitList
	{
		get { return m_iHiddenLevelsBitList ; }
		set 
		{ 
			m_iHiddenLevelsBitList = value;
            m_bIsDirty = true;
		}
	}
	
    public string HistoryCards
	{
		get { return m_sHistoryCards ; }
		set 
		{ 
			m_sHistoryCards = value;
            m_bIsDirty = true;
		}
	}

	public string AchievementsCompleted
	{
		get { return m_sAchievementsCompleted; }
		set
		{
			m_sAchievementsCompleted = value;
			m_bIsDirty = true;
		}
	}

	public int UseTiltForRun
	{
		get { return m_iUseTiltForRun ; }
		set 
		{ 
			m_iUseTiltForRun = value;
            m_bIsDirty = true;
		}
	}
	
	public float TiltSensitivity
	{
		get { return m_fTiltSensitivity ; }
		set 
		{ 
			m_fTiltSensitivity = value;
            m_bIsDirty = true;
		}
	}
	
    public int PostedScore
	{
		get { return m_fPostedScore ; }
		set 
		{ 
			m_fPostedScore = value;
            m_bIsDirty = true;
		}
	}
	
	public bool IsFTUEStore1Done
	{
		// Any nonzero stored value reads as true. The setter only ever stores 0 or 1.
		get { return m_iIsFTUEStore1Done==0?false:true;}
		set
		{
            if (value)
            {
                m_iIsFTUEStore1Done = 1;
            }
            else
            {
                m_iIsFTUEStore1Done = 0;
            }
			m_bIsDirty = true;
		}
	}
	
	public bool IsFTUEStore2Done
	{
		// Same 0/1 mapping as IsFTUEStore1Done: any nonzero stored value reads as true.
		get { return m_iIsFTUEStore2Done==0?false:true;}
		set
		{
            if (value)
            {
                m_iIsFTUEStore2Done = 1;
            }
            else
            {
                m_iIsFTUEStore2Done = 0;
            }
			m_bIsDirty = true;
		}
	}
	
	public bool IsUserNotFirstTime
	{
		// Any nonzero value reads as true. Delete and ResetRanger set the field to 0 directly and
		// then also through this setter.
		get { return m_iUserNotFirstTime == 0?false:true;}
        set
        {
            if (value)
            {
                m_iUserNotFirstTime = 1;
            }
            else
            {
                m_iUserNotFirstTime = 0;
            }
            m_bIsDirty = true;
        }
    }
	
	public bool IsFTUEStoreEnable
	{
		// The field holds 0 or 1 after any write through this setter. Any nonzero value reads as
		// true.
		get { return m_enableFTUESrore == 0 ? false:true; }
		set {    if ( value )
				{ 
					m_enableFTUESrore = 1;
				}
				else
				{
					m_enableFTUESrore = 0;
				}
				m_bIsDirty = true;
			}
	}


	// Profile Management
	//------------------------------------------------------------
	public void Delete()
	{
        // Returns the whole profile to its defaults, the same ones the constructor uses. It also
        // zeroes m_fPrevLevelSkillPoints and m_enableFTUESrore, which the constructor leaves at
        // their type defaults.
        Debug.Log("PlayerProfile> Delete");

		// Each Init method builds a new dictionary. The Clear call only empties the old instance
		// before the field is pointed at the new one.
		m_Consumables.Clear ();
		InitConsumables();
		m_Upgrades.Clear ();
		InitUpgrades();
		m_Unlocks.Clear ();
		InitUnlocks();
		m_Premiums.Clear ();
		InitPremiums();
		m_DailyChallenges.Clear ();
		InitDailyChallenges ();
        m_LevelsGemReward.Clear();
        InitLevelsGemReward();

        m_iProfileCreated = 0;
        m_JewelsAmount = 3;
        m_CreditsAmount = 0;
        m_TotalDistance = 0;
        m_fSkillPoints = 0f;
        m_fNextLevelSkillPoints = 0f;
        m_fPrevLevelSkillPoints = 0f;
        m_eRank = ERangerRanks.eRecruit;
        m_iMaxHealth = 2;
        m_eSex = ERangerSex.notDefined;
        m_sName = "BHEEM";
        m_eLastLevelUnlocked = ELevels.eNoLevel;
        m_eLastLevelPlayed = ELevels.eNoLevel;
        m_bIsDirty = true;

        m_fSFXVolume = 0.85f;
        m_fMusicVolume = 0.85f;
        m_iInvertedYAxis = 0;
        m_fTotalCreditsCollected = 0f;
        m_iTotalNumberOfDeaths = 0;
        m_iTotalNumberOfAntidotes = 0;
        m_fTotalTimePlayed = 0f;
        m_fLongestSingleEndless = 0f;

        // Daily Challenge
        m_eCurrentDailyChallenge = EDailyChallengeType.None;
        // Setting the date back to the minimum means the next date check will see the profile as
        // not having played recently.
        m_sLastPlayingDate = DateTimeOffset.MinValue.ToString();
        m_fCurrentDailyChallengeValue = 0f;
        m_iCurrentDailyChallengeCompleted = 0;			// 0 = not completed, 1 = completed, 2 = message was displayed. This is set before the player finish the level, and needs to wait for the message to advance. That way even if the player leave the level after completion, he will see the completed message
        m_iNewDailyChallengeMessageShowed = 0;

        // The following variable are not saved right away
        m_iCompleteLevelsChapter1 = 0;
        m_iCompleteLevelsChapter2 = 0;
        m_iCompleteLevelsChapter3 = 0;
        m_iCompleteLevelsChapter4 = 0;
        m_iCompleteLevelsChapter5 = 0;

        m_iRoadEnemiesBitList = 0;
        m_iWallRuns = 0;
        m_iEnemiesWithCutlass = 0;
        m_fDistanceOnZipLine = 0f;
        m_iFreeSupplyCrates = 0;
        m_fDistanceFalling = 0f;
        m_iHiddenLevelsBitList = 0;
        m_sHistoryCards = "00000000000000000000000000000000";
		m_sAchievementsCompleted = "000000000000000000000000000000";
		
		m_iUseTiltForRun = 0;
		m_fTiltSensitivity = 0.5f;
		m_fPostedScore = 0;
		m_iIsFTUEStore1Done = 0;
		m_iIsFTUEStore2Done = 0;
		m_iUserNotFirstTime = 0;
		m_enableFTUESrore = 0;
		// These go through the property setters, which store the same 0 values already assigned
		// above and set the dirty flag again.
		IsUserNotFirstTime = false;
        IsFTUEStoreEnable = false;
    }

    public void ResetRanger()
    {
        // Clears rank, credits, distance, skill points, name, sex, level progress, statistics,
        // daily-challenge state and the counters. It keeps jewels, max health, volumes, inverted Y
        // axis, tilt settings, total time played, the last playing date, both store tutorial
        // flags, and the consumable, upgrade, unlock, premium and level-gem dictionaries.
        Debug.Log("PlayerProfile> Reset Ranger");

        // Only the daily-challenge dictionary is rebuilt here. Items bought or unlocked stay as
        // they were.
        m_DailyChallenges.Clear();
        InitDailyChallenges();

        // The backing fields are written directly, not through the properties, so the
        // CreditsAmount and Rank setters do not send any achievement updates during a reset.
        m_CreditsAmount = 0;
        m_TotalDistance = 0;
        m_fSkillPoints = 0f;
        m_fNextLevelSkillPoints = 0f;
        m_fPrevLevelSkillPoints = 0f;
        m_eRank = ERangerRanks.eRecruit;
        m_eSex = ERangerSex.notDefined;
        m_sName = "BHEEM";
        m_eLastLevelUnlocked = ELevels.eNoLevel;
        m_eLastLevelPlayed = ELevels.eNoLevel;
        m_eRank = ERangerRanks.eRecruit;

        m_bIsDirty = true;

        m_fTotalCreditsCollected = 0f;
        m_iTotalNumberOfDeaths = 0;
        m_iTotalNumberOfAntidotes = 0;
        m_fLongestSingleEndless = 0f;

        // Daily Challenge
        m_eCurrentDailyChallenge = EDailyChallengeType.None;
        m_fCurrentDailyChallengeValue = 0f;
        m_iCurrentDailyChallengeCompleted = 0;			// 0 = not completed, 1 = completed, 2 = message was displayed. This is set before the player finish the level, and needs to wait for the message to advance. That way even if the player leave the level after completion, he will see the completed message
        m_iNewDailyChallengeMessageShowed = 0;

        // The following variable are not saved right away
        m_iCompleteLevelsChapter1 = 0;
        m_iCompleteLevelsChapter2 = 0;
        m_iCompleteLevelsChapter3 = 0;
        m_iCompleteLevelsChapter4 = 0;
        m_iCompleteLevelsChapter5 = 0;

        m_iRoadEnemiesBitList = 0;
        m_iWallRuns = 0;
        m_iEnemiesWithCutlass = 0;
        m_fDistanceOnZipLine = 0f;
        m_iFreeSupplyCrates = 0;
        m_fDistanceFalling = 0f;
        m_iHiddenLevelsBitList = 0;
        m_sHistoryCards = "00000000000000000000000000000000";
        m_sAchievementsCompleted = "000000000000000000000000000000";

        m_fPostedScore = 0;
        m_iUserNotFirstTime = 0;
        m_enableFTUESrore = 0;

        // These go through the setters, which store the same 0 values already written above and
        // mark the profile dirty.
        IsUserNotFirstTime = false;
        IsFTUEStoreEnable = false;
    }
    
    
	private void InitConsumables()
	{
		m_Consumables = new Dictionary<Consumable.EType, int>();
        // Enum.GetValues lists every declared member. If two names in the enum share one value,
        // Add would throw on the repeated key.
        foreach (Consumable.EType type in Enum.GetValues(typeof(Consumable.EType)))
        {
            // Every consumable starts at -1, the value that IsConsumableLocked treats as locked.
            m_Consumables.Add(type, -1);
        }
    }
	
	private void InitUpgrades()
	{
		m_Upgrades = new Dictionary<Upgrade.EType, int>();
        foreach (Upgrade.EType type in Enum.GetValues(typeof(Upgrade.EType)))
        {
            // Upgrades start at level 0. GetUpgradeLevel also returns 0 for a key that is not
            // defined, so the two cases look the same to callers.
            m_Upgrades.Add(type, 0);
        }
    }
	
	
	private void InitUnlocks()
	{
		m_Unlocks = new Dictionary<Unlock.EType, int>();
        foreach (Unlock.EType type in Enum.GetValues(typeof(Unlock.EType)))
        {
            // Unlocks start at 0, the same value GetUnlockAmount returns for a key that is not
            // defined.
            m_Unlocks.Add(type, 0);
        }
    }
	
	
	private void InitPremiums()
	{
		m_Premiums = new Dictionary<Premium.EType, int>();
        foreach (Premium.EType type in Enum.GetValues(typeof(Premium.EType)))
        {
            m_Premiums.Add(type, 0);
        }
    }
	
	
	private void InitDailyChallenges()
	{
		m_DailyChallenges = new Dictionary<EDailyChallengeType, float>();
        foreach (EDailyChallengeType type in Enum.GetValues(typeof(EDailyChallengeType)))
        {
            // Every challenge type, None included if the enum defines it, starts with a value to
            // beat of 0.
            m_DailyChallenges.Add(type, 0);
        }
    }

    private void InitLevelsGemReward()
    {
        m_LevelsGemReward = new Dictionary<ELevels, int>();
        foreach (ELevels type in Enum.GetValues(typeof(ELevels)))
        {
            // Every level, including ELevels.eNoLevel if it is a defined value, gets a gem reward
            // of 0.
            m_LevelsGemReward.Add(type, 0);
        }
    }


    /// <summary>
    /// Same effect as SetConsumableAmount, kept as a separate name for loading saved data. It also
    /// marks the profile dirty. An undefined key is logged and not added.
    /// </summary>
    public void LoadConsumable(Consumable.EType type, int iValue)
    {
        if (m_Consumables.ContainsKey(type))
        {
            // NOTE: if the value is -1, it means that the consumable is locked.
            m_Consumables[type] = iValue;
            m_bIsDirty = true;
        }
        else
        {
            Debug.LogWarning("PlayerProfile does not have Consumable " + type);
        }
    }

    public int GetConsumableAmount(Consumable.EType type)
    {
        if (m_Consumables.ContainsKey(type))
        {
            return m_Consumables[type];
        }

        Debug.LogWarning("PlayerProfile does not have Consumable " + type);
        // Returns -1 for an undefined key. That is the same as the locked value, so callers cannot
        // tell a missing key from a locked consumable by this result.
        return -1;
    }

    public void SetConsumableAmount(Consumable.EType type, int iValue)
    {
        if (m_Consumables.ContainsKey(type))
        {
            m_Consumables[type] = iValue;
            m_bIsDirty = true;
        }
        else
        {
            Debug.LogWarning("PlayerProfile does not have Consumable " + type);
        }
    }
    
    
    /// <summary>
    /// True only when the stored amount is exactly -1, so 0 means unlocked but empty. An undefined
    /// key also counts as locked.
    /// </summary>
    public bool IsConsumableLocked(Consumable.EType type)
    {
        if (m_Consumables.ContainsKey(type))
        {
            return m_Consumables[type] == -1;
        }

        Debug.LogWarning("PlayerProfile does not have Consumable " + type);
        return true;
    }


    /// <summary>
    /// Writes the level without telling the AchievementManager. SetUpgradeAmount is the one that
    /// reports progress.
    /// </summary>
    public void LoadUpgrade(Upgrade.EType type, int iValue)
    {
        if (m_Upgrades.ContainsKey(type))
        {
            m_Upgrades[type] = iValue;
            m_bIsDirty = true;
        }
        else
        {
            Debug.LogWarning("PlayerProfile does not have Upgrade " + type);
        }
    }

    public int GetUpgradeLevel(Upgrade.EType type)
    {
        if (m_Upgrades.ContainsKey(type))
        {
            return m_Upgrades[type];
        }

        Debug.LogWarning("PlayerProfile does not have Upgrade " + type);
        return 0;
    }

    /// <summary>
    /// Stores the level first, then reports it. Nothing is reported for 0 or negative values, or
    /// when no AchievementManager instance exists.
    /// </summary>
    public void SetUpgradeAmount(Upgrade.EType type, int iValue)
    {
        if (m_Upgrades.ContainsKey(type))
        {
            m_Upgrades[type] = iValue;
            m_bIsDirty = true;

            if (iValue > 0 && AchievementManager.Instance != null)
            {
                // GlideJump and SlideRoll both feed EverythingCounts, each with its own event.
                // SmallHealth feeds Tank. Any other upgrade type reports nothing.
                switch (type)
                {
                    case Upgrade.EType.GlideJump:
                        AchievementManager.Instance.UpdateAchievement(EAchievementType.EverythingCounts, EAchievementEvent.EverythingCountsGlideJump, iValue);
                        break;
                    case Upgrade.EType.SlideRoll:
                        AchievementManager.Instance.UpdateAchievement(EAchievementType.EverythingCounts, EAchievementEvent.EverythingCountsSlideRoll, iValue);
                        break;
                    case Upgrade.EType.SmallHealth:
                        AchievementManager manager = AchievementManager.Instance;
                        manager.UpdateAchievement(EAchievementType.Tank, EAchievementEvent.DefaultEvent, iValue);
                        break;
                    default:
                        break;
                }

            }
        }
        else
        {
            Debug.LogWarning("PlayerProfile does not have Upgrade " + type);
        }
    }

    /// <summary>
    /// Same as SetUnlockAmount, except that it sends no achievement update.
    /// </summary>
    public void LoadUnlock(Unlock.EType type, int iValue)
    {
        if (m_Unlocks.ContainsKey(type))
        {
            m_Unlocks[type] = iValue;
            m_bIsDirty = true;
        }
        else
        {
            Debug.LogWarning("PlayerProfile does not have Unlock " + type);
        }
    }

    public int GetUnlockAmount(Unlock.EType type)
    {
        if (m_Unlocks.ContainsKey(type))
        {
            return m_Unlocks[type];
        }

        Debug.LogWarning("PlayerProfile does not have Unlock " + type);
        return 0;
    }

    /// <summary>
    /// Reports to Explorer whenever the key is defined and the manager exists, whatever iValue is,
    /// even 0.
    /// </summary>
    public void SetUnlockAmount(Unlock.EType type, int iValue)
    {
        if (m_Unlocks.ContainsKey(type))
        {
            m_Unlocks[type] = iValue;
            m_bIsDirty = true;

            if(AchievementManager.Instance != null)
            {
                AchievementManager manager = AchievementManager.Instance;
                // The progress value sent is the unlock type's integer value, not the amount that
                // was stored.
                manager.UpdateAchievement(EAchievementType.Explorer, EAchievementEvent.DefaultEvent, (int)type);
            }
        }
        else
        {
            Debug.LogWarning("PlayerProfile does not have Unlock " + type);
        }
    }

    /// <summary>
    /// Has the same effect as SetPremiumAmount. Neither one touches achievements.
    /// </summary>
    public void LoadPremium(Premium.EType type, int iValue)
    {
        if (m_Premiums.ContainsKey(type))
        {
            m_Premiums[type] = iValue;
            m_bIsDirty = true;
        }
        else
        {
            Debug.LogWarning("PlayerProfile does not have Premium " + type);
        }
    }

    public int GetPremiumAmount(Premium.EType type)
    {
        if (m_Premiums.ContainsKey(type))
        {
            return m_Premiums[type];
        }

        Debug.LogWarning("PlayerProfile does not have Premium " + type);
        return 0;
    }

    public void SetPremiumAmount(Premium.EType type, int iValue)
    {
        if (m_Premiums.ContainsKey(type))
        {
            m_Premiums[type] = iValue;
            m_bIsDirty = true;
        }
        else
        {
            Debug.LogWarning("PlayerProfile does not have Premium " + type);
        }
    }

    /// <summary>
    /// Same as SetDailyChallengeValueToBeat. Both overwrite the value and mark the profile dirty.
    /// </summary>
    public void LoadDailyChallenge(EDailyChallengeType type, float fValue)
    {
        if (m_DailyChallenges.ContainsKey(type))
        {
            m_DailyChallenges[type] = fValue;
            m_bIsDirty = true;
        }
        else
        {
            Debug.LogWarning("PlayerProfile does not have DailyChallenge " + type);
        }        
    }

    /// <summary>
    /// Returns 0 for an undefined type. That is also the initial value, so only the logged warning
    /// shows the difference.
    /// </summary>
    public float GetDailyChallengeValueToBeat(EDailyChallengeType type)
    {
        if (m_DailyChallenges.ContainsKey(type))
        {
            return m_DailyChallenges[type];
        }

        Debug.LogWarning("PlayerProfile does not have DailyChallenge " + type);
        return 0;
    }

    public void SetDailyChallengeValueToBeat(EDailyChallengeType type, float fValue)
    {
        if (m_DailyChallenges.ContainsKey(type))
        {
            m_DailyChallenges[type] = fValue;
            m_bIsDirty = true;
        }
        else
        {
            Debug.LogWarning("PlayerProfile does not have DailyChallenge " + type);
        }
    }

    /// <summary>
    /// The completed field is read as 0 = not completed, 1 = completed, 2 = message shown. A value
    /// outside 0 to 2 makes all three of these queries false.
    /// </summary>
    public bool IsDailyChallengeNotCompleted()
    {
        return m_iCurrentDailyChallengeCompleted == 0;
    }
    public bool IsDailyChallengeCompleted()
    {
        // True both before and after the completion message has been shown.
        return m_iCurrentDailyChallengeCompleted == 1 || m_iCurrentDailyChallengeCompleted == 2;
    }
    public bool IsDailyChallengeCompletedMessageDisplayed()
    {
        return m_iCurrentDailyChallengeCompleted == 2;
    }
    public bool IsNewDailyChallengeMessageDisplayed()
    {
        // Only exactly 1 counts as shown.
        return m_iNewDailyChallengeMessageShowed == 1;
    }
    /// <summary>
    /// Unlike the NewDailyChallengeMessageShowed property, this leaves m_bIsDirty as it is. The
    /// change is saved only if some other write marks the profile dirty.
    /// </summary>
    public void SetNewDailyChallengeMessageDisplayed(bool bValue)
    {
        if (bValue)
        {
            m_iNewDailyChallengeMessageShowed = 1;
        }
        else
        {
            m_iNewDailyChallengeMessageShowed = 0;
        }
    }


    /// <summary>
    /// Same effect as SetLevelsGemReward: it overwrites the reward for a defined level and marks
    /// the profile dirty.
    /// </summary>
    public void LoadLevelGemsReward(ELevels type, int iValue)
    {
        if (m_LevelsGemReward.ContainsKey(type))
        {
            m_LevelsGemReward[type] = iValue;
            m_bIsDirty = true;
        }
        else
        {
            Debug.LogWarning("PlayerProfile does not have LevelGemReward " + type);
        }
    }

    public void SetLevelsGemReward(ELevels type, int iValue)
    {
        if (m_LevelsGemReward.ContainsKey(type))
        {
            m_LevelsGemReward[type] = iValue;
            m_bIsDirty = true;
        }
        else
        {
            Debug.LogWarning("PlayerProfile does not have LevelGemReward " + type);
        }
    }

    /// <summary>
    /// Returns 0 for an undefined level, the same as a level that has no reward stored.
    /// </summary>
    public int GetLevelsGemReward(ELevels type)
    {
        if (m_LevelsGemReward.ContainsKey(type))
        {
            return m_LevelsGemReward[type];
        }

        Debug.LogWarning("PlayerProfile does not have LevelGemReward " + type);
        return 0;
    }

    /// <summary>
    /// Writes the scalar fields and then every entry of five dictionaries to the log at warning
    /// level. It changes nothing and does not clear the dirty flag.
    /// </summary>
    public void Dump()
    {
        Debug.LogWarning("IsDirty:" + m_bIsDirty);

        Debug.LogWarning("PlayerProfile Dump");
        Debug.LogWarning("ProfileCreated:" + m_iProfileCreated);
        Debug.LogWarning("Sex:" + m_eSex);
        Debug.LogWarning("Name:" + m_sName);
        Debug.LogWarning("m_JewelsAmount:" + m_JewelsAmount);
        Debug.LogWarning("m_CreditsAmount:" + m_CreditsAmount);
        Debug.LogWarning("m_TotalDistance:" + m_TotalDistance);
        Debug.LogWarning("m_iSkillPoints:" + m_fSkillPoints);
        Debug.LogWarning("m_iPrevSkillPoints:" + m_fPrevLevelSkillPoints);
        Debug.LogWarning("m_iNextLevelSkillPoints:" + m_fNextLevelSkillPoints);

        Debug.LogWarning("m_eRank:" + m_eRank);
        Debug.LogWarning("m_iMaxHealth:" + m_iMaxHealth);

        Debug.LogWarning("m_eLastLevelUnlocked:" + m_eLastLevelUnlocked);
        Debug.LogWarning("m_eLastLevelPlayed:" + m_eLastLevelPlayed);

        Debug.LogWarning("m_fSFXVolume:" + m_fSFXVolume);
        Debug.LogWarning("m_fMusicVolume:" + m_fMusicVolume);
        Debug.LogWarning("m_iInvertedYAxis:" + m_iInvertedYAxis);

        Debug.LogWarning("m_fTotalCreditsCollected:" + m_fTotalCreditsCollected);
        Debug.LogWarning("m_iTotalNumberOfDeaths:" + m_iTotalNumberOfDeaths);
        Debug.LogWarning("m_iTotalNumberOfAntidotes:" + m_iTotalNumberOfAntidotes);
        Debug.LogWarning("m_fTotalTimePlayed:" + m_fTotalTimePlayed);
        Debug.LogWarning("m_fLongestSingleEndless:" + m_fLongestSingleEndless);

        Debug.LogWarning("m_eCurrentDailyChallenge:" + m_eCurrentDailyChallenge);
        Debug.LogWarning("m_iCurrentDailyChallengeCompleted:" + m_iCurrentDailyChallengeCompleted);

        Debug.LogWarning("m_sLastPlayingDate:" + m_sLastPlayingDate);

        Debug.LogWarning("m_iCompleteLevelsChapter1:" + m_iCompleteLevelsChapter1);
        Debug.LogWarning("m_iCompleteLevelsChapter2:" + m_iCompleteLevelsChapter2);
        Debug.LogWarning("m_iCompleteLevelsChapter3:" + m_iCompleteLevelsChapter3);
        Debug.LogWarning("m_iCompleteLevelsChapter4:" + m_iCompleteLevelsChapter4);
        Debug.LogWarning("m_iCompleteLevelsChapter5:" + m_iCompleteLevelsChapter5);

        Debug.LogWarning("m_iRoadEnemiesBitList:" + m_iRoadEnemiesBitList);
        Debug.LogWarning("m_iWallRuns:" + m_iWallRuns);
        Debug.LogWarning("m_iEnemiesWithCutlass:" + m_iEnemiesWithCutlass);
        Debug.LogWarning("m_fDistanceOnZipLine:" + m_fDistanceOnZipLine);
        Debug.LogWarning("m_iFreeSupplyCrates:" + m_iFreeSupplyCrates);
        Debug.LogWarning("m_fDistanceFalling:" + m_fDistanceFalling);
        Debug.LogWarning("m_iHiddenLevelsBitList:" + m_iHiddenLevelsBitList);

        Debug.LogWarning("History cards:" + m_sHistoryCards);

        Debug.LogWarning("IsFTUEStore1Done:" + m_iIsFTUEStore1Done);
        Debug.LogWarning("IsFTUEStore2Done:" + m_iIsFTUEStore2Done);

		Debug.LogWarning("Achievements completed:" + m_sAchievementsCompleted);

		foreach ( KeyValuePair<Consumable.EType, int> entry in m_Consumables)
		{
			// Starting with string.Empty makes the + act as string concatenation, so the enum key
			// is printed by name as "Key:Value".
			Debug.LogWarning(string.Empty + entry.Key + ":" + entry.Value);
		}

		foreach ( KeyValuePair<Upgrade.EType, int> entry in m_Upgrades)
		{
			Debug.LogWarning(string.Empty + entry.Key + ":" + entry.Value);
		}

		foreach ( KeyValuePair<Unlock.EType, int> entry in m_Unlocks)
		{
			Debug.LogWarning(string.Empty + entry.Key + ":" + entry.Value);
		}

		foreach ( KeyValuePair<Premium.EType, int> entry in m_Premiums)
		{
			Debug.LogWarning(string.Empty + entry.Key + ":" + entry.Value);
		}

		foreach ( KeyValuePair<EDailyChallengeType, float> entry in m_DailyChallenges)
		{
			Debug.LogWarning(string.Empty + entry.Key + ":" + entry.Value);
		}

	}
	
}
