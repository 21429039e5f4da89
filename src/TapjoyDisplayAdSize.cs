/*
 * Each ad size carries a System.ComponentModel DescriptionAttribute holding its pixel text, read
 * through reflection; the members themselves are 0 to 2.
 */
using System.ComponentModel;

public enum TapjoyDisplayAdSize {
	[Description("320x50")]
	SIZE_320X50,
	[Description("640x100")]
	SIZE_640X100,
	[Description("768x90")]
	SIZE_768X90
}
