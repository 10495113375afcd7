// Stand-in for the Steam wrapper's leaderboard entry: the leaderboard row shared by the game's
// leaderboard screen (name, score, isPlayer, isFriend) and the Steam wrapper (User, Rank, score).
using ManagedSteam.SteamTypes;

public struct LeaderboardEntry
{
	public string name;
	public int score;
	public bool isPlayer;
	public bool isFriend;
	public SteamID User;
	public int Rank;
}
