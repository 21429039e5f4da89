public enum EPathEnemy {
	/// <summary>
	/// Robot enemy paths: PathRobot is 60 and PathRobot_short follows at 61.
	/// </summary>
	PathRobot = 60,
	PathRobot_short
}
