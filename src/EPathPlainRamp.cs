/// <summary>
/// Ramp path pieces: Straight_up is 80 and Straight_down is 81.
/// </summary>
public enum EPathPlainRamp {
	Straight_up = 80,
	Straight_down
}
