/*
 * Supplies leaderboard rows and forwards score and stat updates. GetScores fills scores with
 * randomly generated rows and then raises isReady synchronously, so listeners must subscribe
 * before calling it.
 */
using UnityEngine;

public static class LeaderboardManager {
	public static string currentLeaderboard;
	/// <summary>
	/// Number of rows GetScores creates.
	/// </summary>
	public static int maxRows = 100;
	
	public delegate void HasLoadedData();

	public static event HasLoadedData isReady;
	
	public static LeaderboardEntry[] scores;
	
	/// <summary>
	/// Builds maxRows unsorted rows with random names and scores from 500 to 99,999. Exactly one
	/// row is marked as the player: while none is marked yet, each row has a 50% chance, and row 0
	/// is used if all of them miss. Other rows have a 10% chance of being marked as a friend.
	/// </summary>
	public static void GetScores(string leaderboard, bool playerCentric = false, bool friendsonly = false) {
		currentLeaderboard = leaderboard;
		
		scores = new LeaderboardEntry[maxRows];
		bool foundFirst = false;
		for(int i=0;i<maxRows;i++) {
			scores[i].name = "Derp_" + Random.Range(0, 9000).ToString();
			scores[i].score = Random.Range(500, 100000);
			
			if(Random.value > 0.5f && !foundFirst) {
				foundFirst = true;
				scores[i].isPlayer = true;
				scores[i].name = "You";
			} else if(Random.value > 0.9f) {
				scores[i].isFriend = true;
				scores[i].name = "Some_Friend_" + Random.Range(0, 900).ToString();
			}
		}
		if(!foundFirst && scores.Length > 0) {
			scores[0].isPlayer = true;
			scores[0].name = "You";
		}
		
		ResultsReady();
	}

	public static void ResultsReady() {
		if(Debug.isDebugBuild) Debug.Log("LEADERBOARD: Results were obtained and passed to the view");
		if(isReady != null) isReady();
	}

	/// <summary>
	/// Forwarded only when IsFullVersion is true. The value is cast to int, so 12.9 is sent as 12,
	/// and UpdateStat truncates the same way.
	/// </summary>
	public static void UpdateLeaderBoard(string leaderboard, float value) {
		if(!LicenseManager.IsFullVersion()) {
			return;
		}
		
		SteamStatsManager.UpdateLeaderBoard(leaderboard, (int) value);
	}

	public static void UpdateStat(string stat, float val) {
		SteamStatsManager.UpdateStat(stat, (int) val, true);
	}
}
