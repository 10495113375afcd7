/*
 * Unlocks from the CompletedGame save entry; clicks load lvl_forest2 with default settings unless
 * already loading.
 */
using UnityEngine;

public class stagemenu_retro : stagemenu_base {

	// Unity Awake
	void Awake() {
		isEnabled = false;
		if(BaseScript.IntToBool(SaveManager.GetInt("CompletedGame"))) { isEnabled = true; }
	}

	// OnMouseDown
	public override void OnMouseDown() {
		if(GameManager.loading) { return; }
		Load(GameManager.lvl_forest2);
	}
}
