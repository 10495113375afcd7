/*
 * Unlocks from the save entry keyed by lvl_flashback as text; clicks load that level unless a load
 * is already running.
 */
using UnityEngine;

public class stagemenu_flashback : stagemenu_base {

	// Unity Awake
	void Awake() {
		isEnabled = false;
		if(BaseScript.IntToBool(SaveManager.GetInt(GameManager.lvl_flashback.ToString()))) { isEnabled = true; }
	}

	// OnMouseDown
	public override void OnMouseDown() {
		if(GameManager.loading) { return; }
		Load(GameManager.lvl_flashback);
	}
}
