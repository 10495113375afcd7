/*
 * Pause menu button that asks for confirmation, then on Yes loads the main menu level with the
 * default loading screen.
 */
using UnityEngine;

public class pausemenu_mainmenu : pausemenu_base {

	// OnMouseDown
	public override void OnMouseDown() {
		GlobalMessagePopup.DisplayMessage("Are you sure you want to exit to the main menu?\nProgress for this level will not be saved.", "Yes", "No", LoadMainMenu, null);
	}

	private void LoadMainMenu() { Game.Load(GameManager.lvl_mainMenu, LoadingScreen.loadScreens.DEFAULT, true, 0.01f, 0f, true, string.Empty); }
}
