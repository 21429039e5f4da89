/// <summary>
/// Two game modes, where Story is zero, the default value.
/// </summary>
public enum EGameMode {
	Story,
	Endless
}
