/*
 * Clears its hover look, then switches the menu manager to the gameplay options.
 */
using UnityEngine;

public class pausemenu_options : pausemenu_base {

	// OnMouseDown
	public override void OnMouseDown() {
		base.OnMouseExit();
		menuManager.SwitchMenu(menu_manager.menus.OPTIONS_GAMEPLAY);
	}
}
