/// <summary>
/// Obstacle paths: Jump is 10, Slide 11 and Slide_jump 12.
/// </summary>
public enum EPathObstacle {
	Jump = 10,
	Slide,
	Slide_jump
}
