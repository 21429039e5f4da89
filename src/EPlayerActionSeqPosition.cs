/// <summary>
/// Three positions numbered 0 to 2, with eBackward at zero.
/// </summary>
public enum EPlayerActionSeqPosition {
	eBackward,
	eCenter,
	eForward
}
