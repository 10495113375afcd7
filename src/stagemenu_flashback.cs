using UnityEngine;

public class stagemenu_flashback : stagemenu_base {

	// Unity Awake
	void Awake() {
		isEnabled = false;
		// The save key "16" matches the loaded level index.
		if(BaseScript.IntToBool(SaveManager.GetInt(16.ToString()))) { isEnabled = true; }
	}

	// OnMouseDown
	public override void OnMouseDown() {
		if(GameManager.loading) { return; }
		Load(16);
	}
}
