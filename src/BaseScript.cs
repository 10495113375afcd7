using UnityEngine;

/// <summary>
/// Base of the game's scripts: the shared scene references are Game's statics, filled by Game.Awake.
/// </summary>
public class BaseScript : Game {

	// Instance form of Game.Load, so subclasses can call base.Load.
	public new void Load(int index, LoadingScreen.loadScreens loadScreen = LoadingScreen.loadScreens.DEFAULT, bool fadeVolume = true, float fadeSpeed = 0.01f, float delay = 0, bool showTip = true, string customTip = "") {
		Game.Load(index, loadScreen, fadeVolume, fadeSpeed, delay, showTip, customTip);
	}
}
