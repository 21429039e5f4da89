/// <summary>
/// Wall-run pieces, explicitly 110 and 111, matching the PathType values.
/// </summary>
public enum EPathWallRun {
	WallRunLeft = 110,
	WallRunRight = 111
}
