/// <summary>
/// Holds one member: Straight_short is 120, matching PathType.Straight_short.
/// </summary>
public enum EPathStraightshort {
	Straight_short = 120
}
