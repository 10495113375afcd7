/*
 * On click, finds the scene's LoadingScreen and loads build index 2 with default settings.
 */
using UnityEngine;

public class purchasemenu_return : purchasemenu_base {

	// OnMouseDown
	public override void OnMouseDown() {
		loader = FindObjectOfType(typeof(LoadingScreen)) as LoadingScreen;
		loader.Load(2, LoadingScreen.loadScreens.DEFAULT, true, 0.01f, 0f, true, string.Empty);
	}
}
