/// <summary>
/// Level identifiers, where eNoLevel takes 0 so story levels start at 1. A chapter level is
/// (chapter−1)×4+level, so eChapter2Level3 is 7. Marathon levels follow at 21 to 25, and
/// eTutorialLevel is 26.
/// </summary>
public enum ELevels {
	eNoLevel,
	eChapter1Level1,
	eChapter1Level2,
	eChapter1Level3,
	eChapter1Level4,
	eChapter2Level1,
	eChapter2Level2,
	eChapter2Level3,
	eChapter2Level4,
	eChapter3Level1,
	eChapter3Level2,
	eChapter3Level3,
	eChapter3Level4,
	eChapter4Level1,
	eChapter4Level2,
	eChapter4Level3,
	eChapter4Level4,
	eChapter5Level1,
	eChapter5Level2,
	eChapter5Level3,
	eChapter5Level4,
	eMarathonChapter1,
	eMarathonChapter2,
	eMarathonChapter3,
	eMarathonChapter4,
	eMarathonChapter5,
	eTutorialLevel
}
