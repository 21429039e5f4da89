/*
 * Central dispatcher for UI button actions, shared by every button through a single eagerly
 * created instance. OnClick plays the menu click sound when the main menu exists, then switches on
 * EUIButtonFunctions. The actions are starting the tutorial, loading scenes, pausing and resuming,
 * closing popups, second chance, saving and the FTUE store choices. Pause and Resume work as a
 * pair. Pause records the active state of the boss-battle, tutorial and HUD GUIs in three fields,
 * hides them, freezes time and mutes audio. Resume restores those recorded states. Most scene
 * changes pass through the loading scene, with the target kept in the CurrentScene preference.
 */
using UnityEngine;


public sealed class UIButtonManager {
  
	// Code for Singleton Pattern
	private static readonly UIButtonManager s_Instance = new UIButtonManager();
	
	public static UIButtonManager Instance
	{
		get
		{
			return s_Instance;
		}
	}
	
	/// <summary>
	/// These three flags are written only by Pause and read only by Resume, so a Resume before any
	/// Pause restores all three GUIs as inactive.
	/// </summary>
	private bool m_bGuiBossBattleActivated = false; // Needed to restore activated state when unpause
	private bool m_bGuiTutorialsActivated = false; // Needed to restore activated state when unpause
	private bool m_bGuiHudActivated = false; // Needed to restore activated state when unpause
    private VservPlugin vservPlugin;

	private UIButtonManager() 
	{
    	 
	}
	
    public void OnClick(EUIButtonFunctions function,string param)
    {
        Debug.Log("When coming here111" + function);
        // Play a click sound, which resides in a cookbook on the main menu manager
        if(MonoSingleton<SRC_MainMenu>.Instance != null)
            MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuDefaultOnClickAudio);
        switch(function)
        {
                
			case EUIButtonFunctions.playTutorial:
                // Creates a new male ranger with the localized default name and 12000, selects
                // chapter 1 and clears the last level played, then saves and flushes before going
                // to the Tutorial scene.
                SaveGameManager.Instance.CreateRanger(string.Format(Localization.Localize("RangerName"),new object[0]),ERangerSex.eMale,12000);
                PlayerPrefs.SetInt("SelectedChapter", 1);
                SaveGameManager.Instance.PlayerSlot.LastLevelPlayed = ELevels.eNoLevel;
                SaveGameManager.Instance.Save();
                SaveGameManager.Instance.Flush();
                LoadLevel("Tutorial");
				break;
            case EUIButtonFunctions.LoadLevel:
                // The run's totals are folded into the profile only when both Player and GameLogic
                // exist, meaning a level is loaded; otherwise only the scene change happens.
                if(MonoSingleton<Player>.Instance != null && MonoSingleton<GameLogic>.Instance != null)
                {
                    PlayerProfile ply = SaveGameManager.Instance.PlayerSlot;
                    // PickedCoins goes into both the spendable balance and the lifetime total.
                    ply.CreditsAmount +=  MonoSingleton<PlayerProgressionManager>.Instance.PickedCoins;
                    ply.TotalCreditsCollected += MonoSingleton<PlayerProgressionManager>.Instance.PickedCoins;
                    ply.TotalDistance +=  MonoSingleton<PlayerProgressionManager>.Instance.Distance;
                    ply.TotalTimePlayed += Time.timeSinceLevelLoad;
                    // The three daily challenges that count within a single run are reset before
                    // the profile is saved.
                    DailyChallengesManager.Instance.ResetChallenge(EDailyChallengeType.KillNumberOfEnemy);
                    DailyChallengesManager.Instance.ResetChallenge(EDailyChallengeType.RunNumberofMeters);
                    DailyChallengesManager.Instance.ResetChallenge(EDailyChallengeType.RunDistanceWithoutCollectingCredits);
                    MonoSingleton<GameLogic>.Instance.SavePlayerProfile();
                    // Pause set the global listener volume to 0, so leaving from the pause menu
                    // restores it from GlobalVolume before the scene changes.
                    if(MonoSingleton<GameLogic>.Instance.Paused)
                    {
                        Debug.Log("Data here after pause menu");
                        AudioListener.volume = MonoSingleton<GameLogic>.Instance.GlobalVolume;

                        Debug.Log("USER IS ENDING A LEVEL BY PRESSING MAIN MENU .... When PAUSED ");
                        MonoSingleton<TaskToDoManager>.Instance.SaveData();
                    }

                }
    			LoadLevel(param);
                break;
			case EUIButtonFunctions.LoadLevelWithoutLoading:
                LoadLevelWithoutLoading(param);
            break;
            case EUIButtonFunctions.Resume:
                Resume(param);
            break;
            case EUIButtonFunctions.Pause:

                    Debug.Log("When coming here");
                    // The click is ignored when no PlayerHealth exists or health is 0 or below.
                    if(MonoSingleton<PlayerHealth>.Instance != null && MonoSingleton<PlayerHealth>.Instance.Health > 0)
                        Pause(param);

            break;
            case EUIButtonFunctions.Quit:
                    Application.Quit();
            break;
			case EUIButtonFunctions.PlayHaven:
				RunPlayHaven(param);
            break;
            case EUIButtonFunctions.Close:
                // The popup flag is cleared before the named object is closed.
                PopUpState.IsActive = false; 
                Close(param);
            break;
          
            case EUIButtonFunctions.UseSecondChance:
            	SecondChance(true);
            break;
            
            case EUIButtonFunctions.CancelSecondChance:
            	SecondChance(false);
            break;
            
            case EUIButtonFunctions.SaveFlush:
                SaveFlush();
            break;
			case EUIButtonFunctions.StorePopUpPurchaseOk:
				// Clearing the flag first keeps Close from taking its menu-swap branch for this
				// button. An out-of-gems message switches the shop to the gems pack panel instead.
				PlayerPrefs.SetInt("NoGemsMarathonGUI",0);
                Close(param);
                if(MonoSingleton<SRC_PopUpPurchase>.Instance != null)
                {
                    Debug.Log("COMING HERE FOR POP UP");
                    PopUpState.IsActive = false;
                    if(MonoSingleton<SRC_PopUpPurchase>.Instance.MsgType == SRC_PopUpPurchase.EType.OutOfGems)   
                         HudShopsManager.Instance.SwitchToPanel(EStoreElementType.GemsPack);
                }
			break;	
			case EUIButtonFunctions.CancelFTUEStore:
				// Cancel the FTUE tutorial
				if(MonoSingleton<SRC_PopUpTallyFTUEStore>.Instance != null)
				{
					MonoSingleton<SRC_PopUpTallyFTUEStore>.Instance.TutorialCanceled();
				}
			break;
			case EUIButtonFunctions.AcceptFTUEStore:
				// Accept the FTUE tutorial
				if(MonoSingleton<SRC_PopUpTallyFTUEStore>.Instance != null)
				{
					MonoSingleton<SRC_PopUpTallyFTUEStore>.Instance.TutorialAccepted();
				}
			break;
        }
    }
    /// <summary>
    /// Saves and flushes when the save manager exists, then requests an interstitial ad. The plugin
    /// is created on the first call and reused after that.
    /// </summary>
    public void SaveFlush()
    {
        if(SaveGameManager.Instance != null)
        {
                    
                     SaveGameManager.Instance.Save();
                    SaveGameManager.Instance.Flush();
        }
        string pub_id = null; 					// optional FIND THIS IN the V-Serv app Settings area under Your Info
        
        pub_id = "YOUR_VSERV_PUBLISHER_ID";
        if(vservPlugin == null) 
        {
            vservPlugin = new VservPlugin();
        }
        vservPlugin.SetCacheNextAd(false);		
        vservPlugin.SetShowAt("in");   
        
        vservPlugin.DisplayAd(pub_id, "interstitial");    	
    }
    public void LoadLevel(string param)
    {
        Time.timeScale = 1f;//It may happens we were paused in the level, so it is necessary to reset timescale, to not be paused on the next level
        // With an empty param, CurrentScene keeps whatever value was stored last.
        if (param.Length > 0)
        {
            PlayerPrefs.SetString("CurrentScene", param);
        }

        // Every call goes through the scene named loading, and the target reaches it only through
        // the CurrentScene preference.
        Application.LoadLevel("loading");
    }

    public void LoadLevelWithoutLoading(string param)
    {
        // An empty param does nothing, and unlike LoadLevel this call leaves Time.timeScale
        // unchanged.
        if (param.Length > 0)
        {
            Application.LoadLevel(param);
        }
    }
    
	private void Resume(string param)
	{
        // Hides the pause panel and starts the countdown animation.
        NGUITools.SetActive(MonoSingleton<HudManager>.Instance.guiPause,false);
        NGUITools.SetActive(MonoSingleton<HudManager>.Instance.countdown, true);
        MonoSingleton<SRC_HUDCountdown>.Instance.CountdownAnim();

        // Restore previous activated/deactivate state of GUIs
        if(MonoSingleton<HudManager>.Instance.guiBossBattle != null)
        { 
			NGUITools.SetActive(MonoSingleton<HudManager>.Instance.guiBossBattle,m_bGuiBossBattleActivated);
        }
        if(MonoSingleton<HudManager>.Instance.guiTutorials != null)
        {      
			MonoSingleton<HudManager>.Instance.guiTutorials.SetActive(m_bGuiTutorialsActivated);
        }
        if(MonoSingleton<HudManager>.Instance.guiHud != null)
        { 
			NGUITools.SetActive(MonoSingleton<HudManager>.Instance.guiHud,m_bGuiHudActivated);
        }

        // Restarts the looping sounds that match the player's state: footsteps for Run, free fall
        // for any of the three FreeFall states, and the zip line for ZipLine_IN. Pause stops the
        // same set.
        Player thePlayer = GameObject.FindWithTag("Player").GetComponent<Player>();
        if(thePlayer)
        {
            if (thePlayer.m_playerStates.IsInState("Run"))
            {
                thePlayer.PlayFootStepAudio();
            }
            if (thePlayer.m_playerStates.IsInState("FreeFall") || thePlayer.m_playerStates.IsInState("FreeFall_Damage") || thePlayer.m_playerStates.IsInState("FreeFall_Dead"))
            {
                thePlayer.PlayFreeFallAudio();
            }
            if (thePlayer.m_playerStates.IsInState("ZipLine_IN"))
            {
                thePlayer.PlayZipLineAudio();
            }
        }
        if(MonoSingleton<RadarActivator>.Instance != null)
        {
            // The radar panel is always unhidden, and the radar itself only when it is active.
            MonoSingleton<RadarActivator>.Instance.UnHideRadarPanel();
            if(MonoSingleton<RadarActivator>.Instance.isRadarActive)
                MonoSingleton<RadarActivator>.Instance.UnHideRadar();
        }
	}
	
	private void Pause(string param)
	{
        // Resetting first means a GUI the HudManager lacks is recorded as inactive.
        m_bGuiBossBattleActivated = false;
        m_bGuiTutorialsActivated = false;
        m_bGuiHudActivated = false;
        if(MonoSingleton<HudManager>.Instance.guiBossBattle != null)
        {
            // activeInHierarchy is read before hiding, so a GUI already hidden through a parent is
            // recorded as inactive and stays hidden on Resume.
            m_bGuiBossBattleActivated = MonoSingleton<HudManager>.Instance.guiBossBattle.activeInHierarchy;
            NGUITools.SetActive(MonoSingleton<HudManager>.Instance.guiBossBattle,false);
        }
        if(MonoSingleton<HudManager>.Instance.guiTutorials != null)
        {
            m_bGuiTutorialsActivated = MonoSingleton<HudManager>.Instance.guiTutorials.activeInHierarchy;
			MonoSingleton<HudManager>.Instance.guiTutorials.SetActive(false);
        }
        if(MonoSingleton<HudManager>.Instance.guiHud != null)
        {
            m_bGuiHudActivated = MonoSingleton<HudManager>.Instance.guiHud.activeInHierarchy;
            NGUITools.SetActive(MonoSingleton<HudManager>.Instance.guiHud,false);
        }
		 
        NGUITools.SetActive(MonoSingleton<HudManager>.Instance.guiPause,true);
		// A timeScale of 0 stops time-scaled updates until LoadLevel sets it back to 1.
		Time.timeScale = 0;
        MonoSingleton<GameLogic>.Instance.Paused = true;
        // Returns screen sleep to the system setting while paused.
        Screen.sleepTimeout = SleepTimeout.SystemSetting; 
        if(MonoSingleton<GameLogic>.Instance != null)
        {
              AudioListener.volume = 0;
        }
        Player thePlayer = MonoSingleton<Player>.Instance;
        if(thePlayer)
        {
            if(thePlayer.m_playerStates.IsInState("Run"))
                thePlayer.StopFootStepAudio();
            if(thePlayer.m_playerStates.IsInState("FreeFall") || thePlayer.m_playerStates.IsInState("FreeFall_Damage") || thePlayer.m_playerStates.IsInState("FreeFall_Dead"))
                thePlayer.StopFreeFallAudio();
            if(thePlayer.m_playerStates.IsInState("ZipLine_IN"))
                thePlayer.StopZipLineAudio();
        }
		if(MonoSingleton<RadarActivator>.Instance != null)
		{
			MonoSingleton<RadarActivator>.Instance.HideRadarPanel();
			if(MonoSingleton<RadarActivator>.Instance.isRadarActive)
				MonoSingleton<RadarActivator>.Instance.HideRadar();
		
		}
	}
	
	private void Close(string param)
	{
        // GameObject.Find returns only active objects, so param must name an object that is
        // currently shown.
        GameObject.Find(param).SetActive(false);
		// The menu swap runs only when the NoGemsMarathonGUI preference is 1 and the closed object
		// is "PopUp Purchase". It shows CurrentMenu, hides PreviousMenu and clears the flag.
		if(PlayerPrefs.GetInt("NoGemsMarathonGUI") == 1 && param.Equals("PopUp Purchase"))
		{
			MonoSingleton<MenusGOHelper>.Instance.CurrentMenu.SetActive(true);
			MonoSingleton<MenusGOHelper>.Instance.PreviousMenu.SetActive(false);
			PlayerPrefs.SetInt("NoGemsMarathonGUI",0);
		}
		
	}

	private void RunPlayHaven(string param)
	{
		//param holds the placement_id
		if (PlayHaven.PlayHavenManager.instance) PlayHaven.PlayHavenManager.instance.ContentRequest(param, true);
	}
	
	/// <summary>
	/// Hides the second-chance GUI and records Used or Canceled on GameLogic for the game logic to
	/// act on.
	/// </summary>
	private void SecondChance(bool bUseIt)
	{
		string buttonPressed = string.Empty;
		NGUITools.SetActive(MonoSingleton<HudManager>.Instance.guiSecondChance,false);
		if(bUseIt)
		{
			MonoSingleton<GameLogic>.Instance.SecondChanceResult = GameLogic.ESecondChanceResult.Used;
			buttonPressed = "Yes";
		}
		else
		{
			MonoSingleton<GameLogic>.Instance.SecondChanceResult = GameLogic.ESecondChanceResult.Canceled;
			buttonPressed = "No";
		}
	}
}
