/// <summary>
/// Profile constants held as enum values: eMaxHealth is 2, eInitialJewels is 3.
/// </summary>
public enum EPlayerProfileConstants {
	eMaxHealth = 2,
	eInitialJewels = 3
}
