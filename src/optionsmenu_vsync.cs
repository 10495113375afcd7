/*
 * Vertical sync row with three choices stored as 0 OFF, 1 60FPS and 2 30FPS; the saved index sets
 * label and selection, and each click saves it.
 */
using UnityEngine;

public class optionsmenu_vsync : optionsmenu_base {

	// Unity Start
	void Start() {
		base.Start();
		options = new string[] {"OFF", "60FPS", "30FPS"};
		textmesh.text = options[SaveManager.GetInt("VSync")];
		currentSelection = SaveManager.GetInt("VSync");
	}
	
	// OnMouseDown
	public override void OnMouseDown() {
		base.OnMouseDown();
		SaveManager.SetInt("VSync", currentSelection);
	}
}
