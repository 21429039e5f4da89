/// <summary>
/// Daily challenge kinds, where None is zero and counts as unset.
/// </summary>
public enum EDailyChallengeType {
	None,
	RunDistanceWithoutCollectingCredits,
	CollectNumberOfCredits,
	KillNumberOfEnemy,
	RunNumberofMeters,
	RunCertainDistanceWithoutDamage,
	KillAmountOfBosses
}
