/// <summary>
/// Split-path pieces, numbered 50 to 55 from SplitPathStraight.
/// </summary>
public enum EPathSplit {
	SplitPathStraight = 50,
	SplitPathTurnLeft,
	SplitPathTurnRight,
	SplitPathJump,
	SplitPathSlide,
	SplitPathHole
}
