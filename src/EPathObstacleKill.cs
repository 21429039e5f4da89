/// <summary>
/// Lethal obstacle path pieces, numbered 90 to 95 from SideHole_Left.
/// </summary>
public enum EPathObstacleKill {
	SideHole_Left = 90,
	SideHole_Right,
	Hole,
	Platform_A,
	Platform_B,
	Platform_C
}
