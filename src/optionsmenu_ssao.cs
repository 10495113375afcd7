/*
 * SSAO row: the saved SSAO integer indexes options for the label and starting selection, and each
 * click saves the selection back.
 */
using UnityEngine;

public class optionsmenu_ssao : optionsmenu_base {
	
	// Unity Start
	void Start() {
		base.Start();
		textmesh.text = options[SaveManager.GetInt("SSAO")];
		currentSelection = SaveManager.GetInt("SSAO");
	}

	// OnMouseDown
	public override void OnMouseDown() {
		base.OnMouseDown();
		SaveManager.SetInt("SSAO", currentSelection);
	}
}
