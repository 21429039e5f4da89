using UnityEngine;

public class DailyChallenge : MonoBehaviour {
	// Uninitialized items will set as "0" by default.
	// Initialize the items explicitly just for code readibility.
	public EDailyChallengeType m_DailyType;
	public int m_StartValue = 10;						// Starting target to aim
	public int m_IncrementingValueIfBeat = 5;			// If beat the target, the target to aim next time
	public float m_IncrementingSpeedFactor = 1.0f;		// To adjust the difficulity of challenges later
	public float m_SkillPointGainedIfCompleted = 500.0f;// Reward if challenge is completed
	public int m_CreditsGainedIfCompleted = 100;		// Reward if challenge is completed
	public int m_JewelsGainedIfCompleted = 2;			// Reward if challenge is completed

	/// <summary>
	/// Raises the target by m_IncrementingValueIfBeat scaled by the speed factor, e.g. 12 with
	/// increment 5 and factor 1.0 gives 17.
	/// </summary>
	public float GetNextValueToBeat(float fCurrentValue) {
		return fCurrentValue + m_IncrementingValueIfBeat * m_IncrementingSpeedFactor;
	}
}
