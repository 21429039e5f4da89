/*
 * Runs a one-on-one boss fight as a chain of named states, each with OnEnter and OnUpdate
 * handlers, moved along by SetBattleNextState on the game logic. Each round picks an attack index,
 * and that index selects the animator parameters, the camera rig, the audio variant and the
 * position offsets. The player, the boss and the camera clip are then slowed to bullet time while
 * the SimonSayFight sequence is shown and entered. The stored input result then decides the
 * damage, the dodge or the death. The SimonSayFight sequence type records whose turn it is and
 * carries that from one round to the next.
 */
using UnityEngine;
using System;
using System.Collections;

#region Boss Battle Behaviour 
public class BossBattleBehaviour: MecanimBehaviour
{
    private Player m_player;
    private GameLogic m_logic;
    private Boss m_boss;
    private CookeryBook m_CookeryBook;
    private CookeryBook m_CookeryBookFX;
    private CookeryBook m_MusicCookeryBook;
    private Recipe.ERecipeName m_CurrentDodgeFXRecipe;
    private Recipe.ERecipeName m_CurrentDamageFXRecipe;
    private Recipe.ERecipeName m_CurrentStartAttackFXRecipe;
    /// <summary>
    /// Weight for each attack index. Its length, and every camera and anim info array, must cover
    /// every index a pick can return. A weight of zero means the index is never picked at random.
    /// </summary>
    public int [] m_AttackAnimProbability;
    private int m_iProbabilitySum;
    /// <summary>
    /// Distance in front of the boss, along the boss's forward axis, where the player is placed
    /// when the intro starts.
    /// </summary>
    public float m_PlayerOffsetFromBoss = 2.1f;
    /// <summary>
    /// Camera rigs indexed by attack sequence. PlayCameraAnimation expects each rig to have a child
    /// of a child that holds the camera.
    /// </summary>
    public Animation [] m_CameraStartAttack;
    public Animation [] m_CameraEndAttack;
    public Animation [] m_CameraDefense;
    public Animation [] m_CameraDamage;
    public Animation [] m_CameraDodge;
    public Animation [] m_CameraDead;
    /// <summary>
    /// PlayerAnimInfo is used on the player's attack turns and BossAnimInfo on the boss's, for
    /// offsets and bullet-time timing.
    /// </summary>
    public BossBattleAnimInfo [] PlayerAnimInfo;
    public BossBattleAnimInfo [] BossAnimInfo;
    private Animation m_CurrentCamera;
    /// <summary>
    /// The pinned positions are reapplied every frame. The start positions are the fixed base that
    /// each round's offsets are added to, so offsets never add up from round to round.
    /// </summary>
    private Vector3 m_BossPosition = Vector3.zero;
    private Vector3 m_PlayerPosition = Vector3.zero;
    private Vector3 m_BossStartPosition = Vector3.zero;
    private Vector3 m_PlayerStartPosition = Vector3.zero;
    private Camera m_MainCamera;
    private BossBattleAnimInfo m_CurrentAnimInfo;
    private float m_fTimer;
    /// <summary>
    /// Next state, either CorrectSequence or BadSequence. It is stored when input is judged and
    /// applied only after the camera clip ends.
    /// </summary>
    private string m_InputResultState;
    private bool m_bFighting;
    private int m_iAttackSequence;
    /// <summary>
    /// Used by the weighted pick to avoid choosing the same attack twice in a row.
    /// </summary>
    private int m_iPreviousAttackSequence;
	
    protected override void OnStart()
    {
        UseAutomatedParamaters = true;
		
        m_player = Player.Instance;
        m_logic = GameLogic.Instance;
        m_boss = Boss.Instance;
        m_bFighting = false;
    }
	
    /// <summary>
    /// While fighting, the stored positions are written back on each update, overriding any other
    /// movement of either fighter.
    /// </summary>
    protected override void OnUpdate()
    {
        if(m_bFighting)
        {
            Player.Instance.gameObject.transform.position    = new Vector3(m_PlayerPosition.x, m_PlayerPosition.y, m_PlayerPosition.z);
            Boss.Instance.gameObject.transform.position      = new Vector3(m_BossPosition.x,   m_BossPosition.y,   m_BossPosition.z);
        }
    }

    /// <summary>
    /// Waits half a second, then registers the boss as an enemy with the player's armor.
    /// PlayerWon_Outro later removes it again.
    /// </summary>
    IEnumerator ChangeArmorForBoss()
    {  
        yield return new WaitForSeconds(0.5f);

        //Change Armor
        PlayerArmor.Instance.AddEnemy(Boss.Instance.gameObject);
    }
	
    //State Intro_state
    void Intro_OnEnter()
    {
        // The player starts every boss fight at full health.
        PlayerHealth.Instance.Health = SaveGameManager.Instance.PlayerSlot.MaxHealth;

        GameObject mainCamera = GameObject.FindWithTag("MainCamera");
        m_MainCamera = mainCamera.GetComponent<Camera>();
		
        m_CookeryBook = CookeryLibrary.Instance.GetBook("BossBattle");
        m_CookeryBookFX = CookeryLibrary.Instance.GetBook("BossBattleFX");
        m_MusicCookeryBook = CookeryLibrary.Instance.GetBook("Music");
        HudManager.Instance.gameObject.SetActive(false);
        MonoSingleton<SimonSayFight>.Instance.CurrentSequenceType = HudBossBattle.ESequenceType.eAttack;
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eBossBattleIntro);
        m_MusicCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eBossBattleIntro);
		
        // Example: boss at the origin facing +z with an offset of 2.1 puts the player at (0, 0,
        // 2.1), facing distance along the boss's forward axis.
        m_player.transform.position = (Boss.Instance.transform.position) + (Boss.Instance.transform.forward * m_PlayerOffsetFromBoss);

        m_BossPosition = m_boss.transform.position;
        m_PlayerPosition = m_player.transform.position;

        // Captured once here, after the player has been placed.
        m_BossStartPosition = m_boss.transform.position;
        m_PlayerStartPosition = m_player.transform.position;

        m_bFighting = true;
		
        m_iAttackSequence = 0;

        // Example: weights {3, 1, 0} give a sum of 4, which the pick uses as its range.
        m_iProbabilitySum = 0;
        // Current and previous are both 0, so the first random pick always enters its reroll loop.
        m_iPreviousAttackSequence = 0;
        for(int i = 0; i < m_AttackAnimProbability.Length; i++)
        {
            m_iProbabilitySum += m_AttackAnimProbability[i];
        }

        StartCoroutine(ChangeArmorForBoss());

        PlayerHealth.Instance.EnableWound = true;

        Debug.Log("My tutorial here1!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");

        if((TutorialBossBattle.Instance) && (TutorialBossBattle.Instance.ShowTutorial))
        {
            Debug.Log("My tutorial here1");
            TutorialBossBattle.Instance.PlayMsg(TutorialBossBattle.Instance.FightMsg);
        }
    }	
	
    void Intro_OnUpdate()
    {
        // While the tutorial is showing, the intro never advances. Otherwise it moves on once the
        // intro recipe has finished.
        if((TutorialBossBattle.Instance) && (TutorialBossBattle.Instance.ShowTutorial))
        {
            //ignore input to continue
        }
        else
        {
            if( m_CookeryBook.IsRecipeOver(Recipe.ERecipeName.eBossBattleIntro) )
            {
                m_logic.SetBattleNextState("CheckFightStatus");
            }
        }
    }
	
    void Intro_OnExit()
    {
        // Runs on leaving the intro, right before the first round.
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eBossBattleStart);
    }
	
    //State CheckFightStatus_state
    void CheckFightStatus_OnEnter()
    {
        // The boss is in its final state when one successful attack would kill it, because
        // CorrectSequence removes 1 plus the cutlass upgrade level. Example: upgrade level 2 deals
        // 3, so health 3 counts as final.
        bool bIsbossInFinalState = ((Boss.Instance.m_health==1)||(Boss.Instance.m_health <= ((SaveGameManager.Instance.PlayerSlot.GetUpgradeLevel(Upgrade.EType.CutlassDamage)+1))))  ? true	: false;

        if((bIsbossInFinalState)&&(MonoSingleton<SimonSayFight>.Instance.CurrentSequenceType == HudBossBattle.ESequenceType.eAttack))
        {
            // The selected chapter fixes the index of the finishing attack, and unknown chapters
            // use 0. The previous index is not updated on this path.
            int LevelIndex = PlayerPrefs.GetInt("SelectedChapter");
            switch(LevelIndex)
            {
            case 1:
                m_iAttackSequence = 0;
                break;
            case 2:
                m_iAttackSequence = 1;
                break;
            case 3:
                m_iAttackSequence = 2;
                break;
            case 4:
                m_iAttackSequence = 1;
                break;
            case 5:
                m_iAttackSequence = 2;
                break;
            default:
                m_iAttackSequence = 0;
                break;
            }
        }
        else
        {
            // Weighted pick. Next(sum + 1) gives a roll from 0 to sum inclusive, and the first
            // index whose running weight reaches the roll wins. Example with weights {3, 1, 0}:
            // rolls 0 to 3 pick 0 and roll 4 picks 1. It rerolls only while the index equals the
            // previous one, at most 10 times, and after that a repeat is allowed.
            System.Random random = new System.Random();

            int attempts = 0;

            while(m_iAttackSequence == m_iPreviousAttackSequence && attempts < 10)
            {
                int randIndex = random.Next(m_iProbabilitySum + 1);
                int current = 0;
                attempts++;
                for(int i = 0; i < m_AttackAnimProbability.Length; ++i)
                {
                    if(m_AttackAnimProbability[i] == 0)
                        continue;

                    current += m_AttackAnimProbability[i];
                    if(current >= randIndex)
                    {
                        m_iAttackSequence = i;
                        break;
                    }
                }
            }
            // Stores the current index as the previous one for the next round.
            m_iPreviousAttackSequence = m_iAttackSequence;
        }

        // Player's turn: one index drives the player's attack and every boss reaction parameter,
        // plus the audio variant.
        if(MonoSingleton<SimonSayFight>.Instance.CurrentSequenceType == HudBossBattle.ESequenceType.eAttack)
        {
            m_player.m_playerStates.SetFloat("BossBattleAttackType", m_iAttackSequence);
            m_boss.m_BossFSM.SetFloat("BattleDamageType", m_iAttackSequence);
            m_boss.m_BossFSM.SetFloat("BattleDieType", m_iAttackSequence);
            m_boss.m_BossFSM.SetFloat("BattleDodgeType", m_iAttackSequence);
            m_boss.m_BossFSM.SetFloat("BattleDefenseType", m_iAttackSequence);
            AudioSourceIngredient.RandomValue = m_iAttackSequence;

            m_CurrentDodgeFXRecipe = Recipe.ERecipeName.eBossNewDodgeAudio;
            m_CurrentDamageFXRecipe = Recipe.ERecipeName.eBossNewDamageAudio;
            m_CurrentStartAttackFXRecipe = Recipe.ERecipeName.ePlayerNewStartAttackAudio;

            m_player.m_playerStates.TriggerState("BossBattleStartAttack");
            m_boss.m_BossFSM.TriggerState("BattleStartDefense");
            // m_CurrentAnimInfo and m_CurrentCamera set the bullet-time thresholds that
            // CheckFightStatus_OnUpdate and WaitPlayerInput check.
            m_CurrentCamera = m_CameraStartAttack[m_iAttackSequence];
            PlayCameraAnimation(m_CurrentCamera);
            m_CookeryBookFX.ExecuteRecipe(m_CurrentStartAttackFXRecipe);
            m_CurrentAnimInfo = PlayerAnimInfo[m_iAttackSequence];

            // The player's offset moves the attacker, and the defender offset moves the boss.
            // OnUpdate then holds both there.
            m_PlayerPosition   = m_PlayerStartPosition + PlayerAnimInfo[m_iAttackSequence].OffsetPosition;
            m_BossPosition     = m_BossStartPosition + PlayerAnimInfo[m_iAttackSequence].DefenderOffsetPosition;

            m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eWhenPlayerStartAttackInBossBattle);
        }
        else
        if(MonoSingleton<SimonSayFight>.Instance.CurrentSequenceType == HudBossBattle.ESequenceType.eDefense)
        {
            // Boss's turn: the same setup as the player's turn with the roles swapped, using the
            // defense camera and BossAnimInfo.
            m_boss.m_BossFSM.SetFloat("BattleAttackType", m_iAttackSequence);
            m_player.m_playerStates.SetFloat("BossBattleDamageType", m_iAttackSequence);
            m_player.m_playerStates.SetFloat("BossBattleDieType", m_iAttackSequence);
            m_player.m_playerStates.SetFloat("BossBattleDodgeType", m_iAttackSequence);
            m_player.m_playerStates.SetFloat("BossBattleDefenseType", m_iAttackSequence);
            AudioSourceIngredient.RandomValue = m_iAttackSequence;

            m_CurrentDodgeFXRecipe = Recipe.ERecipeName.ePlayerNewDodgeAudio;
            m_CurrentDamageFXRecipe = Recipe.ERecipeName.ePlayerNewDamageAudio;
            m_CurrentStartAttackFXRecipe = Recipe.ERecipeName.eBossNewStartAttackAudio;

            m_boss.m_BossFSM.TriggerState("BattleStartAttack");
            m_player.m_playerStates.TriggerState("BossBattleStartDefense");
            m_CurrentCamera = m_CameraDefense[m_iAttackSequence];
            PlayCameraAnimation(m_CurrentCamera);
            m_CookeryBookFX.ExecuteRecipe(m_CurrentStartAttackFXRecipe);
            m_CurrentAnimInfo = BossAnimInfo[m_iAttackSequence];

            m_BossPosition     = m_BossStartPosition   + BossAnimInfo[m_iAttackSequence].OffsetPosition;
            m_PlayerPosition   = m_PlayerStartPosition + BossAnimInfo[m_iAttackSequence].DefenderOffsetPosition;
            m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eWhenBossStartAttackInBossBattle);
        }

        Debug.Log("CameraStartAttack is" + m_CurrentCamera.animation.name);
    }

    bool IsBattleOver()
    {
        return (Boss.Instance.m_health <= 0 || (PlayerHealth.Instance.Health <= 0))  ? true : false;
    }
	
    void  CheckFightStatus_OnUpdate()
    {
        // The percentage is scaled to normalized clip time, so 40 becomes 0.4. Once the camera
        // clip passes that point, the sequence is shown.
        float normalizedTimePercentage = m_CurrentAnimInfo.StartBulletTimePercentage*0.01f;

        if(m_CurrentCamera.animation[m_CurrentCamera.animation.clip.name].normalizedTime >= normalizedTimePercentage)
        {
            m_logic.SetBattleNextState("ShowCutLassSequence");
        }
    }

    //State ShowCutLassSequence_state
    void ShowCutLassSequence_OnEnter()
    {
        // Shows the sequence, builds it and enables input. The player animator, the boss animator
        // and the camera clip are then set to the same slowed speed so they stay in step.
        MonoSingleton<SimonSayFight>.Instance.ShowCutLass();
        MonoSingleton<SimonSayFight>.Instance.GenerateSequence();
        MonoSingleton<SimonSayFight>.Instance.EnableInput(true);
        //animation slow down
        m_player.GetComponent<Animator>().speed = m_CurrentAnimInfo.BulletTimeSpeed;
        m_boss.m_BossFSM.m_animator.speed = m_CurrentAnimInfo.BulletTimeSpeed;
        m_CurrentCamera.animation[m_CurrentCamera.animation.clip.name].speed = m_CurrentAnimInfo.BulletTimeSpeed;

        m_fTimer = 0.0f;
		
    }
	
    void ShowCutLassSequence_OnUpdate()
    {
        // Every ElementShowTime seconds the next element is activated. When the whole sequence has
        // been displayed, the fight moves on to waiting for input.
        m_fTimer += Time.deltaTime;
		
        if(m_fTimer>=MonoSingleton<SimonSayFight>.Instance.ElementShowTime)
        {
            if(MonoSingleton<SimonSayFight>.Instance.IsAllSequenceDisplayed())
            {
                m_logic.SetBattleNextState("WaitPlayerInput");
            }
            else
            {
                MonoSingleton<SimonSayFight>.Instance.ActivateNextElement();
                m_fTimer = 0.0f;
            }
        }
    }
	
    //State WaitPlayerInput_state
    void WaitPlayerInput_OnEnter()
    {
        m_fTimer = 0.0f;
    }
	
    void  WaitPlayerInput_OnUpdate()
    {
        // While input is enabled, the code judges the entry. After m_WaitInputTime seconds it
        // clears the inserted flag, and the checks below then read that flag.
        if (MonoSingleton<SimonSayFight>.Instance.IsInputEnabled())
        {
            m_fTimer += Time.deltaTime;
            if(m_fTimer >= MonoSingleton<SimonSayFight>.Instance.m_WaitInputTime)
            {
                // Timeout
                MonoSingleton<SimonSayFight>.Instance.SequenceInserted = false;
            }
    		
            // Both result paths store the result, restore normal speed and disable input. The else
            // branch then waits for the camera clip.
            if(MonoSingleton<SimonSayFight>.Instance.IsSequenceCorrectlyInserted())
            {
                m_InputResultState = "CorrectSequence";
                //animation return to normal speed
                m_player.GetComponent<Animator>().speed = 1;
                m_boss.m_BossFSM.m_animator.speed = 1;
                m_CurrentCamera.animation[m_CurrentCamera.animation.clip.name].speed = 1;
                MonoSingleton<SimonSayFight>.Instance.EnableInput(false);
                // Hide Cut Lass game object
                MonoSingleton<SimonSayFight>.Instance.HideCutLass();
            }
            else
            if(!MonoSingleton<SimonSayFight>.Instance.IsSequenceInserted())
            {
                m_InputResultState = "BadSequence";
                //animation return to normal speed
                m_player.GetComponent<Animator>().speed = 1;
                m_boss.m_BossFSM.m_animator.speed = 1;
                m_CurrentCamera.animation[m_CurrentCamera.animation.clip.name].speed = 1;
                MonoSingleton<SimonSayFight>.Instance.EnableInput(false);
                MonoSingleton<SimonSayFight>.Instance.HideCutLass();
            }
            else
            {
                // Entry is still going on. Past the end percentage, normal speed returns while
                // input stays open.
                float normalizedTimePercentage = m_CurrentAnimInfo.EndBulletTimePercentage*0.01f;

                if(m_CurrentCamera.animation[m_CurrentCamera.animation.clip.name].normalizedTime >= normalizedTimePercentage)
                {
                    //animation return to normal speed
                    m_player.GetComponent<Animator>().speed = 1;
                    m_boss.m_BossFSM.m_animator.speed = 1;
                    m_CurrentCamera.animation[m_CurrentCamera.animation.clip.name].speed = 1;
                }
            }
        }
        else
        {
            // Switches to the stored result state only when the camera clip has nearly finished or
            // its normalized time reads 0.
            if((m_CurrentCamera.animation[m_CurrentCamera.animation.clip.name].normalizedTime > 0.99f) || (m_CurrentCamera.animation[m_CurrentCamera.animation.clip.name].normalizedTime == 0.0f)) 
            {
                m_logic.SetBattleNextState(m_InputResultState);
                //animation return to normal speed
                m_player.GetComponent<Animator>().speed = 1;
                m_boss.m_BossFSM.m_animator.speed = 1;
                m_CurrentCamera.animation[m_CurrentCamera.animation.clip.name].speed = 1;
            }
        }
    }
	
    /// <summary>
    /// Type 0 shows the boss hit effect and any other type shows the player's. Each is shown for
    /// one second.
    /// </summary>
    IEnumerator StartStopFx(int type)
    {
        if(type == 0)
        {
            Boss.Instance.onHitFx.SetActive(true);
            yield return new WaitForSeconds(1.0f);
            Boss.Instance.onHitFx.SetActive(false);
        }
        else
        {
            Player.Instance.onHitFx.SetActive(true);
            yield return new WaitForSeconds(1.0f);
            Player.Instance.onHitFx.SetActive(false);
        }
    }
	
    //State CorrectSequence_state
    void CorrectSequence_OnEnter()
    {
        // Stops the start-attack audio before the outcome sounds play.
        m_CookeryBookFX.StopRecipe(m_CurrentStartAttackFXRecipe, true);
        if(MonoSingleton<SimonSayFight>.Instance.CurrentSequenceType == HudBossBattle.ESequenceType.eAttack)
        {
            m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eWhenBossGotDamageInBossBattle);
            m_CookeryBookFX.ExecuteRecipe(m_CurrentDamageFXRecipe);
            m_player.m_playerStates.TriggerState("BossBattleEndAttack");
            // Damage is 1 plus the cutlass upgrade level, clamped at 0. Example: health 5 at level
            // 2 drops to 2.
            Boss.Instance.m_health -= 1;
            Boss.Instance.m_health -= SaveGameManager.Instance.PlayerSlot.GetUpgradeLevel(Upgrade.EType.CutlassDamage);
            if(Boss.Instance.m_health<0)
                Boss.Instance.m_health = 0;
            StartCoroutine(StartStopFx(0));
            MonoSingleton<HudBossBattle>.Instance.BossHealthBar.ResetHP(Boss.Instance.m_health);
            if(IsBattleOver())
            {
                m_boss.m_BossFSM.TriggerState("BattleDie");
            }
            else
            {
                m_boss.m_BossFSM.TriggerState("BattleDamage");
            }
            // m_CurrentCamera still points at the stopped rig, while the end-attack rig plays.
            m_CurrentCamera.Stop();
            PlayCameraAnimation(m_CameraEndAttack[m_iAttackSequence]);
            Debug.Log("m_CameraEndAttack is" + m_CameraEndAttack[m_iAttackSequence].animation.name);
        }
        else 
        if(MonoSingleton<SimonSayFight>.Instance.CurrentSequenceType == HudBossBattle.ESequenceType.eDefense)
        {
            m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eWhenPlayerDodgeInBossBattle);
            m_CookeryBookFX.ExecuteRecipe(m_CurrentDodgeFXRecipe);
            m_player.m_playerStates.TriggerState("BossBattleDodge");
            // A successful dodge hands the next turn to the player.
            MonoSingleton<SimonSayFight>.Instance.CurrentSequenceType = HudBossBattle.ESequenceType.eAttack;
            m_boss.m_BossFSM.TriggerState("BattleEndAttack");
            m_CurrentCamera.Stop();
            PlayCameraAnimation(m_CameraDodge[m_iAttackSequence]); 
            Debug.Log("m_CameraDodge is" + m_CameraDodge[m_iAttackSequence].animation.name);

            if(MonoSingleton<AchievementManager>.Instance != null)
            {
                MonoSingleton<AchievementManager>.Instance.UpdateAchievement(EAchievementType.AccessDenied, EAchievementEvent.AccessDeniedAddDodge, 0, 0.0f);
            }
        }
    }
	
    void CorrectSequence_OnUpdate()
    {
        // After a win, the fight waits for the player to return to idle, then removes the boss
        // from the armor's enemies, matching the earlier AddEnemy.
        if( IsBattleOver() )
        {
            if(m_player.m_playerStates.IsInState("BossBattleIdle"))
            {
                PlayerArmor.Instance.RemoveEnemy(Boss.Instance.gameObject.GetInstanceID());
                m_logic.SetBattleNextState("PlayerWon_Outro");
            }
        }
        else
        if( m_player.m_playerStates.IsInState("BossBattleIdle") && m_boss.m_BossFSM.IsInState("BattleIdle") )
        {
            m_logic.SetBattleNextState("CheckFightStatus");
        }
    }
	
    //State BadSequence_state
    void BadSequence_OnEnter()
    {
        if(MonoSingleton<SimonSayFight>.Instance.CurrentSequenceType == HudBossBattle.ESequenceType.eAttack)
        {
            m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eWhenBossDodgeInBossBattle);
            m_CookeryBookFX.ExecuteRecipe(m_CurrentDodgeFXRecipe);
            m_player.m_playerStates.TriggerState("BossBattleEndAttack");
            // A failed attack hands the next turn to the boss.
            MonoSingleton<SimonSayFight>.Instance.CurrentSequenceType = HudBossBattle.ESequenceType.eDefense;
            m_boss.m_BossFSM.TriggerState("BattleDodge");
            m_CurrentCamera.Stop();
            PlayCameraAnimation(m_CameraEndAttack[m_iAttackSequence]); 
            Debug.Log("m_CameraEndAttack is" + m_CameraEndAttack[m_iAttackSequence].animation.name);
        }
        else
        if(MonoSingleton<SimonSayFight>.Instance.CurrentSequenceType == HudBossBattle.ESequenceType.eDefense)
        {
            m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eWhenPlayerGotDamageInBossBattle);
            m_CookeryBookFX.ExecuteRecipe(m_CurrentDamageFXRecipe);
            // A hit costs one health and clears the flag for a boss battle without being hurt.
            PlayerHealth.Instance.DecreaseHealth(1);
            StartCoroutine(StartStopFx(1));
            PlayerProgressionManager.Instance.BossBattleWithoutHurt = false;
            if(IsBattleOver())
            {
                m_player.m_playerStates.TriggerState("BossBattleDie");
                m_CurrentCamera.Stop();
                PlayCameraAnimation(m_CameraDead[m_iAttackSequence]); 
            }
            else
            {
                m_player.m_playerStates.TriggerState("BossBattleDamage");
                m_CurrentCamera.Stop();
                PlayCameraAnimation(m_CameraDamage[m_iAttackSequence]); 
                Debug.Log("m_CameraDamage is" + m_CameraDamage[m_iAttackSequence].animation.name);
            }
            m_boss.m_BossFSM.TriggerState("BattleEndAttack");
        }
    }
	
    void BadSequence_OnUpdate()
    {
        // After a loss, the fight waits only for the boss to return to idle.
        if( IsBattleOver() )
        {
            if(m_boss.m_BossFSM.IsInState("BattleIdle"))
            {	
                m_logic.SetBattleNextState("PlayerLose_Outro");
            }
        }
        else
        if( m_player.m_playerStates.IsInState("BossBattleIdle") && m_boss.m_BossFSM.IsInState("BattleIdle") )
        {
            m_logic.SetBattleNextState("CheckFightStatus");
        }
    }
	
    //State PlayerWon_Outro_state
    void PlayerWon_Outro_OnEnter()
    {
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eWhenBossDieInBossBattle);
        // Counts the kill toward the boss-kill daily challenge.
        DailyChallengesManager.Instance.UpdateChallenge(EDailyChallengeType.KillAmountOfBosses, 1.0f);
    }
	
    void PlayerWon_Outro_OnUpdate()
    {
        if(m_CookeryBook.IsRecipeOver(Recipe.ERecipeName.eWhenBossDieInBossBattle) )
        {
            m_logic.SetBattleNextState("EndBattle");
        }
    }
	
    //State PlayerLose_Outro_state
    void PlayerLose_Outro_OnEnter()
    {
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eWhenPlayerDieInBossBattle);
    }
	
    void PlayerLose_Outro_OnUpdate()
    {
        if(m_CookeryBook.IsRecipeOver(Recipe.ERecipeName.eWhenPlayerDieInBossBattle) )
        {
            m_logic.SetBattleNextState("EndBattle");
        }
    }
	
    //State EndBattle_state
    void EndBattle_OnEnter()
    {
        // Stops pinning the fighters so the end sequence can move them.
        m_bFighting = false;
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eBossBattleEnd);
    }
	
    void EndBattle_OnUpdate()
    {
        if(m_CookeryBook.IsRecipeOver(Recipe.ERecipeName.eBossBattleEnd) )
        {
            // Once the end recipe finishes, the game over or end level state is triggered. A death
            // in chapter 1 level 3 also flags the try-again tutorial. This behaviour then returns
            // to Idle.
            PlayerPrefs.SetInt("PlayedBossBattle",1);
            if(PlayerHealth.Instance.Health <= 0)
            {
                if(SaveGameManager.Instance.PlayerSlot.LastLevelPlayed == ELevels.eChapter1Level3)
                {
                    TutorialTryAgain.Instance.BossBattleDeath = true;
                }
                m_logic.m_gameStates.TriggerState("GameOver");
            }
            else
            {
                m_logic.m_gameStates.TriggerState("EndLevel");
            }
            TriggerState("Idle");
        }
    }
    /// <summary>
    /// Parents the rig to the player with a zero local pose and plays it. The main camera is then
    /// attached to the rig's child of a child, turned 180 degrees about Y.
    /// </summary>
    private void PlayCameraAnimation(Animation animation)
    {
        Transform cameraSlot = animation.transform.GetChild(0);
        if(cameraSlot != null)
        {
            cameraSlot = cameraSlot.transform.GetChild(0);
        
            animation.gameObject.transform.parent = Player.Instance.transform;
            animation.gameObject.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
            animation.gameObject.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
            animation.Play();
        
            m_MainCamera.transform.parent = cameraSlot;
            m_MainCamera.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
            m_MainCamera.transform.localRotation = Quaternion.Euler(0.0f,180.0f,0.0f);
        }
    }
}
#endregion
