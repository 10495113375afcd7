using UnityEngine;

public static class Leaderboard {

	// Set while a leaderboard fetch is under way; the gamepad ignores scrolling meanwhile.
	public static bool isBusy;

	// Key suffix of the current difficulty: "Easy", "" or "Hard".
	public static string difficulty {
		get { return GameManager.GetDifficulty(); }
	}
}
