/*
 * Options row that lists each resolution the display reports and, on click, saves the width and
 * height of the chosen one.
 */
using UnityEngine;

public class optionsmenu_resolution : optionsmenu_base {

	// Unity Start
	void Start() {
		options = new string[Screen.resolutions.Length];
		
		// Builds labels such as 1920X1080 in the same order as Screen.resolutions, so
		// currentSelection indexes both arrays.
		for(int i = 0; i < (options.Length); i++) { options[i] = Screen.resolutions[i].width + "X" + Screen.resolutions[i].height; }
		
		// Runs after options is filled so the base sees the full list.
		base.Start();
		textmesh.text = SaveManager.GetInt("ScreenWidth") + "X" + SaveManager.GetInt("ScreenHeight");
	}

	// OnMouseDown
	public override void OnMouseDown() {
		base.OnMouseDown();
		SaveManager.SetInt("ScreenWidth", Screen.resolutions[currentSelection].width);
		SaveManager.SetInt("ScreenHeight", Screen.resolutions[currentSelection].height);
	}
}
