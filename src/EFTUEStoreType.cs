/// <summary>
/// Holds one explicit value: eNoFTUE is 99.
/// </summary>
public enum EFTUEStoreType {
	eNoFTUE = 99
}
