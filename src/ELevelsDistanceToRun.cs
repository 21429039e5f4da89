/// <summary>
/// Integer distances per level, using ELevels names but not ELevels values. Chapters 1 and 3 share
/// identical numbers, so ToString on 4040 cannot tell eChapter1Level1 from eChapter3Level1.
/// </summary>
public enum ELevelsDistanceToRun {
	eChapter1Level1 = 4040,
	eChapter1Level2 = 2640,
	eChapter1Level3 = 4280,
	eChapter1Level4 = 4660,
	eChapter2Level1 = 2040,
	eChapter2Level2 = 2600,
	eChapter2Level3 = 2695,
	eChapter2Level4 = 3040,
	eChapter3Level1 = 4040,
	eChapter3Level2 = 2640,
	eChapter3Level3 = 4280,
	eChapter3Level4 = 4660,
	eChapter4Level1 = 2950,
	eChapter4Level2 = 2870,
	eChapter4Level3 = 3240,
	eChapter4Level4 = 3350,
	eChapter5Level1 = 2180,
	eChapter5Level2 = 3510,
	eChapter5Level3 = 5285,
	eChapter5Level4 = 4490,
	eTutorialLevel = 1538
}
