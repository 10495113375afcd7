using UnityEngine;

/// <summary>
/// Which level the player has just come back from into the flashback level.
/// </summary>
public static class FlashbackManager {

	public static bool charlieLevelCompleted;
	public static bool kateLevelCompleted;
	public static bool homesteadLevelCompleted;
	static int lastLevel = -1;

	// Called at every level start. The flags hold only in the flashback level, set when it is
	// reached from the level they name (leaving those levels for it means finishing them).
	public static void Clear() {
		bool flashback = Application.loadedLevel == GameManager.lvl_flashback;
		charlieLevelCompleted = flashback && (charlieLevelCompleted || lastLevel == GameManager.lvl_charlie);
		kateLevelCompleted = flashback && (kateLevelCompleted || lastLevel == GameManager.lvl_kate);
		homesteadLevelCompleted = flashback && (homesteadLevelCompleted || lastLevel == GameManager.lvl_homestead);
		lastLevel = Application.loadedLevel;
	}
}
