/// <summary>
/// Three difficulty steps, numbered 0 to 2 from Easy.
/// </summary>
public enum ELevelDifficulty {
	Easy,
	Normal,
	Hard
}
