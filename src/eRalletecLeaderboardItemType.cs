/// <summary>
/// MaxScore is 0, and leaderboardCount, at 1, equals the number of members before it.
/// </summary>
public enum eRalletecLeaderboardItemType {
	MaxScore,
	leaderboardCount
}
