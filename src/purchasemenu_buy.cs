/*
 * Purchase button whose click returns at once when running in the editor.
 */
using UnityEngine;

public class purchasemenu_buy : purchasemenu_base {

	// OnMouseDown
	public override void OnMouseDown() {
		if(Application.isEditor) { return; }
	}
}
