/// <summary>
/// Path categories numbered 0 to 13, then explicit Enemy_short 20, Plain_short 30 and None 31.
/// </summary>
public enum EPathCategory {
	Plain,
	Obstacle,
	Turn,
	Enemy,
	SplitPath,
	ActionSequence,
	Freefall,
	Sideview,
	End,
	SpecialPlain,
	ObstacleKill,
	PlainRamp,
	Zipline,
	WallRun,
	Enemy_short = 20,
	Plain_short = 30,
	None = 31
}
