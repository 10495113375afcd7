/*
 * Base for stage select buttons: a stage works only when isEnabled holds and the full version is
 * licensed. Locked stages show the locked texture and ignore hover, exit and Load.
 */
using UnityEngine;

public class stagemenu_base : menu_base {

	// Unity Start
	void Start() {
		// Subclass Awake methods set isEnabled from save data, and Start runs after Awake, so this
		// license check overrides that unlock.
		if(!LicenseManager.IsFullVersion()) { isEnabled = false; }
		if(isEnabled) {
			base.Start();
			mouseovertex = Resources.Load("Textures/Menu/stagemenuover") as Texture2D;
		} else { transform.renderer.material.SetTexture("_MainTex", Resources.Load("Textures/Menu/stagemenulocked") as Texture2D); }
	}

	// OnMouseOver
	public override void OnMouseOver() {
		if(isEnabled) {
			renderer.material.mainTexture = mouseovertex;
			renderer.material.color = Color.white;
			hovered = true;
		}
	}
	
	// OnMouseExit
	public override void OnMouseExit() { if(isEnabled) { base.OnMouseExit(); } }

	// Loads the level
	protected void Load(int i, LoadingScreen.loadScreens loadScreen = LoadingScreen.loadScreens.DEFAULT, bool fadeVolume = true, float fadeSpeed = 0.01f, float delay = 0, bool displayTip = true)
		{ if(isEnabled) { loader.Load(i, loadScreen, fadeVolume, fadeSpeed, delay, displayTip, string.Empty); } }
}
