/*
 * Pause menu quit button that asks for confirmation; only Yes runs QuitManager.Quit, and No has no
 * callback.
 */
using UnityEngine;

public class pausemenu_exit : pausemenu_base {

	// OnMouseDown
	public override void OnMouseDown() {
		GlobalMessagePopup.DisplayMessage("Are you sure you want to quit?\nQuitting will result in this level's progress being unsaved.", "Yes", "No", QuitManager.Quit, null);
	}
}
