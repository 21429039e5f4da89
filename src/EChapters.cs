/// <summary>
/// Five chapters, numbered from zero, so Chapter1 is 0.
/// </summary>
public enum EChapters {
	Chapter1,
	Chapter2,
	Chapter3,
	Chapter4,
	Chapter5
}
