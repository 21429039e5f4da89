/// <summary>
/// Straight takes Plain's value, zero, so CurveLeft is 1 and CurveRight is 2.
/// </summary>
public enum EPathPlain {
	Straight = (int)EPathCategory.Plain,
	CurveLeft,
	CurveRight
}
