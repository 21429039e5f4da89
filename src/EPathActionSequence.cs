/// <summary>
/// Holds one member, 32, the same value as EPathSideView.SideViewStraight.
/// </summary>
public enum EPathActionSequence {
	SideViewStraight = 32
}
