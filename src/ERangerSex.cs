/// <summary>
/// eMale is 0 and eFemale is 1; notDefined jumps to 3, leaving 2 unused.
/// </summary>
public enum ERangerSex {
	eMale,
	eFemale,
	notDefined = 3
}
