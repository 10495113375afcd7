using UnityEngine;

public static class AchievementManager {

	// Unlocks the achievement on Steam; display also shows it and stores the stats.
	public static void SetAchievement(string id, bool display) {
		SteamStatsManager.SetAchievement(id, display);
	}
}
