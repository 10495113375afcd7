/*
 * Unlocks from the save entry keyed by lvl_forest as text; clicks load it with the FOREST loading
 * screen unless loading.
 */
using UnityEngine;

public class stagemenu_forest : stagemenu_base {

	// Unity Awake
	void Awake() {
		isEnabled = false;
		if(BaseScript.IntToBool(SaveManager.GetInt(GameManager.lvl_forest.ToString()))) { isEnabled = true; }
	}

	// OnMouseDown
	public override void OnMouseDown() {
		if(GameManager.loading) { return; }
		Load(GameManager.lvl_forest, LoadingScreen.loadScreens.FOREST);
	}
}
