/*
 * Two-choice shader quality row: the saved ShaderQuality value (0 LOW, 1 HIGH) sets the label and
 * starting selection, and each click stores the new selection.
 */
using UnityEngine;

public class optionsmenu_shaders : optionsmenu_base {
	
	// Unity Start
	void Start() {
		base.Start();
		options = new string[] {"LOW", "HIGH"};
		textmesh.text = options[SaveManager.GetInt("ShaderQuality")];
		currentSelection = SaveManager.GetInt("ShaderQuality");
	}

	// OnMouseDown
	public override void OnMouseDown() {
		base.OnMouseDown();
		SaveManager.SetInt("ShaderQuality", currentSelection);
	}
}
