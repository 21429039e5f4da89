/*
 * Gathers per-run stats (score, coins, kills, distance, time, no-hurt flags) that other code sets
 * through the properties, and turns them into a score and skill points when ComputeProgression is
 * called. Endless mode scores distance, coins and kills. Story mode scores coins and kills, then
 * adds per-chapter bonuses indexed by the saved SelectedChapter and a time bonus. Both paths
 * derive skill points from the score, and ResetLevelInfo returns everything to its start-of-level
 * values.
 */
using UnityEngine;

public class PlayerProgressionManager : MonoSingleton<PlayerProgressionManager>
{
	int m_iScore;
	float m_fSkillPoints;
	int m_iPickedCoins;
	int m_iEnemyKilled;

	float m_fDistance;

	float m_fTimeRunning;	
	bool m_bLevelFinished;
	bool m_bRunningWithoutHurt;
	bool m_bHasActionSequence;
	bool m_bActionSequenceWithoutHurt;
	bool m_bHasBossBattle;
	bool m_bBossBattleWithoutHurt;

	/// <summary>
	/// Skill points are score times this factor; a score of 1000 gives 250 at 0.25.
	/// </summary>
	public float m_SkillPointsFactor = 0.25f;
	public float m_TimeBonusPool = 10000.0f; // points a donner lorsque le joueur finit le niveau
	public float m_TimeBonusMargin = 20.0f; // au dessus du temps de ref, plus de points
	float m_fActualDistanceEndless;

	/// <summary>
	/// Indexed by chapter minus one, so each bonus array needs an entry for every chapter that can
	/// be selected.
	/// </summary>
	public int[] m_LevelFinishedBonus = new int[5]; //array given as an example, you can set the values in the editor
	public int[] m_RunningWithoutHurtBonus = new int[5];
	public int[] m_ActionSequenceWithoutHurtBonus = new int[5];
	public int[] m_BossBattleWithoutHurtBonus = new int[5];
	/// <summary>
	/// Indexed by LastLevelPlayed minus one in the time bonus.
	/// </summary>
	public float[] m_PerfectTimePerLevel = new float[14];

	public int Score {
		get { return m_iScore; }
		set { m_iScore = value; }
	}

	public float SkillPoints {
		get { return m_fSkillPoints; }
		set { m_fSkillPoints = value; }
	}

	public int PickedCoins {
		get { return m_iPickedCoins; }
		set { m_iPickedCoins = value; }
	}

	public float Distance {
		get { return m_fDistance; }
		set { m_fDistance = value; }
	}

	public float ActualDistanceEndless {
		get { return m_fActualDistanceEndless; }
		set { m_fActualDistanceEndless = value; }
	}

	public float TimeRunning {
		get { return m_fTimeRunning; }
		set { m_fTimeRunning = value; }
	}

	public int EnemyKilled {
		get { return m_iEnemyKilled; }
		set { m_iEnemyKilled = value; }
	}

	/// <summary>
	/// The write-only flags below are read only by ComputeStoryModePoints.
	/// </summary>
	public bool LevelFinished {
		set { m_bLevelFinished = value; }
	}

	public bool RunningWithoutHurt {
		set { m_bRunningWithoutHurt = value; }
	}

	public bool HasActionSequence {
		set { m_bHasActionSequence = value; }
	}

	public bool ActionSequenceWithoutHurt {
		set { m_bActionSequenceWithoutHurt = value; }
	}

	public bool HasBossBattle {
		get { return m_bHasBossBattle; }
		set { m_bHasBossBattle = value; }
	}

	public bool BossBattleWithoutHurt {
		set { m_bBossBattleWithoutHurt = value; }
	}


	void Start ()
	{
		m_iScore = 0;
		m_iPickedCoins = 0;
		m_fDistance = 0;
		m_fTimeRunning = 0;
		m_iEnemyKilled = 0;
		m_bLevelFinished = false;
		m_bHasActionSequence = false;
		m_bHasBossBattle = false;
		m_bRunningWithoutHurt = true;
		m_bActionSequenceWithoutHurt = true;
		m_bBossBattleWithoutHurt = true;
		m_fActualDistanceEndless = 0.0f;
	}

	public void ResetLevelInfo()
	{
		m_iScore = 0;
		m_fSkillPoints = 0;
		m_iPickedCoins = 0;
		m_fDistance = 0;
		m_fTimeRunning = 0;
		m_iEnemyKilled = 0;
		m_bLevelFinished = false;
		m_bHasActionSequence = false;
		m_bHasBossBattle = false;
		m_bRunningWithoutHurt = true;
		m_bActionSequenceWithoutHurt = true;
		m_bBossBattleWithoutHurt = true;
		m_fActualDistanceEndless = 0.0f;
	}

	/// <summary>
	/// Chapter 1 maps to array index 0.
	/// </summary>
	void ComputeStoryModePoints (bool dead)
	{
		int level = -1;
		if (PlayerPrefs.HasKey ("SelectedChapter")) {
			level = PlayerPrefs.GetInt ("SelectedChapter");
			level--;
		} else {
			Debug.LogError ("ComputeStoryModePoints() - SelectedChapter string is not present in PlayerPrefs!");
		}

		// The base score is 5 per coin and 50 per kill; 20 coins and 3 kills give 100 + 150 = 250.
		m_iScore = m_iPickedCoins * 5 + m_iEnemyKilled * 50;
		
		if (m_bLevelFinished) {
			m_iScore += m_LevelFinishedBonus [level];
			Debug.Log ("LEVEL FINISH BONUS: " + m_LevelFinishedBonus [level]);
		}
		
		if (m_bRunningWithoutHurt) {
			m_iScore += m_RunningWithoutHurtBonus [level];
			Debug.Log ("FINISHED LEVEL WITHOUT BEING HURT: " + m_RunningWithoutHurtBonus [level]);
		}
		
		// The action-sequence and boss bonuses need both that the part took place and that it was
		// cleared without damage.
		if (m_bHasActionSequence && m_bActionSequenceWithoutHurt) {
			m_iScore += m_ActionSequenceWithoutHurtBonus [level];
			Debug.Log ("FINISHED LEVEL WITHOUT DAMAGE IN AS: " + m_ActionSequenceWithoutHurtBonus [level]);
		}
		
		
		if (m_bHasBossBattle && m_bBossBattleWithoutHurt) {
			m_iScore += m_BossBattleWithoutHurtBonus [level];
			Debug.Log ("FINISHED LEVEL WITHOUT DAMAGE FROM BOSS: " + m_BossBattleWithoutHurtBonus [level]);
		}

		int levelId = (int)SaveGameManager.Instance.PlayerSlot.LastLevelPlayed;
		// The time bonus is skipped when the player died.
		if (levelId > 0 && !dead) { //not valid for level 1
			float timeDiff = m_fTimeRunning - m_PerfectTimePerLevel [levelId - 1];
			if (timeDiff < 0.0f)
				timeDiff = 0.0f;

			// Falls linearly from the full pool at or under the perfect time to 0 at
			// m_TimeBonusMargin seconds over it. With the defaults, 5 s over gives (1 - 5/20) ×
			// 10000 = 7500, and 25 s over clamps to 0.
			float timeBonus = (1.0f - (timeDiff / m_TimeBonusMargin)) * m_TimeBonusPool;
			if (timeBonus < 0.0f)
				timeBonus = 0.0f;

			m_iScore += Mathf.FloorToInt (timeBonus);
		}

		m_fSkillPoints = m_iScore * m_SkillPointsFactor;
	}

	void ComputeEndlessModePoints ()
	{
		// Distance earns 2 points per unit, floored, so 123.7 gives 247; coins and kills add 5 and
		// 50 each.
		m_iScore = Mathf.FloorToInt (m_fDistance * 2) + m_iPickedCoins * 5 + m_iEnemyKilled * 50;
		m_fSkillPoints = m_iScore * m_SkillPointsFactor;
	}

	/// <summary>
	/// dead matters only in story mode, where it removes the time bonus.
	/// </summary>
	public void ComputeProgression (bool dead)
	{
		if (GameLogic.Instance.gameMode == EGameMode.Endless)
			ComputeEndlessModePoints ();
		else
			ComputeStoryModePoints (dead);
	}
}
