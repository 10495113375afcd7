/*
 * Unlocks from the save entry keyed by lvl_mountains as text; clicks load it with the MOUNTAINS
 * loading screen unless loading.
 */
using UnityEngine;

public class stagemenu_final : stagemenu_base {

	// Unity Awake
	void Awake() {
		isEnabled = false;
		if(BaseScript.IntToBool(SaveManager.GetInt(GameManager.lvl_mountains.ToString()))) { isEnabled = true; }
	}

	// OnMouseDown
	public override void OnMouseDown() {
		if(GameManager.loading) { return; }
		Load(GameManager.lvl_mountains, LoadingScreen.loadScreens.MOUNTAINS);
	}
}
