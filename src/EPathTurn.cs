/// <summary>
/// Turn and split pieces, numbered 20 to 23 from TurnLeft.
/// </summary>
public enum EPathTurn {
	TurnLeft = 20,
	TurnRight,
	Split,
	Split_big
}
