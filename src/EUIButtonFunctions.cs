/// <summary>
/// Button actions numbered 0 to 16, where None is zero and playTutorial is last.
/// </summary>
public enum EUIButtonFunctions {
	None,
	LoadLevel,
	LoadLevelWithoutLoading,
	Resume,
	Pause,
	Quit,
	PlayHaven,
	Close,
	Inventory,
	UseSecondChance,
	CancelSecondChance,
	SaveFlush,
	StorePopUpPurchaseOk,
	CloseTallyItemProgressionPopUp,
	AcceptFTUEStore,
	CancelFTUEStore,
	playTutorial
}
