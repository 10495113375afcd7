using UnityEngine;

/// <summary>
/// Which levels the player has come back from into the flashback level since the main menu.
/// </summary>
public static class FlashbackManager {

	public static bool charlieLevelCompleted;
	public static bool kateLevelCompleted;
	public static bool homesteadLevelCompleted;
	static int lastLevel = -1;

	// Called at every level start. A flag is set when the flashback level is reached from the
	// level it names (leaving that level for it means finishing it) and kept until the main menu.
	public static void Clear() {
		bool flashback = Application.loadedLevel == GameManager.lvl_flashback;
		bool menu = Application.loadedLevel == GameManager.lvl_mainMenu;
		charlieLevelCompleted = !menu && (charlieLevelCompleted || flashback && lastLevel == GameManager.lvl_charlie);
		kateLevelCompleted = !menu && (kateLevelCompleted || flashback && lastLevel == GameManager.lvl_kate);
		homesteadLevelCompleted = !menu && (homesteadLevelCompleted || flashback && lastLevel == GameManager.lvl_homestead);
		lastLevel = Application.loadedLevel;
	}
}
