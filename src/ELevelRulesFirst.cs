/// <summary>
/// Holds only MustHaveAfter, at zero, the same value as in ELevelRulesType.
/// </summary>
public enum ELevelRulesFirst {
	MustHaveAfter
}
