/// <summary>
/// Ranks in rising order from eRecruit at 0 to ePrimeCommander at 8.
/// </summary>
public enum ERangerRanks {
	eRecruit,
	eCadet,
	eRanger1,
	eSergeant,
	eLieutenant,
	eCaptain,
	eColonel,
	eGeneral,
	ePrimeCommander
}
