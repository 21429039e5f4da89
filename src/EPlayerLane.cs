/// <summary>
/// Lanes numbered 0 to 4, where eLeftLane, not eCenterLane, is zero.
/// </summary>
public enum EPlayerLane {
	eLeftLane,
	eCenterLane,
	eRightLane,
	eSplitLeft,
	eSplitRight
}
