/*
 * Unlocks from the save entry keyed by lvl_kate as text; clicks load that level unless a load is
 * already running.
 */
using UnityEngine;

public class stagemenu_kate : stagemenu_base {

	// Unity Awake
	void Awake() {
		isEnabled = false;
		if(BaseScript.IntToBool(SaveManager.GetInt(GameManager.lvl_kate.ToString()))) { isEnabled = true; }
	}

	// OnMouseDown
	public override void OnMouseDown() {
		if(GameManager.loading) { return; }
		Load(GameManager.lvl_kate);
	}
}
