/// <summary>
/// Two return origins for the store, numbered 0 and 1.
/// </summary>
public enum INGAMESTOREBack {
	fromEnventory,
	fromSecondchance
}
