/// <summary>
/// Player commands numbered 0 to 13, where eNone is last, not zero.
/// </summary>
public enum EPlayerCommand {
	eTurnRight,
	eTurnLeft,
	eMoveRight,
	eMoveLeft,
	eJump,
	eSlideDown,
	eAttack,
	eMoveForward,
	eMoveBackward,
	eMoveSplitRight,
	eMoveSplitLeft,
	eWallRunLeft,
	eWallRunRight,
	eNone
}
