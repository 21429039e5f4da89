/*
 * Signed play direction: Reverse is -1, Forward is 1, and Toggle sits at zero between them.
 */
namespace AnimationOrTween {
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
