/// <summary>
/// Lane group identifiers, numbered from zero with ELaneGroupRoot first.
/// </summary>
public enum ELaneGroup {
	ELaneGroupRoot,
	ElaneGroupRight,
	ElaneGroupLeft,
	ELaneGroupSecond,
	ELaneGroupThird,
	ELaneGroupTurnRight,
	ELaneGroupTurnLeft,
	ELaneGroupSplitLeft,
	ELaneGroupSplitRight
}
