/*
 * VR on/off row: the saved VREnabled value picks the label and starting selection, and a click
 * passes the new selection to GameManager.ToggleVR and reloads the current level with the default
 * loading screen.
 */
using UnityEngine;

public class optionsmenu_vr : optionsmenu_base {
	
	// Unity Start
	void Start() {
		base.Start();
		textmesh.text = options[SaveManager.GetInt("VREnabled")];
		currentSelection = SaveManager.GetInt("VREnabled");
	}

	// OnMouseDown
	public override void OnMouseDown() {
		base.OnMouseDown();
		GameManager.ToggleVR(currentSelection);
		//Reload after mode change
		DebugScript.DebugConsole.Load(Application.loadedLevel, LoadingScreen.loadScreens.DEFAULT, true, 0.01f, 0f, true, string.Empty);
	}
}
