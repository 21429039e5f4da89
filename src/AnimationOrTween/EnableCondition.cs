/*
 * Two-value enable choice, and DoNothing is the zero default.
 */
namespace AnimationOrTween {
	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
