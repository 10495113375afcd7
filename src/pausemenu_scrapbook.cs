/*
 * Clears its hover look, then opens the scrapbook extras menu.
 */
using UnityEngine;

public class pausemenu_scrapbook : pausemenu_base {

	// OnMouseDown
	public override void OnMouseDown() {
		base.OnMouseExit();
		menuManager.SwitchMenu(menu_manager.menus.EXTRAS_SCRAPBOOK);
	}
}
