/*
 * Drives a level's gameplay flow through state handlers named State_OnEnter, State_OnUpdate and
 * State_OnExit, whose state names match the strings passed to TriggerState: Init, SimpleRun,
 * SideView, SplitPath, ActionSequence, the free-fall states, ZipLine, BossBattle, EndLevel,
 * GameOver and SecondChance. Most transitions are decided on update from the type of the terrain
 * piece the player is currently on. Most enter and exit steps run a matching recipe from the
 * "GameLogic" cookery book, and later steps such as HUD input, the game-over flow and the tally
 * wait for those recipes to finish. Init loads the player's profile into health, consumables and
 * upgrades and then passes straight to SimpleRun. A death leads to GameOver and, outside boss
 * battles, to SecondChance, which freezes time, shows a use-or-buy popup and then either revives
 * the player in the state recorded as the death state or ends the run.
 */
using System;
using UnityEngine;

/// <summary>
/// Takes TriggerState and m_nextState from the base class; handlers that use m_player or m_camera
/// rely on OnStart having run first.
/// </summary>
public class GameBehaviour : MecanimBehaviour
{
	//------------------------------------------------------------------------/
	// CONSTS.
	//-----------------------------------------------------------------------/                
    private const int m_iSecondChanceTimeOut = 5; // Time is seconds.
    // Cached value for animation performance
	private  Player m_player;
    /// <summary>
    /// Player and camera singletons are cached once in OnStart and then used by the state handlers
    /// below.
    /// </summary>
    private CameraLogic m_camera;

    /// <summary>
    /// Shown when a run ends by cancelling the second chance in endless mode.
    /// </summary>
    public GameObject ObjectiveDisplayScreen;
    /// <summary>
    /// Static, so it is shared by every instance and readable without one; it is set to true
    /// together with ObjectiveDisplayScreen in the endless cancel path.
    /// </summary>
    public static bool isObjectiveScreenOn;
	/// <summary>
	/// Fetched under "GameLogic" in Init_OnEnter; later handlers call it without a null check, so
	/// Init must run first.
	/// </summary>
	private CookeryBook m_CookeryBook;
    /// <summary>
    /// Optional music book; it is only used when the library returns one.
    /// </summary>
    private CookeryBook m_MusicCookeryBook;
    /// <summary>
    /// Holds the Time.realtimeSinceStartup stamp taken on entering SecondChance, not a remaining
    /// time; the countdown is derived from this stamp on each update.
    /// </summary>
    public float m_SecondChanceTimer; // if SecondChance is already selected, a 5 secs counter will wait for the paid method
    private GameObject goObjectiveScreen;
    /// <summary>
    /// Tutorial retry countdown, copied from TutorialTryAgain on GameOver entry and reduced by
    /// Time.deltaTime until it reaches zero.
    /// </summary>
    private float m_timer;

	//------------------------------------------------------------------------/
	// FUNCTIONS.
	//-----------------------------------------------------------------------/                
	protected override void OnStart()
	{
        UseAutomatedParamaters = true;
		// Because these are cached here, the handlers use the same instances for the whole
		// lifetime of this behaviour.
		m_player = MonoSingleton<Player>.Instance;
        m_camera = MonoSingleton<CameraLogic>.Instance;
	}

    //------------------------------------------------------------------------/
    // STATE: INIT.
    //-----------------------------------------------------------------------/                
    void Init_OnEnter()
    {
        // Hud Manager can be null if you start a prob from Unity.
        if (HudManager.Instance != null)
        {
            HudManager.Instance.EnableAllButtons(false);
        }

        // Stop Menu Music.
        MenuMusic.Instance.StartFadeAndDestroy();

		// Both books are looked up by name each time Init is entered; the music book may be
		// absent, while the logic book is assumed to be present.
		m_CookeryBook = CookeryLibrary.Instance.GetBook("GameLogic");
        m_MusicCookeryBook = CookeryLibrary.Instance.GetBook("Music");

        // Starting eStartLevel matters later: SimpleRun_OnUpdate re-enables the HUD buttons
        // disabled above only once this recipe reports it is over.
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eStartLevel);
        if (m_MusicCookeryBook != null)
        {
            m_MusicCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eStartLevel);
        }

        // Init player's consumables and upgrades.
        PlayerProfile playerProfile             = SaveGameManager.Instance.PlayerSlot;
                
		// The health bar is initialised with the profile's maximum, and the player's health is
		// then raised by that same amount; for MaxHealth 3, InitHP receives 3 and IncreaseHealth
		// receives 3.
		HudManager.Instance.PlayerHealthBar.InitHP (playerProfile.MaxHealth);	
        MonoSingleton<PlayerHealth>.Instance.IncreaseHealth(playerProfile.MaxHealth);
        	
        HudManager.Instance.InitCalmBalance();
		
		playerProfile.Dump();

        // Consumables and upgrades are populated from the profile before the DropZone activation
        // below.
        MonoSingleton<PlayerConsumablesManager>.Instance.Populate(playerProfile);
        MonoSingleton<PlayerUpgradesManager>.Instance.Populate(playerProfile);

        // Activate consumables and 
        if (playerProfile.GetConsumableAmount(Consumable.EType.DropZone) > 0 &&
            MonoSingleton<GameLogic>.Instance.gameMode == EGameMode.Endless)
        {
            // DropZone is only activated when the profile holds at least one and the mode is
            // endless; in story mode it is not activated here.
            MonoSingleton<PlayerConsumablesManager>.Instance.ActivateConsumable(Consumable.EType.DropZone);

            if (playerProfile.GetUpgradeLevel(Upgrade.EType.DropZoneUpgrade) > 0 &&
                MonoSingleton<AchievementManager>.Instance != null)
            {
                // WhyRun is only reported when DropZone is being activated and its upgrade level
                // is above zero.
                MonoSingleton<AchievementManager>.Instance.UpdateAchievement(EAchievementType.WhyRun, EAchievementEvent.DefaultEvent, 1);
            }
        }

        // The boss HUD is hidden at level start; nothing happens if no object carries the tag or
        // the object lacks a HudBossBattle component.
        GameObject goHudBossBattle = GameObject.FindWithTag("BossHUD");
        if (goHudBossBattle != null && goHudBossBattle.GetComponent<HudBossBattle>() != null)
        {
            goHudBossBattle.GetComponent<HudBossBattle>().gameObject.SetActive(false);
        }        
        
        // Init player progression manager.
        MonoSingleton<PlayerProgressionManager>.Instance.ResetLevelInfo();

        // For the UpdateAchievement method.
        if (MonoSingleton<AchievementManager>.Instance != null)
        {            
            // Sends the reset events for RangerReflex and IphitosCollector so that both start
            // again from this run.
            MonoSingleton<AchievementManager>.Instance.UpdateAchievement(EAchievementType.RangerReflex, EAchievementEvent.RangerReflexResetDistance, 0);
            MonoSingleton<AchievementManager>.Instance.UpdateAchievement(EAchievementType.IphitosCollector, EAchievementEvent.IphitosCollectorResetCredits, 0);
        }

        if (Application.isEditor)
        {
            // Only in the editor is the player forced into running at this point.
            MonoSingleton<Player>.Instance.m_playerStates.IsRunning = true;
        }
    }
    //-----------------------------------------------------------------------/
    // Transitions:
    void Init_OnUpdate()
    {
        // We are ready to launch.
        TriggerState("SimpleRun");
    }
	//------------------------------------------------------------------------/
	// STATE: GAMEOVER.
	//-----------------------------------------------------------------------/                
    void GameOver_OnEnter()
    {
        // Begin the Recipe.
        if (SaveGameManager.Instance.PlayerSlot.LastLevelPlayed == ELevels.eNoLevel ||
            (TutorialTryAgain.Instance != null && TutorialTryAgain.Instance.BossBattleDeath))
        {
            // Tutorial path, taken when no level is recorded as last played or the death happened
            // in a boss battle: the tutorial retry screen's timer is copied and the screen is
            // activated instead of running the eGameOver recipe.
            m_timer = TutorialTryAgain.Instance.timer;
            TutorialTryAgain.Instance.Activate();
        }
        else
        {
            m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eGameOver);
        }
    }

    void GameOver_OnUpdate()
    {
        // Repeats the test from GameOver_OnEnter, so each update follows the branch chosen on
        // entry as long as the profile and the tutorial screen's flag do not change in between.
        if (SaveGameManager.Instance.PlayerSlot.LastLevelPlayed == ELevels.eNoLevel ||
            (TutorialTryAgain.Instance != null && TutorialTryAgain.Instance.BossBattleDeath))
        {
            // For a timer of 3, about 3 seconds of scaled time pass before the reload; because
            // Time.deltaTime is used, this countdown does not advance while Time.timeScale is 0.
            m_timer -= Time.deltaTime;
            if (m_timer <= 0)
            {
                if (TutorialTryAgain.Instance.BossBattleDeath)
                {                    
                    // The boss-death flag survives the reload only through PlayerPrefs.
                    UnityEngine.PlayerPrefs.SetInt("BossBattleDeath", 1);
                }
                // Reloads the scene whose name is stored under CurrentScene, so that key must be
                // set before any death reaches this branch.
                Application.LoadLevel(UnityEngine.PlayerPrefs.GetString("CurrentScene"));
            }
        }
        else
        {
            // Nothing happens until the eGameOver recipe has finished, so this branch only polls
            // on each frame.
            if (m_CookeryBook.IsRecipeOver(Recipe.ERecipeName.eGameOver))
            {
                // Autoexecution on Update if the conditions of the main transitions are met.                
                m_player.StopAllLoopAudio();

                // Second chance Transition.
                if (MonoSingleton<PlayerProgressionManager>.Instance.HasBossBattle == false)
                {
                    // A death outside a boss battle goes on to the revive popup.
                    TriggerState("SecondChance");
                }
                else
                {
                    // Once a boss battle has been entered there is no second chance: pools and
                    // unused assets are released, the behaviour parks in Idle, progression is
                    // computed with true and the game moves to the tally.
                    TerrainPool.Instance.DestroyPreloadedPieces();
                    BonusPool.Instance.DestroyAllCoins();
                    TerrainPool.Instance.Clear();
                    BonusPool.Instance.Clear();
                    Resources.UnloadUnusedAssets();
                    TriggerState("Idle");
                    MonoSingleton<PlayerProgressionManager>.Instance.ComputeProgression(true);
                    // Final destination: Tally!
                    MonoSingleton<GameLogic>.Instance.GoToTally();
                }
            }
        }
    }
    //------------------------------------------------------------------------/
    // Transitions:
		
    //------------------------------------------------------------------------/
    // STATE: SIMPLERUN.
    //-----------------------------------------------------------------------/                
    void SimpleRun_OnEnter()
    {
        // Turns the HUD back on, since SecondChance_OnEnter deactivates it.
        HudManager.Instance.gameObject.SetActive(true);
        m_camera.m_CameraFSM.TriggerState("RunView");

        // set the sideDelta to 0 to value
        m_player.m_sideDelta = 0f;
    }

    void SimpleRun_OnUpdate()
    {
        // Buttons disabled in Init_OnEnter come back on the first update after the eStartLevel
        // recipe ends; the ButtonsEnabled check keeps this from repeating on every frame.
        if (HudManager.Instance != null && HudManager.Instance.ButtonsEnabled == false &&
            m_CookeryBook.IsRecipeOver(Recipe.ERecipeName.eStartLevel))
        {
            HudManager.Instance.EnableAllButtons(true);
        }

        // The piece the player is currently on decides the special states; when there is no
        // current piece, only the player's own run update happens.
        GameObject gopathElement = TerrainPool.Instance.CurrentUsedPiece;
        if (gopathElement)
        {
            PathElement pathElement = gopathElement.GetComponent<PathElement>();

            //Are we in a special event?.
            switch (pathElement.m_type)
            {

                // Start markers switch this behaviour into the matching state; any other piece
                // type keeps it in SimpleRun.
                case PathType.SideViewStart:
                    TriggerState("SideView");
                    break;

                case PathType.ActionSequenceStart:
                    TriggerState("ActionSequence");
                    break;

                case PathType.SplitPathStart:
                    TriggerState("SplitPath");
                    break;

                case PathType.BossEnd:
                    // BossEnd does not change state here; Boss.Spawn receives the piece's
                    // GameObject and is called on each update while the current piece is of this
                    // type.
                    MonoSingleton<Boss>.Instance.Spawn(pathElement.gameObject);
                    break;
            }
        }

        // The player's own per-frame run logic runs last, after any TriggerState call above.
        m_player.SimpleRun_OnUpdate();
    }

    void SimpleRun_OnExit()
    {
        // Leaving SimpleRun clears side movement and any lane interpolation, so the next state
        // starts without a half-finished lane change.
        m_player.m_sideDelta = 0f;
        m_player.m_laneLerp = Player.ESideLaneLerp.None;
    }

    //------------------------------------------------------------------------/
    // STATE: SIDEVIEW.
    //-----------------------------------------------------------------------/  
    void SideView_OnEnter()
    {		
        // Fades the camera, runs the enter recipe, then switches the camera to its SideView state;
        // SideView_OnExit runs the exit recipe and realigns the player to the spline.
        CameraFadeToWhite();		
		m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eSideViewEnter);
        m_camera.m_CameraFSM.TriggerState("SideView");
    }

    void SideView_OnUpdate()
    {
        GameObject gopathElement = TerrainPool.Instance.CurrentUsedPiece;
                
        if (gopathElement)
        {            
            PathElement pathElement = gopathElement.GetComponent<PathElement>();
            // Only a SideViewEnd piece returns to SimpleRun; the player's update is not called
            // while in this state.
            if (pathElement.m_type == PathType.SideViewEnd)
            {
                TriggerState("SimpleRun");
            }
        }
    }
    
    void SideView_OnExit()
    {
		// The exit recipe runs before the spline realignment below.
		m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eSideViewExit);
        // align pos with the new spling we are using
        m_player.AlignSplinePos();
    }

    /// <summary>
    /// SplitPath_OnUpdate only forwards to the player and contains no TriggerState call, so no
    /// handler in this class leaves SplitPath.
    /// </summary>
    void SplitPath_OnEnter()
    {
		m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eSplitPathEnter);
    }

    void SplitPath_OnUpdate()
    {
		m_player.SplitPath_OnUpdate();
    }
    
    void SplitPath_OnExit()
    {
		m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eSplitPathExit);
    }
    //------------------------------------------------------------------------/
    // STATE: ACTION SEQUENCE
    //-----------------------------------------------------------------------/
    void ActionSequence_OnEnter()
    {        
        // Entering resets the player to the centre lane with no side offset, then calls Enter on
        // GameLogic's action sequence enemy.
        CameraFadeToWhite();		
		m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eActionSequenceEnter);
        m_camera.m_CameraFSM.TriggerState("ActionSequenceView");

        m_player.m_eActionSeqPos = EPlayerActionSeqPosition.eCenter;
        m_player.m_targetSideOffset = Vector3.zero;
        m_player.m_ePlayerLane = EPlayerLane.eCenterLane;

        ActionSeqEnemy enemy = MonoSingleton<GameLogic>.Instance.ActSeqEnemy;
        enemy.Enter();

        /// ACHIEVEMENT: Lightning Reflexes.
        PlayerProfile playerProfile = SaveGameManager.Instance.PlayerSlot;
        // For chapter 2 level 3 only, the LightningReflexes damage counter is reset on entry and
        // checked on exit, so it spans the action sequence.
        if (playerProfile.LastLevelPlayed == ELevels.eChapter2Level3 && 
            MonoSingleton<AchievementManager>.Instance != null)
        {                       
            MonoSingleton<AchievementManager>.Instance.UpdateAchievement(EAchievementType.LightningReflexes, EAchievementEvent.LightningReflexesResetDamage, 0);
        }
    }

    void ActionSequence_OnUpdate()
    {
        GameObject gopathElement = TerrainPool.Instance.CurrentUsedPiece;
        
        if (gopathElement)
        {            
            PathElement pathElement = gopathElement.GetComponent<PathElement>();
            
            // Reaching an ActionSequenceEnd piece returns to SimpleRun; the player's action
            // sequence update still runs in that same frame.
            if (pathElement.m_type == PathType.ActionSequenceEnd)
            {
                TriggerState("SimpleRun");
            }
        }
        
        m_player.ActionSequence_OnUpdate();
    }
    
    void ActionSequence_OnExit()
    {
		m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eActionSequenceExit);

        // When the next state is GameOver, the enemy's Exit is skipped; any other next state,
        // including SimpleRun, makes the enemy leave.
        if (m_nextState.name != "GameOver") // we don't need to exit the spec view if we died
        {
            ActionSeqEnemy enemy = MonoSingleton<GameLogic>.Instance.ActSeqEnemy;
            enemy.Exit();
        }

        /// ACHIEVEMENT: Lightning Reflexes.
        PlayerProfile playerProfile = SaveGameManager.Instance.PlayerSlot;
        if (playerProfile.LastLevelPlayed == ELevels.eChapter2Level3 && 
            MonoSingleton<AchievementManager>.Instance != null)
        {
            MonoSingleton<AchievementManager>.Instance.UpdateAchievement(EAchievementType.LightningReflexes, EAchievementEvent.LightningReflexesCheckDamage, 0);
        }

        // Realigns the player to the spline after the sequence, as SideView_OnExit does.
        m_player.AlignSplinePos();
    }
    //------------------------------------------------------------------------/
    // STATE: FREEFALL - Player start from the sky.
	// Things used to go from ZipLine or SimpleRun to FreeFalling.
    //-----------------------------------------------------------------------/

    void EnteringFreeFall_OnEnter()
    {
        // Camera following is turned off for the whole EnteringFreeFall state and turned back on
        // in its exit handler.
        MonoSingleton<CameraLogic>.Instance.m_followPlayer = false;
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eFreeFallEnter);
        m_player.m_laneLerp = Player.ESideLaneLerp.None;

        // Lane state is centred and side movement zeroed, so the fall starts from the path centre.
        m_player.m_ePlayerLane = EPlayerLane.eCenterLane;
        m_player.m_targetSideOffset = Vector3.zero;
        m_player.m_sideDelta = 0.0f;
    }

    void EnteringFreeFall_OnExit()
    {
        MonoSingleton<CameraLogic>.Instance.m_followPlayer = true;
    }

	void FreeFall_OnEnter()
	{
        // FreeFall only changes the camera view and has no update handler here.
        m_camera.m_CameraFSM.TriggerState("FreeFallView");
	}

    void ExitingFreeFall_OnEnter()
    {
        // Puts the player back into its Run state and places it on the first point of the current
        // lane group's centre path; that path must contain at least one point.
        m_player.m_playerStates.TriggerState("Run");

        LaneGroup lanegroup = TerrainPool.Instance.GetCurrentLaneGroup();
        m_player.m_currentSplinePos = lanegroup.pathCenter.path[0];        
    }

    void ExitingFreeFall_OnExit()
    {
    }
    //------------------------------------------------------------------------/
    // STATE: BOSS. BOSS BATTLE STATE
    //-----------------------------------------------------------------------/
    void BossBattle_OnEnter()
    {
        // Preloaded terrain and coins are destroyed and unused assets unloaded before the battle
        // starts.
        TerrainPool.Instance.DestroyPreloadedPieces();
        BonusPool.Instance.DestroyAllCoins();
        Resources.UnloadUnusedAssets();

        CameraFadeToWhite();
                
        // GameOver_OnUpdate reads this HasBossBattle value to skip the second chance after this
        // point.
        MonoSingleton<PlayerProgressionManager>.Instance.HasBossBattle = true;
        MonoSingleton<PlayerProgressionManager>.Instance.BossBattleWithoutHurt = true;

        GameLogic gameLogic = MonoSingleton<GameLogic>.Instance;

        // The battle's own sub-flow is told to begin at Intro.
        gameLogic.SetBattleNextState("Intro");

        // Player and boss positions at the moment of entry are stored on GameLogic as the battle's
        // starting positions.
        gameLogic.PlayerStartBattle =
            new Vector3(Player.Instance.gameObject.transform.position.x,
                        Player.Instance.gameObject.transform.position.y,
                        Player.Instance.gameObject.transform.position.z);

        gameLogic.BossStartBattle =
            new Vector3(Boss.Instance.gameObject.transform.position.x,
                        Boss.Instance.gameObject.transform.position.y,
                        Boss.Instance.gameObject.transform.position.z);

        // The player stops running for the battle.
        Player.Instance.m_playerStates.IsRunning = false;

        /// ACHIEVEMENT: Hasty Recruit, Access Denied, Swift Like The Wind, Ghost
        if (MonoSingleton<AchievementManager>.Instance != null)
        {
            // At most one achievement is touched, chosen by the last level played: chapter 1 level
            // 3 resets HastyRecruit time, chapter 2 level 3 resets the AccessDenied dodge count,
            // chapter 3 level 3 resets SwiftLikeTheWind damage, and chapter 5 level 3 reports
            // Ghost only when the calm balance is at or above its maximum.
            PlayerProfile playerProfile = SaveGameManager.Instance.PlayerSlot;
            if (playerProfile.LastLevelPlayed == ELevels.eChapter1Level3)
            {
                MonoSingleton<AchievementManager>.Instance.UpdateAchievement(EAchievementType.HastyRecruit, EAchievementEvent.HastyRecruitResetTime, 0);
            }
            else if (playerProfile.LastLevelPlayed == ELevels.eChapter2Level3)
            {                
                MonoSingleton<AchievementManager>.Instance.UpdateAchievement(EAchievementType.AccessDenied, EAchievementEvent.AccessDeniedResetDodgeCount, 0);
            }
            else if (playerProfile.LastLevelPlayed == ELevels.eChapter3Level3)
            {
                MonoSingleton<AchievementManager>.Instance.UpdateAchievement(EAchievementType.SwiftLikeTheWind, EAchievementEvent.SwiftLikeTheWindResetDamage, 0);
            }
            else if (playerProfile.LastLevelPlayed == ELevels.eChapter5Level3 &&
                MonoSingleton<CalmBalance>.Instance.Value >= MonoSingleton<CalmBalance>.Instance.GetMaxValue())
            {
                MonoSingleton<AchievementManager>.Instance.UpdateAchievement(EAchievementType.Ghost, EAchievementEvent.DefaultEvent, 0);
            }
        }
        
        // Turn on the Player Shadows
        PlayerLight.Instance.EnableShadows(true);        
	}

    void BossBattle_OnExit()
    {
        // Turn off the Player Shadows
        PlayerLight.Instance.EnableShadows(false);
    }
    //------------------------------------------------------------------------/
    // STATE: ENDLEVEL.
    //-----------------------------------------------------------------------/

    void EndLevel_OnEnter()
    {   
        // EndLevel_OnUpdate waits for this recipe before clearing the pools and going to the
        // tally.
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eEndLevel);
                
		MonoSingleton<CameraLogic>.Instance.EndLevel();
		MonoSingleton<Player>.Instance.m_playerStates.TriggerState("EndLevel");

        // Only story mode records the level as finished, computes progression with false and
        // checks achievements; endless mode only logs a warning, but the recipe, camera and player
        // steps above still run and EndLevel_OnUpdate still leads to the tally.
        if (MonoSingleton<GameLogic>.Instance.gameMode == EGameMode.Story)
        {
            MonoSingleton<PlayerProgressionManager>.Instance.LevelFinished = true;
            MonoSingleton<PlayerProgressionManager>.Instance.ComputeProgression(false);

            if (MonoSingleton<AchievementManager>.Instance != null)
            {
                // PoisonHeart is reported whenever poison was activated; ThickSkinned needs
                // chapter 4 level 3 finished with exactly 1 health left.
                if (MonoSingleton<PlayerHealth>.Instance.PoisonActivated)
                {
                    MonoSingleton<AchievementManager>.Instance.UpdateAchievement(EAchievementType.PoisonHeart, EAchievementEvent.DefaultEvent, 0);
                }
                
                PlayerProfile playerProfile = SaveGameManager.Instance.PlayerSlot;
                if (playerProfile.LastLevelPlayed == ELevels.eChapter4Level3 && MonoSingleton<PlayerHealth>.Instance.Health == 1)
                {
                    MonoSingleton<AchievementManager>.Instance.UpdateAchievement(EAchievementType.ThickSkinned, EAchievementEvent.DefaultEvent, 1);
                }
            }

            // Preloaded pieces and coins are destroyed now; the pools themselves are cleared later
            // in EndLevel_OnUpdate.
            TerrainPool.Instance.DestroyPreloadedPieces();
            BonusPool.Instance.DestroyAllCoins();
            Resources.UnloadUnusedAssets();
        }
        else
        {
            Debug.LogWarning("EndLevel but EndLess mode? Mmm...it seems you find a bug!");
        }
    }
    
    void EndLevel_OnUpdate()
    {
        if (m_CookeryBook.IsRecipeOver(Recipe.ERecipeName.eEndLevel))
        {
            // Destroy everything in the pools
            TerrainPool.Instance.Clear();
            BonusPool.Instance.Clear();

            // Looped player audio is stopped before the tally, both in this path and in the boss
            // path of GameOver_OnUpdate.
            m_player.StopAllLoopAudio();
            MonoSingleton<GameLogic>.Instance.GoToTally();
        }
    }

    //------------------------------------------------------------------------/
    // STATE: ZIPLINE. thiss.m_player goes to center and is placed on the line.
    // this.m_player start moving though the zipline path.
    // when the path is finished this.m_player jumps a little.    
    //-----------------------------------------------------------------------/

    void ZipLine_OnEnter()
    {
        // The player's own ZipLine state and the camera's ZipLineView are triggered together, and
        // side offsets are zeroed so the player stays on the centre of the line.
        CameraFadeToWhite();

        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eZipLineEnter);        
        m_player.m_playerStates.TriggerState("ZipLine");
        m_camera.m_CameraFSM.TriggerState("ZipLineView");

        // The vertical small-up factor is 0 while on the line and -0.2 after leaving it.
        m_player.m_smallUpFactor.y = 0;
        m_player.m_targetSideOffset = Vector3.zero;
        m_player.m_sideOffset = Vector3.zero;
        m_player.m_sideDelta = 0.0f;
    }

    void ZipLine_OnExit()
    {
        // Exit zeroes the same side values as entry, so any side movement made on the line is
        // dropped.
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eZipLineExit);

        m_player.m_smallUpFactor.y = -0.2f;
        m_player.m_targetSideOffset = Vector3.zero;
        m_player.m_sideOffset = Vector3.zero;
        m_player.m_sideDelta = 0.0f;
    }

    //------------------------------------------------------------------------/
    // STATE: SECONDCHANCE. Player halt the game and see pop-up options.
    //-----------------------------------------------------------------------/
    void SecondChance_OnEnter()
    {
        // Time.realtimeSinceStartup is used because Time.timeScale is set to 0 below, which stops
        // scaled time and would stop the countdown with it.
        m_SecondChanceTimer = Time.realtimeSinceStartup; // timer in charge of determine if the counter has ended
        // Setting the result to NoResponse makes the update wait for the popup's answer or for the
        // timeout.
        MonoSingleton<GameLogic>.Instance.SecondChanceResult = GameLogic.ESecondChanceResult.NoResponse;

        Time.timeScale = 0.0f;
        MonoSingleton<GameLogic>.Instance.Paused = true;

        HudManager.Instance.gameObject.SetActive(false);
        HudManager hudGUI = HudManager.Instance;

        // Three outcomes: an already activated SecondChance consumable shows the popup in use
        // mode; otherwise, if the store has consumables, the popup shows in buy mode; otherwise
        // the result is set to Canceled at once, so the next update ends the run without any
        // popup.
        if (MonoSingleton<PlayerConsumablesManager>.Instance.IsConsumableActivated(Consumable.EType.SecondChance))
        {
            MonoSingleton<GameLogic>.Instance.BuySecondChancePopUp = false;
            SecondChanceSetUseButton();
            NGUITools.SetActive(hudGUI.guiSecondChance, true);
            hudGUI.secondChanceDescription.Localize();
        }
        else if (MonoSingleton<StoreManager>.Instance.AreConsumablesAvailable() == true)
        {
            MonoSingleton<GameLogic>.Instance.BuySecondChancePopUp = true;
            SecondChanceSetBuyButton();
            NGUITools.SetActive(hudGUI.guiSecondChance, true);
            hudGUI.secondChanceDescription.Localize();
        }
        else
        {
            MonoSingleton<GameLogic>.Instance.SecondChanceResult = GameLogic.ESecondChanceResult.Canceled;
        }
    }

    void SecondChance_OnUpdate()
    {
        // When buying, Used is handled in two passes: the first pass spends jewels through
        // ProcessSecondChanceBuy, which sets Used again with BuySecondChancePopUp false, so the
        // next update takes the revive branch.
        if (MonoSingleton<GameLogic>.Instance.SecondChanceResult == GameLogic.ESecondChanceResult.Used)
        {
            // Buy using Potions.
            if (MonoSingleton<GameLogic>.Instance.BuySecondChancePopUp == true)
            {
                // The result is reset before the buy, so whatever ProcessSecondChanceBuy writes
                // (Used or PlayerInTheStore) is what the next update sees.
                MonoSingleton<GameLogic>.Instance.SecondChanceResult = GameLogic.ESecondChanceResult.NoResponse;
                ProcessSecondChanceBuy();
            }
            else // Use purchased second chance.
            {
                Debug.Log("1 DieStateName :: " + MonoSingleton<GameLogic>.Instance.DieStateName + "CurrentState :: " + MonoSingleton<GameLogic>.Instance.GetCurrentStateName());
                MonoSingleton<GameLogic>.Instance.SecondChanceResult = GameLogic.ESecondChanceResult.NoResponse;

                // Reviving restores normal time and unpauses before the player's second chance is
                // activated.
                Time.timeScale = 1.0f;
                MonoSingleton<GameLogic>.Instance.Paused = false;
                // A revive task update with amount 1 is broadcast to the task manager.
                TaskInfoSend taskInfo = new TaskInfoSend(TaskType.RIVIVE, 1);
                TaskToDoManager.Instance.BroadcastMessage("UpdateTaskInfo", taskInfo);
                
                Player.Instance.ActivateSecondChance();

                Debug.Log("2 DieStateName :: " + MonoSingleton<GameLogic>.Instance.DieStateName + "CurrentState :: " + MonoSingleton<GameLogic>.Instance.GetCurrentStateName());
                // correcting the die state name (had infinite loop bug on some levels with 3rd tries)
                if (MonoSingleton<GameLogic>.Instance.DieStateName == string.Empty ||
                    MonoSingleton<GameLogic>.Instance.DieStateName == "GameOver")
                {
                    Debug.Log("CORRECTING GameLogic.Instance.DieStateName :: SimpleRun");
                    // An empty or GameOver death state is replaced by SimpleRun before the state
                    // is triggered below.
                    MonoSingleton<GameLogic>.Instance.DieStateName = "SimpleRun";
                }

                // The behaviour returns to the state the player died in, and the player's own
                // state machine is set to match: FreeFall and ZipLine have their own player
                // states, and every other name gets Run.
                TriggerState( MonoSingleton<GameLogic>.Instance.DieStateName );
                switch (MonoSingleton<GameLogic>.Instance.DieStateName)
                {
                    case "SimpleRun":
                    case "SplitPath":
                    case "SideView":
                    case "ActionSequence":
                    case "GameOver":
                        Player.Instance.m_playerStates.TriggerState("Run");
                        break;
                    case "FreeFall":
                        Player.Instance.m_playerStates.TriggerState("FreeFall");
                        break;
                    case "ZipLine":
                        Player.Instance.m_playerStates.TriggerState("ZipLine");
                        break;
                    default:
                        Player.Instance.m_playerStates.TriggerState("Run");
                        break;
                }

                // The HUD hidden on entry is shown again, and the calm balance restarts before the
                // eSecondChanceRestart recipe runs.
                HudManager.Instance.gameObject.SetActive(true);
                CalmBalance.Instance.Restart();
                HudManager.Instance.InitCalmBalance();
                m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eSecondChanceRestart);
                
                Debug.Log("******** Using Revive button ::: ");
                if(RalletecMobileAnalyticsManager.getInstance() != null)
                {
                    // Analytics are sent only when neither chapter nor mission comes back as -1.
                    // Chapter 99 is sent as Marathon_Revive with Chapter_1; any other chapter is
                    // sent as Level_Revive with a label such as C_2_Mission_3 for chapter 2,
                    // mission 3.
                    int chapter = 0;
                    int mission = 0;
                    AnalyticsHelper.SetChapterAndMission(out chapter,out mission);
                
                    if(chapter != -1 && mission != -1 )
                    {
                        // Price and jewel balance are read after any purchase this revive made, so
                        // the balance sent is the amount left over.
                        float itemPrice = StoreManager.Instance.GetConsumable(Consumable.EType.SecondChance).JewelPrice;
                        float gems = SaveGameManager.Instance.PlayerSlot.JewelsAmount;
                        if(chapter != 99)
                        {
                            Debug.Log("Level_Revive C_" + chapter + "_Mission_" + mission);
                            RalletecMobileAnalyticsManager.getInstance().SendEvent(
                                                "Level_Revive",
                                                "C_" + chapter + "_Mission_" + mission,
                                                "Gems",
                                               itemPrice.ToString(),
                                               gems.ToString()
                                                );
                        }
                        else
                        {
                            Debug.Log("Level_Revive Chapter_1");
                            RalletecMobileAnalyticsManager.getInstance().SendEvent(
                                            "Marathon_Revive",
                                            "Chapter_1",
                                            "Gems",
                                           itemPrice.ToString(),
                                           gems.ToString()
                                            );
                        }
                    }
                }
            }            
        }
        else if (MonoSingleton<GameLogic>.Instance.SecondChanceResult == GameLogic.ESecondChanceResult.Canceled)
        {
            // Cancelling, whether chosen, timed out or set on entry, computes progression with
            // true, restores normal time and clears both pools.
            MonoSingleton<PlayerProgressionManager>.Instance.ComputeProgression(true);        
            Debug.Log("CALLING ALL TIME ***********************************************************");
            MonoSingleton<GameLogic>.Instance.SecondChanceResult = GameLogic.ESecondChanceResult.NoResponse;
            Time.timeScale = 1.0f;
            MonoSingleton<GameLogic>.Instance.Paused = false;

            TerrainPool.Instance.Clear();
            BonusPool.Instance.Clear();

            // EndLess always have a chance to repeat.
            if (MonoSingleton<GameLogic>.Instance.IsEndlessMode() == true)
            {
                // Endless mode shows the objective screen, sets health to 0 and stays paused in
                // Idle; story mode goes from Idle straight to the tally.
                isObjectiveScreenOn = true;
                ObjectiveDisplayScreen.SetActive(true);
                MonoSingleton<PlayerHealth>.Instance.Health = 0;
                MonoSingleton<GameLogic>.Instance.Paused = true;
                TriggerState("Idle");
            }
            else // History always goes to Tally on DIE.
            {
                TriggerState("Idle");
                MonoSingleton<GameLogic>.Instance.GoToTally();
            }        
        }
        else if (MonoSingleton<GameLogic>.Instance.SecondChanceResult == GameLogic.ESecondChanceResult.NoResponse &&
                 HudManager.Instance.secondChanceSlider != null)
        {
            // Timeout in real time: with a stamp of 100.0, the popup cancels once real time passes
            // 105.0, and at 102.0 the slider shows (102 - 100) / 5 = 0.4. While the result is
            // PlayerInTheStore, or when the slider is null, none of these branches run and the
            // popup keeps waiting.
            if( Time.realtimeSinceStartup > ( m_SecondChanceTimer + (float)m_iSecondChanceTimeOut ) )
            {
                MonoSingleton<GameLogic>.Instance.SecondChanceResult = GameLogic.ESecondChanceResult.Canceled;
            }
            else
            {
                HudManager.Instance.secondChanceSlider.sliderValue =
                    ( Time.realtimeSinceStartup - m_SecondChanceTimer ) / (float)m_iSecondChanceTimeOut;
            }
        }
    }

    void SecondChance_OnExit()
    {
        // Leaving SecondChance always unpauses and clears the recorded death state, so a later
        // death has to set it again.
        MonoSingleton<GameLogic>.Instance.Paused = false;
        MonoSingleton<GameLogic>.Instance.DieStateName = string.Empty;
    }

    //------------------------------------------------------------------------/
    private void CameraFadeToWhite()
    {
		// Adds the camera fade overlay and tweens its amount to 0, linearly, over 0.2 seconds;
		// this is used on entering the side view, action sequence, boss battle and zip line.
		iTween.CameraFadeAdd();
        iTween.CameraFadeTo(iTween.Hash("amount", 0.0f, "easetype", iTween.EaseType.linear, "time", 0.2f));
    }

    /// <summary>
    /// Sets up the popup in buy mode. The button collider is enabled whenever the SecondChance
    /// consumable exists with a price above 0, even when the player cannot afford it, and disabled
    /// otherwise.
    /// </summary>
    private void SecondChanceSetBuyButton()
    {
        PlayerProfile profile = SaveGameManager.Instance.PlayerSlot;
        HudManager hudGUI = HudManager.Instance;

        hudGUI.secondChanceUseButtonTitle.SetActive(false);
        hudGUI.secondChanceBuyButtonTitle.SetActive(true);
        
        Consumable secondChance  = MonoSingleton<StoreManager>.Instance.GetConsumable(Consumable.EType.SecondChance);
        bool bDirtyFlow = true;
        if (secondChance != null)
        {
            float price = secondChance.JewelPrice;
            if (price > 0)
            {
                // With too few jewels, the cost label shows the localized Common_But_Buy text and
                // the description switches to the not-enough-gems key.
                if (profile.JewelsAmount < price)
                {
                    hudGUI.secondChanceGemsCostLabel.text = string.Format(Localization.Localize("Common_But_Buy"));
                    hudGUI.secondChanceDescription.key = "StoreItem_Description_NotEnoughGems"; // not enoughfunds for reviving
                    hudGUI.secondChanceAmountLabel.text = string.Empty;
                }
                else
                {
                    // With enough jewels, the price is shown without decimals (for example, 12.0
                    // becomes 12) and the description text is emptied.
                    hudGUI.secondChanceGemsCostLabel.text = price.ToString("0");
                    hudGUI.secondChanceDescription.key = System.String.Empty;
                    hudGUI.secondChanceDescription.gameObject.GetComponent<UILabel>().text = System.String.Empty;
                    hudGUI.secondChanceAmountLabel.text = string.Empty;
                }
            }
            else
            {
                // A price of 0 or less shows a placeholder and leaves the button disabled.
                hudGUI.secondChanceGemsCostLabel.text = price.ToString(" - ");
                bDirtyFlow = false;
            }
        }
        else
        {
            bDirtyFlow = false;
        }

        // The collider sits on the parent of the buy title, the same object that
        // SecondChanceSetUseButton enables.
        BoxCollider collider = hudGUI.secondChanceBuyButtonTitle.transform.parent.gameObject.GetComponent<BoxCollider>();
        if (collider)
        {
            collider.enabled = bDirtyFlow;
        }
    }

    /// <summary>
    /// Sets up the popup in use mode for an activated SecondChance consumable, where the button is
    /// always clickable.
    /// </summary>
    private void SecondChanceSetUseButton()
    {
        HudManager hudGUI = HudManager.Instance;
        
        hudGUI.secondChanceDescription.key = "PopUp_Title_SecondChance_Use"; // Use your soul again!
        hudGUI.secondChanceUseButtonTitle.SetActive(true);
        hudGUI.secondChanceBuyButtonTitle.SetActive(false);

        BoxCollider collider = hudGUI.secondChanceBuyButtonTitle.transform.parent.gameObject.GetComponent<BoxCollider>();
        if (collider)
        {
            collider.enabled = true;
        }
    }

    /// <summary>
    /// Runs when Used arrives with the popup in buy mode. With enough jewels, it deducts the price,
    /// records the purchase with the store and the consumables manager, and sets Used with buy mode
    /// off so the next update revives. Otherwise, it opens the in-game shop on the gems pack panel
    /// and sets PlayerInTheStore, which also halts the countdown.
    /// </summary>
    void ProcessSecondChanceBuy()
    {
        PlayerProfile playerProfile = SaveGameManager.Instance.PlayerSlot;
        float price = MonoSingleton<StoreManager>.Instance.GetConsumable(Consumable.EType.SecondChance).JewelPrice;
        if (playerProfile.JewelsAmount >= price)
        {
            string iapSKU = "Gems";
            playerProfile.JewelsAmount -= price;
            // The store records the purchase with the price cast to int and the Gems SKU.
            MonoSingleton<StoreManager>.Instance.OnConsumableBought(Consumable.EType.SecondChance, (int)price, iapSKU);
            MonoSingleton<PlayerConsumablesManager>.Instance.BoughtElementInGameShop(Consumable.EType.SecondChance);
            MonoSingleton<GameLogic>.Instance.BuySecondChancePopUp = false;
            MonoSingleton<GameLogic>.Instance.SecondChanceResult = GameLogic.ESecondChanceResult.Used;
        }
        else
        {
            HudManager gui = HudManager.Instance;
            NGUITools.SetActive(gui.guiInGameShop, true);
            HudShopsManager.Instance.Initialize(HudShopsManager.EShopType.HudInGameShop);
            HudShopsManager.Instance.SwitchToPanel(EStoreElementType.GemsPack);
            MonoSingleton<GameLogic>.Instance.SecondChanceResult = GameLogic.ESecondChanceResult.PlayerInTheStore;
        }
    }
}
