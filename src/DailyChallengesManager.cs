using System;
using System.Collections.Generic;
using UnityEngine;

// This class is to share information between challenges in the game.
public class DailyChallengesManager : MonoBehaviour {
	private static DailyChallengesManager m_Instance = null;
	public static DailyChallengesManager Instance {
		get {
			if (m_Instance == null) {
				m_Instance = FindObjectOfType(typeof(DailyChallengesManager)) as DailyChallengesManager;

				if (m_Instance == null) {
					Debug.LogWarning("Creating DailyChallengerManager on the Fly! USE IT ONLY IN TEST MODE...REMOVE FOR GAME SHIPPING!");
					Debug.LogWarning("Creating DailyChallengerManager on the Fly! USE IT ONLY IN TEST MODE...REMOVE FOR GAME SHIPPING!");
					Debug.LogWarning("Creating DailyChallengerManager on the Fly! USE IT ONLY IN TEST MODE...REMOVE FOR GAME SHIPPING!");
					GameObject tempGO = new GameObject("DailyChallengesManagerTestMode");
					tempGO.AddComponent<DailyChallengesManager>();
					m_Instance = tempGO.GetComponent<DailyChallengesManager>();
				}

				// Also runs when the instance is found in the scene before its Awake; Awake then
				// sees m_Instance already set and skips a second OnAwake.
				m_Instance.OnAwake(); // explicitly call OnAwake() as Awake() could be called later and order of execution is nondeterministic.
			}

			return m_Instance;
		}
	}

	private Dictionary<EDailyChallengeType, DailyChallenge> m_DailyChallenges;
	private EDailyChallengeType m_eChosenChallenge;

	public EDailyChallengeType TodayChallengeType {
		get { return m_eChosenChallenge; }
	}

	/// <summary>
	/// Null when no challenge is chosen yet or the table is not built.
	/// </summary>
	public DailyChallenge TodayChallenge {
		get {
			if (m_eChosenChallenge != EDailyChallengeType.None && m_DailyChallenges != null) {
				return m_DailyChallenges[m_eChosenChallenge];
			}
			return null;
		}
	}

	private void Awake() {
		if (m_Instance == null) {
			m_Instance = this;
			m_Instance.OnAwake(); // explicitly call OnAwake() as Awake() could be called later and order of execution is nondeterministic.
		}
	}

	/// <summary>
	/// Every child must carry a DailyChallenge with a distinct type; a missing component throws on
	/// item.m_DailyType and a duplicate type throws on Add.
	/// </summary>
	private void OnAwake() {
		DontDestroyOnLoad(transform.gameObject);

		m_DailyChallenges = new Dictionary<EDailyChallengeType, DailyChallenge>();
		// Get all daily challenges from child game objects.
		foreach (Transform childTr in transform) {
			DailyChallenge item = childTr.gameObject.GetComponent<DailyChallenge>();
			m_DailyChallenges.Add(item.m_DailyType, item);
		}
	}

	private EDailyChallengeType GetRandom() {
		var values = Enum.GetValues(typeof(EDailyChallengeType));
		// Range's upper bound is exclusive for ints, so indices 1 to Length-1 are picked and index
		// 0 (None) is skipped.
		return (EDailyChallengeType)values.GetValue(UnityEngine.Random.Range(1, values.Length)); // start from 1 to skip None
		
	}

	/// <summary>
	/// Picks a new challenge when the saved playing date check says a new day began, or when bForce
	/// is set; otherwise keeps the saved one.
	/// </summary>
	public void InitializeDailyChallenge(bool bForce) {
		PlayerProfile profile = SaveGameManager.Instance.PlayerSlot;
		EDailyChallengeType eOldChallenge = profile.CurrentDailyChallenge; // backup last challenge

		Debug.LogWarning("InitializeDailyChallenge - Last challenge:" + profile.CurrentDailyChallenge);

		DateTimeOffset tempDT = DateTimeOffset.MinValue;
		// On a failed parse tempDT stays MinValue rather than throwing.
		DateTimeOffset.TryParse(profile.LastPlayingDate, out tempDT); // to avoid crash when memory is corrupted
		
		Debug.LogWarning("InitializeDailyChallenge - Last playing date:" + tempDT.ToString());

		// Get current time from DateTimeManager
		DateTimeOffset now = new DateTimeOffset(DateTimeManager.Instance.CurrentDate);

		Debug.LogWarning("InitializeDailyChallenge - CurrentDate:" + DateTimeManager.Instance.CurrentDate.ToString());
		Debug.LogWarning("InitializeDailyChallenge - now:" + now.ToString());

		TimeSpan diff = now.Subtract(tempDT);

		m_eChosenChallenge = eOldChallenge;

		// Check if daily challenge is not updated recently
		if (SaveGameManager.Instance.CheckLastPlayingDate() || bForce) { // "bForce" is here to handle some test functability
			Debug.LogWarning("InitializeDailyChallenge - CheckLastPlayingDate is true or bForce:" + bForce);
			// Make sure we aren't displaying the same daily challenge that we were
			while (m_eChosenChallenge == eOldChallenge) {
				m_eChosenChallenge =  GetRandom(); // pick a new daily challenge randomly
			}

			Debug.LogWarning("InitializeDailyChallenge -ChosenChallenge:" + m_eChosenChallenge);
			
			// Check if initial "ValueToBeat" is reasonable in any case
			if (profile.GetDailyChallengeValueToBeat(m_eChosenChallenge) < m_DailyChallenges[m_eChosenChallenge].m_StartValue) {
				profile.SetDailyChallengeValueToBeat(m_eChosenChallenge, m_DailyChallenges[m_eChosenChallenge].m_StartValue);
			}
			
			profile.CurrentDailyChallenge = m_eChosenChallenge;
			// Progress and completion reset for the new day before saving, so a save never holds
			// the new type with old progress.
			profile.CurrentDailyChallengeValue = 0.0f;
			profile.CurrentDailyChallengeCompleted = 0;
			profile.SetNewDailyChallengeMessageDisplayed(false);
			
			Debug.LogWarning("New Day! Daily challenge chosen is:" + m_eChosenChallenge);

			//save and flush resets
			//Facebook reset
			PlayerPrefs.SetInt("FacebookPostsToday", 0);
			
			SaveGameManager.Instance.Save();
			SaveGameManager.Instance.Flush();
		}
		else {
			Debug.LogWarning("InitializeDailyChallenge - CheckLastPlayingDate is false and bForce:" + bForce);
			Debug.LogWarning("InitializeDailyChallenge - Daily challenge is not updated. Last challenge:" + profile.CurrentDailyChallenge);
		}
	}

	/// <summary>
	/// Only distance challenges that forbid credits or damage lose progress mid-run, and only while
	/// still incomplete.
	/// </summary>
	public void ResetChallenge(EDailyChallengeType eType) {
		if (eType == m_eChosenChallenge) {
			PlayerProfile profile = SaveGameManager.Instance.PlayerSlot;
			switch (eType) {
			case EDailyChallengeType.RunDistanceWithoutCollectingCredits:
			case EDailyChallengeType.RunCertainDistanceWithoutDamage:
				if (profile.IsDailyChallengeNotCompleted()) {
					profile.CurrentDailyChallengeValue = 0.0f;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Progress only accumulates for today's challenge while incomplete; completion is checked
	/// after every increment.
	/// </summary>
	public void UpdateChallenge(EDailyChallengeType eType, float fValue) {
		if (eType == m_eChosenChallenge) {
			PlayerProfile profile = SaveGameManager.Instance.PlayerSlot;
			if (profile.IsDailyChallengeNotCompleted()) {
				profile.CurrentDailyChallengeValue += fValue;
				CheckIfCompleted();
			}
		}
	}

	// Call this function to reward the player or reset challenge
	public void RewardDailyChallenge(EDailyChallengeType eType, bool bValue) {
		if (eType == m_eChosenChallenge) {
			PlayerProfile profile = SaveGameManager.Instance.PlayerSlot;
			if (profile.IsDailyChallengeCompleted()) {
				if (bValue) {
					profile.SkillPoints                 += m_DailyChallenges[m_eChosenChallenge].m_SkillPointGainedIfCompleted;
					profile.CreditsAmount               += m_DailyChallenges[m_eChosenChallenge].m_CreditsGainedIfCompleted;
					profile.TotalCreditsCollected       += m_DailyChallenges[m_eChosenChallenge].m_CreditsGainedIfCompleted;
					profile.JewelsAmount                += m_DailyChallenges[m_eChosenChallenge].m_JewelsGainedIfCompleted;
				}
				else {
					// It will be reset if the user can't collect rewards i.e. they either left highscore
					// screen or don't have enough account to continue.
					profile.CurrentDailyChallengeCompleted = 0;
					profile.CurrentDailyChallengeValue = 0.0f;
				}
			}
		}
	}

	/// <summary>
	/// The next target is derived from the value reached, not the old target, e.g. reaching 23 with
	/// increment 5 sets 28.
	/// </summary>
	public void SetNextValueToBeat(EDailyChallengeType eType) {
		PlayerProfile profile = SaveGameManager.Instance.PlayerSlot;
		profile.SetDailyChallengeValueToBeat(eType, m_DailyChallenges[eType].GetNextValueToBeat(profile.CurrentDailyChallengeValue));
		profile.CurrentDailyChallengeCompleted = 0;
	}

	// Only this class needs check the complete state of the challenge. Do not share yet!
	private void CheckIfCompleted() {
		PlayerProfile profile = SaveGameManager.Instance.PlayerSlot;
		if (profile.IsDailyChallengeNotCompleted()) {
			if (profile.CurrentDailyChallengeValue >= profile.GetDailyChallengeValueToBeat(m_eChosenChallenge)) {
				Debug.LogWarning("Daily challenge " + m_eChosenChallenge + " completed!");
				profile.CurrentDailyChallengeCompleted = 1;
			}
		}
	}

	public bool IsNewDailyChallengeMessageDisplayed() {
		PlayerProfile profile = SaveGameManager.Instance.PlayerSlot;
		return profile.IsNewDailyChallengeMessageDisplayed();
	}
}
