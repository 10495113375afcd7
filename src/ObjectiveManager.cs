using UnityEngine;

/// <summary>
/// The player's current objective. Each objective has a GUI message of its own name in lower
/// case, and the same name followed by "instruct" for the message with its instructions.
/// </summary>
public static class ObjectiveManager {

	public enum objectives { EXPLORE, FINDCLUES, FINDPAGES, ACTIVATEGENERATORS, SECUREHOUSE, FINDKATE, FINDKATESHORT, ESCAPE, CHARLIE, HOMESTEADCLUES, FINDGASCANISTER }

	public static objectives objective;
	// Set once the instructions have been shown; level setup clears it.
	public static bool hideInstruct;
	// Whether the warning about going outside has played; level setup clears it.
	public static bool playedOutsideWarn;

	public static void SetObjective(objectives newObjective, bool instructions) {
		objective = newObjective;
		string message = objective.ToString().ToLower();
		if (instructions && !hideInstruct) {
			hideInstruct = true;
			message += "instruct";
		}
		if (Debug.isDebugBuild) Debug.Log("Objective: " + message);
		Game.gamegui.InitializeGUI(message, 4f, GUIManager.displayanimations.FADEINOUT, 1);
	}
}
