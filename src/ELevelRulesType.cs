/// <summary>
/// Level rule kinds, numbered 0 to 3 from MustHaveAfter.
/// </summary>
public enum ELevelRulesType {
	MustHaveAfter,
	SpecialCatAfter,
	SplitPathMustHaveAfter,
	SpeedRule
}
