/// <summary>
/// Zipline pieces, numbered 100 to 102 from Zip_Straight.
/// </summary>
public enum EPathZipline {
	Zip_Straight = 100,
	Zip_Curve_Left,
	Zip_Curve_Right
}
