/*
 * Retry screen button that returns to the main menu after a short glitch effect, reusing the pause
 * menu hover handling.
 */
using UnityEngine;

public class retrymenu_quit : pausemenu_base {

	// Precompute
	void Awake() {
		base.Awake();
		// Replaces the pause hover texture that base.Awake loaded.
		mouseovertex = Resources.Load("Textures/Menu/retrymenuover") as Texture2D;
	}
	
	// OnMouseDown
	public override void OnMouseDown() {
		base.OnMouseExit();
		Game.glitch.GlitchEffect(0.16f, 100f);
		// The delay matches the 0.16 second glitch, and Invoke finds Quit by name, so renaming the
		// method breaks it.
		Invoke("Quit", 0.16f);
	}

	private void Quit() { Game.Load(GameManager.lvl_mainMenu, LoadingScreen.loadScreens.DEFAULT, true, 0.01f, 0f, true, string.Empty); }
}
