/// <summary>
/// Free-fall path pieces, numbered 40 to 45 from FreeFallRockDown.
/// </summary>
public enum EPathFreeFall {
	FreeFallRockDown = 40,
	FreeFallRockFree,
	FreeFallRockLeft,
	FreeFallRockRight,
	FreeFallRockUp,
	FreeFallRockDoor
}
