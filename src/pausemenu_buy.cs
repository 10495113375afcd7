/*
 * Pause menu buy button that deactivates itself when the full version is licensed; clicks return
 * at once in the editor.
 */
using UnityEngine;

public class pausemenu_buy : pausemenu_base {

	// Precompute
	void Awake() {
		base.Awake();
		if(LicenseManager.IsFullVersion()) {
			this.gameObject.SetActive(false);
		}
	}

	// OnMouseDown
	public override void OnMouseDown() {
		if(Application.isEditor) { return; }
	}
}
