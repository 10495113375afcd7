using UnityEngine;

/// <summary>
/// The scene's debug console.
/// </summary>
public class DebugScript : BaseScript {

	public static DebugScript DebugConsole;
	// Makes the scrapbook show every collectable.
	public static bool unlockscrapbook;

	// In player builds an enabled console turns the Steam stat calls off.
	public bool debugEnabled;

	void Awake() {
		DebugConsole = this;
	}
}
