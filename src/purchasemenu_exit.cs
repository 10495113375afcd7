/*
 * Quits the application on click, with no confirmation popup.
 */
using UnityEngine;

public class purchasemenu_exit : purchasemenu_base {

	// OnMouseDown
	public override void OnMouseDown() { QuitManager.Quit(); }
}
