/// <summary>
/// Copies four EPathCategory values, 5, 6, 7 and 12, so casts between the two enums keep their
/// meaning.
/// </summary>
public enum EPathSpecialCategory {
	ActionSequence = (int)EPathCategory.ActionSequence,
	Freefall = (int)EPathCategory.Freefall,
	Sideview = (int)EPathCategory.Sideview,
	Zipline = (int)EPathCategory.Zipline
}
