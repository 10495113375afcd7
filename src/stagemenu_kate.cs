using UnityEngine;

public class stagemenu_kate : stagemenu_base {

	// Unity Awake
	void Awake() {
		isEnabled = false;
		// The save key "8" matches the loaded level index.
		if(BaseScript.IntToBool(SaveManager.GetInt(8.ToString()))) { isEnabled = true; }
	}

	// OnMouseDown
	public override void OnMouseDown() {
		if(GameManager.loading) { return; }
		Load(8);
	}
}
