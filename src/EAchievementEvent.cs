/// <summary>
/// Achievement events, grouped by achievement prefix into steps such as Reset, Add or Create, and
/// Check. Values count up from zero, so inserting a member shifts every value after it.
/// </summary>
public enum EAchievementEvent {
	DefaultEvent,
	EverythingCountsGlideJump,
	EverythingCountsSlideRoll,
	RangerReflexResetDistance,
	RangerReflexAddDistance,
	IphitosCollectorResetCredits,
	IphitosCollectorCreateCredit,
	IphitosCollectorGetCredit,
	IphitosCollectorCheckCredits,
	LightningReflexesResetDamage,
	LightningReflexesDamage,
	LightningReflexesCheckDamage,
	AccessDeniedResetDodgeCount,
	AccessDeniedAddDodge,
	AccessDeniedCheckDodgeCount,
	SwiftLikeTheWindResetDamage,
	SwiftLikeTheWindDamage,
	SwiftLikeTheWindCheckDamage,
	HastyRecruitResetTime,
	HastyRecruitAddTime,
	HastyRecruitCheckTime
}
