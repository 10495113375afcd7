/*
 * Resumes play by telling the controls to unpause.
 */
using UnityEngine;

public class pausemenu_return : pausemenu_base {

	// OnMouseDown
	public override void OnMouseDown() {
		Game.controls.TogglePauseGame(false);
	}
}
