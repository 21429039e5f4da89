/// <summary>
/// Store item kinds, numbered 0 to 4 from Consumable.
/// </summary>
public enum EStoreElementType {
	Consumable,
	Upgrade,
	Unlock,
	Premium,
	GemsPack
}
