/// <summary>
/// Combines all path pieces into one enum. Members set from the category enums keep the two in
/// step, so Jump is EPathObstacle.Jump, 10. Members without a value count up from the one before.
/// Split_big is 23, so SideViewStart is 24 and SideViewEnd 25. FreeFallStart is 38, FreeFallEnd 46,
/// SplitPathStart 47, SplitPathEnd 56, End 57, BossEnd 58. Also Platform_Start is 96, Zip_End 99,
/// and None 121, unlike EPathCategory.None at 31.
/// </summary>
public enum PathType {
	Straight = (int)EPathPlain.Straight,
	CurveLeft,
	CurveRight,
	Jump = (int)EPathObstacle.Jump,
	Slide,
	Slide_jump,
	TurnLeft = (int)EPathTurn.TurnLeft,
	TurnRight,
	Split,
	Split_big,
	SideViewStart,
	SideViewEnd,
	SideViewSlide = (int)EPathSideView.SideViewSlide,
	SideViewJump,
	SideViewStraight,
	SideViewCurveUp,
	SideViewCurveDown,
	SideViewCurveLeft,
	SideViewCurveRight,
	SideViewHole,
	FreeFallStart,
	FreeFallRockDown = (int)EPathFreeFall.FreeFallRockDown,
	FreeFallRockFree,
	FreeFallRockLeft,
	FreeFallRockRight,
	FreeFallRockUp,
	FreeFallRockDoor,
	FreeFallEnd,
	SplitPathStart,
	SplitPathStraight = (int)EPathSplit.SplitPathStraight,
	SplitPathTurnLeft,
	SplitPathTurnRight,
	SplitPathJump,
	SplitPathSlide,
	SplitPathHole,
	SplitPathEnd,
	End,
	BossEnd,
	PathRobot = (int)EPathEnemy.PathRobot,
	PathRobot_short,
	ActionSequenceStart = 70,
	ActionSequenceEnd,
	SpecialPlain_A,
	SpecialPlain_B,
	SpecialPlain_C,
	SpecialPlain_D,
	SpecialPlain_E,
	Straight_up = (int)EPathPlainRamp.Straight_up,
	Straight_down,
	SideHole_Left = (int)EPathObstacleKill.SideHole_Left,
	SideHole_Right,
	Hole,
	Platform_A,
	Platform_B,
	Platform_C,
	Platform_Start,
	Platform_End,
	Zip_Start,
	Zip_End,
	Zip_Straight = (int)EPathZipline.Zip_Straight,
	Zip_Curve_Left,
	Zip_Curve_Right,
	WallRunLeft = (int)EPathWallRun.WallRunLeft,
	WallRunRight,
	Straight_short = (int)EPathStraightshort.Straight_short,
	None
}
