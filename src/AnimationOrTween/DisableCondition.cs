/*
 * Signed disable choice that matches Direction's signs, with DoNotDisable at zero.
 */
namespace AnimationOrTween {
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
