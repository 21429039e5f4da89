/// <summary>
/// Spline root kinds, numbered 0 to 10, with eNoSpline as zero.
/// </summary>
public enum EPathSplineType {
	eNoSpline,
	eMainRoot,
	eSplineRoot,
	eRightRoot,
	eLeftRoot,
	eRightExtraRoot,
	eLeftExtraRoot,
	eBonusSplineRoot,
	eBonusSplineExtra,
	eLaneLeftRoot,
	eLaneRightRoot
}
