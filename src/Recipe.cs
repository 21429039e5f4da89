/*
 * Links a named event to one tree of steps found under its GameObject. Execute starts the tree
 * only when it is not already started and its root is idle. IsOver reports completion only after a
 * start. Pause and Resume forward only when they would change the root's paused state. Stop ends a
 * run unless the recipe is unstoppable and the call is not forced. m_bStarted gates all of these
 * and is cleared only by Stop or the Started setter.
 */
using UnityEngine;

public class Recipe : MonoBehaviour
{
    

    /// <summary>
    /// Numbers are explicit and run without gaps from 0 to 137. Unity stores m_Type as its integer,
    /// so a saved recipe keeps its meaning only while the existing numbers stay unchanged.
    /// </summary>
    public enum ERecipeName
    {
        eNone					= 0,
        eSideViewEnter			= 1,
        eSideViewExit			= 2,
        eFreeFallEnter			= 3,
        eFreeFallExit			= 4,
        eActionSequenceEnter	= 5,
        eActionSequenceExit		= 6,
		eBossBattleIntro		= 7,
		eBossBattleEnd			= 8,
		eWhenPlayerStartAttackInBossBattle	= 9,
		eWhenBossStartAttackInBossBattle	= 10,
		eWhenPlayerGotDamageInBossBattle	= 11,
		eWhenPlayerDodgeInBossBattle		= 12,
		eWhenPlayerDieInBossBattle			= 13,
		eWhenBossGotDamageInBossBattle	= 14,
		eWhenBossDodgeInBossBattle		= 15,
		eWhenBossDieInBossBattle		= 16,
		eSplitPathEnter					= 17,
		eSplitPathExit					= 18,
		eBossBattleStart				= 19,
		eGeneric						= 20,
		eStartLevel						= 21,
		eEndLevel						= 22,
		eGamePlayerDie					= 23,
		eGameOver						= 24,
		eEnemyHit						= 25,
		
		eCameraEndLevel					= 26,
		eCameraEnterActionSequence      = 27,
		eCameraEnterFreeFall			= 28,
		eCameraEnterRun					= 29,
		eCameraEnterSideView			= 30,
		eCameraExitActionSequence		= 31,
		eCameraExitSideView				= 32,
		eCameraJump						= 33,
		eCameraLeftLaneSlide			= 34,
		eCameraRightLaneSlide			= 35,
		eCameraPlayerDie				= 36,
		eCameraTurnLeft					= 37,
		eCameraTurnRight				= 38,
	 
		ePlayerCutLass					= 39,
		ePlayerDie						= 40,
		ePlayerFreeFallHitRock			= 41,
		ePlayerRunningHitRock			= 42,
		ePlayerJump						= 43,
		ePlayerLand						= 44,
		ePlayerPlayFootStep				= 45,
		ePlayerStopFootStep				= 46,
		ePlayerPlaySlide				= 47,
		ePlayerStopSlide				= 48,
		ePlayerPlayFreeFallAudio		= 49,
		ePlayerStopFreeFallAudio		= 50,
		ePlayerTurn						= 51,
		ePlayerBeginTurn				= 52,

		eCameraEnterDropZoneMode		= 53,
		eEnterDropZone					= 54,
		eExitDropZone					= 55,
		ePlayerPlayDropZone				= 56,

		ePlayerASForward				= 57,
		ePlayerASBackward				= 58,

		ePlayerBattleDamageSound1		= 59,
		ePlayerBattleDamageSound2		= 60,
		ePlayerBattleDamageSound3		= 61,
		ePlayerBattleDamageSound4		= 62,
	
		eBossBattleDamageSound1			= 63,
		eBossBattleDamageSound2			= 64,
		eBossBattleDamageSound3			= 65,
		eBossBattleDamageSound4			= 66,
		
		ePlayerBattleDodgeSound1		= 67,
		ePlayerBattleDodgeSound2		= 68,
		ePlayerBattleDodgeSound3		= 69,
		ePlayerBattleDodgeSound4		= 70,
		
		eBossBattleDodgeSound1			= 71,
		eBossBattleDodgeSound2			= 72,		
		eBossBattleDodgeSound3			= 73,
		eBossBattleDodgeSound4			= 74,
		eEnemyAttack					= 75,

		ePlayerChangeArmor				= 76,

		eSecondChanceRestart			= 77,

		ePlayerPlayZipLine				= 78,
		ePlayerStopZipLine				= 79,
		
		ePlayerBattleStartAttackSound1	= 80,
		ePlayerBattleStartAttackSound2	= 81,
		ePlayerBattleStartAttackSound3	= 82,
		ePlayerBattleStartAttackSound4	= 83,

		eBossBattleStartAttackSound1	= 84,
		eBossBattleStartAttackSound2	= 85,
		eBossBattleStartAttackSound3	= 86,
		eBossBattleStartAttackSound4	= 87,

		eCameraEnterZipLine				= 88,
		eCameraExitZipLine				= 89,

		eZipLineEnter					= 90,
		eZipLineExit					= 91,

		ePlayerNewStartAttackAudio      = 92,
		eBossNewDamageAudio             = 93,
		eBossNewDodgeAudio              = 94,
		eBossNewStartAttackAudio        = 95,
		ePlayerNewDamageAudio           = 96,
		ePlayerNewDodgeAudio            = 97,

		eCollectCoinAudio               = 98,
		eCollectCardAudio               = 99,
		eCollectCoinsBagAudio           = 100,

		eMenuDefaultOnClickAudio        = 101,
		eMenuChapterWheelAudio          = 102,
		eMenuPlayLevelAudio             = 103,
		eMenuStoryModeOnClickAudio      = 104,
		eMenuSFXSettingsSlide           = 105,

		eEnemyActivate                  = 106,
		eEnemyAmmo                      = 107,
		eEnemyDestroyed                 = 108,

		ePlayerHitByAmmoAudio           = 109,
		ePlayerHitByEnemyCutlassAudio   = 110,
		ePlayerHitGenericAudio          = 111,

		eExitFreeFallFadeSound			= 112,

		ePlayerFemaleDie                = 113,
		ePlayerFemaleFreeFallHitRock    = 114,
		ePlayerFemaleRunningHitRock     = 115,

		ePlayerFemaleHitByAmmoAudio         = 116,
    	ePlayerFemaleHitByEnemyCutlassAudio = 117,
    	ePlayerFemaleHitGenericAudio        = 118,

		eSkipJackFireAudio                  = 119,
		ePlayerStartWallRunAudio            = 120,
		
		eTallyInitAudio                 = 121,
		eTallyTimeCountAudio            = 122,
		eTallyCreditsCountAudio         = 123,
		eTallyEnemiesCountAudio         = 124,
		eTallyScoreCountAudio           = 125,
		eTallyExperienceAudio           = 126,
		eTallyPopUpItemAudio			= 127,
		eCameraLeftWallRun              = 128,
		eCameraRightWallRun             = 129,

		eTallyPromotionAudio			= 130,

		ePowerUpCollectCreditMagnetAudio = 131,
		ePowerUpCollectHealthGelAudio    = 132,
		ePowerUpCollectPshycheGelAudio   = 133,
		ePowerUpCollectRangerShieldAudio = 134,
		ePowerUpCollectRangerWingsAudio    = 135,

		eRadarBeepAudioStart		= 136,
		eRadarBeepAudioEnd			= 137,
    }

    public ERecipeName m_Type;
	public CookeryBook.EBookType	m_Book;
    /// <summary>
    /// Root of the step tree, filled in Awake. Every public method checks it, so a recipe without
    /// one ignores all calls.
    /// </summary>
    private Ingredient m_Ingredient;
    
    /// <summary>
    /// Finishing the tree does not clear this flag. A completed recipe therefore needs Stop, or
    /// Started set to false, before Execute will run it again.
    /// </summary>
    private bool m_bStarted = false;
    
    /// <summary>
    /// When false, Stop does nothing unless it is called with bForce.
    /// </summary>
    public bool m_Stoppable = true;
    
    public bool IsStoppable
    {
        get { return m_Stoppable; }
    }
    
    public Ingredient Root
    {
        get { return m_Ingredient; }
    }
    
    public bool Started
    {
        get { return m_bStarted; }
        set { m_bStarted = value; }
    }


    void Awake()
    {
        if (m_Ingredient == null)
        {
            // Searches this GameObject first and then its descendants, and takes the first
            // Ingredient found.
            m_Ingredient = GetComponentInChildren<Ingredient>();
            if (m_Ingredient == null)
            {
                Debug.LogError("A Recipe object ( " + name + " does not contain a Ingredient in his child!");
            }
        }

        m_bStarted = false;
    }

    

    //intéractions avec Recipe
    public bool IsOver()
    {
        // Unity's bool test on m_Ingredient is false both for null and for a destroyed component.
        // Before Execute this returns false, even though an idle root's IsOver is true.
        return m_bStarted && m_Ingredient && m_Ingredient.IsOver;
    }
    
    public void Execute()
    {
        // Requiring the root to be over keeps a tree still running from an earlier start from
        // being restarted part-way.
        if (!m_bStarted && m_Ingredient && m_Ingredient.IsOver)
        {
            m_bStarted = true;
            m_Ingredient.Execute();
        }
    }
    

    
    public void Pause()
    {
        // Checking IsPaused keeps repeated Pause calls from being sent to an already paused root,
        // and Resume below mirrors this.
        if (m_bStarted && m_Ingredient && !m_Ingredient.IsPaused)
        {
            m_Ingredient.Pause();
        }
    }
    
    public void Resume()
    {
        if (m_bStarted && m_Ingredient && m_Ingredient.IsPaused)
        {
            m_Ingredient.Resume();
        }
    }
    
    public void Stop(bool bForce = false)
    {
        if (m_bStarted && m_Ingredient)
        {
            // For example, with m_Stoppable false, Stop() leaves the recipe running and Stop(true)
            // still ends it. Stop also works after the tree has finished, resetting m_bStarted so
            // Execute can run again.
            if (IsStoppable || bForce)
            {
                m_Ingredient.Stop();  
                m_bStarted = false;
            }
        }
    }
}
