/// <summary>
/// Side-view path pieces, numbered 30 to 37 from SideViewSlide.
/// </summary>
public enum EPathSideView {
	SideViewSlide = 30,
	SideViewJump,
	SideViewStraight,
	SideViewCurveUp,
	SideViewCurveDown,
	SideViewCurveLeft,
	SideViewCurveRight,
	SideViewHole
}
