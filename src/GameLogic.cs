/*
 * Per-scene game controller singleton. On awake it seeds spawn budgets and, when a saved profile
 * exists, spawns the player prefab chosen by the profile's sex and the SkipJackLevel flag; Start
 * then finds the boss battle state machine and applies endless-mode difficulty. State queries and
 * triggers are forwarded to the GameBehaviour on the same object and, when present, to the boss
 * battle machine. GoToTally writes the run's results to PlayerPrefs and loads the "loading" scene.
 * OnDisable clears the shared pools and libraries.
 */
using UnityEngine;


public class GameLogic : MonoSingleton<GameLogic>
{
	//Paused belongs to game logic, since it triggers the pause game walk
	public bool Paused
	{
		get;
		set;
	}
	
	
	public enum ESecondChanceResult
	{
		NoResponse,
		Used,
		Canceled,
		PlayerInTheStore
	}
	
	public EGameMode gameMode;
	public GameObject m_currentDifficulty;		// Ref. to current difficulty object to use for easy cleanup
	public string currentSceneName;
	public ActionSeqEnemy ActSeqEnemy;
	public GameObject playerMale;
	public GameObject MaleSkipJack;
	public GameObject playerFemale;
	public GameObject FemaleSkipJack;
	public bool SkipJackLevel;
	public float DistanceBetweenCoins = 20f;
	public int NumberOfCoins=150;
	public int NumberOfCards=2;
	public int NumberOfCoinBags=3;
	public float ProbabilityOfCoins=80f;
	public float ProbabilityOfCards=5f;
	public float ProbabilityOfCoinBags=50f;
	private bool m_bBuySecondChancePopUp;

	/// <summary>
	/// Per-run spawn budgets, seeded from NumberOfCoins, NumberOfCards and NumberOfCoinBags in
	/// OnAwake and exposed for read and write below.
	/// </summary>
	private int m_iRemainingCoins;
	private int m_iRemainingCards;
	private int m_iRemainingCoinBags;
	
	private BossBattleBehaviour m_BattleFSM;
	
	private Vector3 m_PlayerStartBattle;
	private Vector3 m_BossStartBattle;
	
	[HideInInspector]
	public GameBehaviour m_gameStates;
	

	private string m_DieStateName;
	
	private ESecondChanceResult m_eSecondChanceResult;
	
	private float m_fGlobalVolume;
	
	
	protected override void OnAwake()
	{
		// Stores the listener volume at load in GlobalVolume via the singleton accessor.
		GameLogic.Instance.GlobalVolume = AudioListener.volume;
		CookeryLibrary.Instance.Initialize();
		m_iRemainingCoins = NumberOfCoins;
		m_iRemainingCards = NumberOfCards;
		m_iRemainingCoinBags = NumberOfCoinBags;
		
		// The CurrentScene pref is written here and again in GoToTally, so it names the scene
		// being played.
		PlayerPrefs.SetString("CurrentScene",Application.loadedLevelName);
		
		m_gameStates = this.GetComponent<GameBehaviour>();
		Paused = false;
		
		
		PlayerProfile playerProfile = SaveGameManager.Instance.PlayerSlot;
		// Without a saved profile no player is spawned. A Player-tagged object already in the
		// scene is only reported; a new one is still created beside it.
		if( playerProfile != null )
		{
			GameObject deletePlayerObject = GameObject.FindGameObjectWithTag("Player");
			if(deletePlayerObject != null)
			{
				Debug.LogError("please delete the previous playerChar!");
			}
			
			ERangerSex playerSex = playerProfile.Sex;
			if( playerSex == ERangerSex.eMale )
			{
				if (SkipJackLevel)
				{
					GameObject go = Instantiate(MaleSkipJack) as GameObject;
					go.name = "PlayerMaleskipJack";
				}
				else
				{
					GameObject go = Instantiate(playerMale) as GameObject;
					go.name = "PlayerMale";
				}
			}
			else if( playerSex == ERangerSex.eFemale ) 
			{
				if (SkipJackLevel)
				{
					GameObject go = Instantiate(FemaleSkipJack) as GameObject;
					go.name = "PlayerFemaleskipJack";
				}
				else
				{
					GameObject go = Instantiate(playerFemale) as GameObject;
					go.name = "PlayerFemale";
				}
			}
			else {
				// Any sex value other than male or female gets the male prefab, ignoring
				// SkipJackLevel.
				GameObject go = Instantiate(playerMale) as GameObject;
				go.name = "PlayerDefault";
			}
		}
	
		Debug.Log("TASKTODO MANAGER Loading Data from Prefs At START");
		TaskToDoManager.Instance.LoadDatafromPrefs();
	}
	
	void Start()
	{
		// The boss battle machine is optional. When no object carries its tag, the battle methods
		// below do nothing or return false.
		if (m_BattleFSM == null)
		{
			GameObject battleFSMGO = GameObject.FindGameObjectWithTag("BossBattleStateMachine");
			
			if (battleFSMGO)
			{
				m_BattleFSM = battleFSMGO.GetComponent<BossBattleBehaviour>();
			}		
		}

		if (gameMode == EGameMode.Endless)
		{
			LevelRulesManager.Instance.SetDifficulty(m_currentDifficulty);
		}
		
		// Keeps the device screen awake for the whole scene.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	
	void OnDisable()
	{
		// Shared pools and libraries are cleared whenever this object is disabled, which includes
		// its destruction at scene unload, so they do not carry into the next scene.
		TerrainPool.Instance.Clear();
		BonusPool.Instance.Clear();
		LevelRulesManager.Instance.Clear();
		CookeryLibrary.Instance.Clear();
	}
	
	public void GoToTally()
	{
		// Task progress is saved first; then the run's stats are copied into PlayerPrefs before
		// the scene change.
		TaskToDoManager.Instance.SaveData();
		
		PlayerPrefs.SetInt("Score",MonoSingleton<PlayerProgressionManager>.Instance.Score);
		PlayerPrefs.SetFloat("SkillPointsGained",MonoSingleton<PlayerProgressionManager>.Instance.SkillPoints);
		PlayerPrefs.SetFloat("Distance",MonoSingleton<PlayerProgressionManager>.Instance.Distance);
		PlayerPrefs.SetInt("Coins",MonoSingleton<PlayerProgressionManager>.Instance.PickedCoins);
		PlayerPrefs.SetInt("EnemiesKilled",MonoSingleton<PlayerProgressionManager>.Instance.EnemyKilled);
		PlayerPrefs.SetFloat("Time",MonoSingleton<PlayerProgressionManager>.Instance.TimeRunning);
		PlayerPrefs.SetString("CurrentScene",Application.loadedLevelName);

		Debug.Log("== SaveGameManager.Instance.PlayerSlot.LastLevelPlayed " + SaveGameManager.Instance.PlayerSlot.LastLevelPlayed +
				" SaveGameManager.Instance.PlayerSlot.IsUserNotFirstTime " + SaveGameManager.Instance.PlayerSlot.IsUserNotFirstTime );
		// A returning player whose last level was the tutorial (eNoLevel) is flagged as not coming from a level.
		if((SaveGameManager.Instance.PlayerSlot.LastLevelPlayed == ELevels.eNoLevel)&& SaveGameManager.Instance.PlayerSlot.IsUserNotFirstTime)
		{
			//This means that you come from the first level!!!!
			PlayerPrefs.SetString("LoadingFromLevel", "no");
			PlayerPrefs.SetInt("FromTally", 1);
			
		}
		else
		{
			PlayerPrefs.SetString("LoadingFromLevel", "yes");
		}
		PlayerPrefs.SetInt("GameMode",(int)gameMode);
		
		if(PlayerHealth.Instance.Health <= 0)
		{
			PlayerPrefs.SetInt("PlayerDead",1);
		}
		else
		{
			PlayerPrefs.SetInt("PlayerDead",0);
		}

		// Looping player audio is stopped before leaving the scene.
		Player.Instance.StopAllLoopAudio();
		
		Application.LoadLevel("loading");

	}

	void OnApplicationPause(bool pauseStatus) 
	{
	    // pauseStatus is ignored. This also runs on resume, and whenever the game is not yet
	    // paused it takes the same path as the pause button.
	    if( !Paused  )
		{
			UIButtonManager.Instance.OnClick(EUIButtonFunctions.Pause, string.Empty);
		}
	}

	public void SavePlayerProfile()
	{
		SaveGameManager.Instance.Save();
		SaveGameManager.Instance.Flush();
	}
	
	public bool IsInState(string stateName)
	{	
		return m_gameStates.IsInState(stateName);
	}
	
	public string GetCurrentStateName()
	{
		return m_gameStates.currentState.name;
	}
	
	public void SetBattleNextState(string name)
	{
		// Battle calls are dropped silently when Start found no battle machine.
		if(m_BattleFSM)
		{
			 m_BattleFSM.TriggerState(name);
		}
	}
	
	public void SetNextState(string name)
	{
		m_gameStates.TriggerState(name);
	}
	
	public bool IsBattleInState(string name)
	{
		if(m_BattleFSM)
		{
			return m_BattleFSM.IsInState(name);
		}
		
		return false;
	}
	
	public bool IsStoryMode()
	{
		return gameMode == EGameMode.Story;
	}
	
	public bool IsEndlessMode()
	{
		return gameMode == EGameMode.Endless;
	}
	
	public bool BuySecondChancePopUp
	{
		get
		{
			return m_bBuySecondChancePopUp;
		}
		set
		{
			m_bBuySecondChancePopUp = value;
		}
	}
	
	public int RemainingCoins
	{
		get
		{
			return m_iRemainingCoins;
		}
		set
		{
			m_iRemainingCoins = value;
		}
	}
	
	public int RemainingCards
	{
		get
		{
			return m_iRemainingCards;
		}
		set
		{
			m_iRemainingCards = value;
		}
	}
	
	public int RemainingCoinBags
	{
		get
		{
			return m_iRemainingCoinBags;
		}
		set
		{
			m_iRemainingCoinBags = value;
		}
	}
	
	public Vector3 PlayerStartBattle
	{
		get
		{
			return m_PlayerStartBattle;
		}
		set
		{
			m_PlayerStartBattle = value;
		}
	}
	
	public Vector3 BossStartBattle
	{
		get
		{
			return m_BossStartBattle;
		}
		set
		{
			m_BossStartBattle = value;
		}
	}
	
	public string DieStateName
	{
		get
		{
			return m_DieStateName;
		}
		set
		{
			m_DieStateName = value;
		}
	}
	public ESecondChanceResult SecondChanceResult
	{
		get
		{
			return m_eSecondChanceResult;
		}
		set
		{
			m_eSecondChanceResult = value;
		}
	}

	public float GlobalVolume
	{
		get
		{
			return m_fGlobalVolume;
		}
		set
		{
			m_fGlobalVolume = value;
		}
	}	
}
