/*
 * Intro-screen stage button driven by CreepyPastaStates.menustate: state 0 disables it and shows
 * the locked texture, state 1 shows the poster. Clicking in state 1 starts loading the house
 * level, runs StopLoading and advances the state, so later clicks fall through the switch.
 * StopLoading watches the loading screen's fade and halts the load once the screen is nearly
 * opaque. It then turns off both cameras, shows the crp_findyou GUI message and finally loads the
 * house level again.
 */
using UnityEngine;
using System;
using System.Collections;

public class crp_stagemenu_base : stagemenu_base {

	protected Camera guicam;
	protected Camera maincam;
	protected GUIManager gui;

	public Texture missingboyposter;

	// Unity Start
	void Start() {
		guicam = GameObject.Find("GUICam").camera;
		maincam = GameObject.Find("Intro").camera;
		gui = GameObject.Find("GUITextCam").GetComponent<GUIManager>();
		loader = GameObject.Find("Loader").GetComponent<LoadingScreen>();
		switch(CreepyPastaStates.menustate) {
			case 0:
				isEnabled = false;
				transform.renderer.material.SetTexture("_MainTex", Resources.Load("Textures/Menu/stagemenulocked") as Texture2D); //lock stage menu
				break;
			case 1:
				// Offset and scale are reset so the whole poster texture is shown, not a tiled
				// part of it.
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
				renderer.material.SetTextureScale("_MainTex", new Vector2(1, 1));
				transform.renderer.material.SetTexture("_MainTex", missingboyposter);
				break;
		}
	}

	// OnMouseOver
	public override void OnMouseOver() {}

	// OnMouseExit
	public override void OnMouseExit() {}

	// OnMouseDown
	public override void OnMouseDown() {
		if(GameManager.loading) { return; }
		switch(CreepyPastaStates.menustate) {
			case 1:
				base.OnMouseExit();
				loader.Load(CreepyPastaStates.lvl_house, LoadingScreen.loadScreens.BLACK, true, 0.01f, 0f, true, string.Empty);
				StartCoroutine(StopLoading());
				CreepyPastaStates.menustate++;
				break;
		}
	}

	// Stops loading level until player has "found you"
	private IEnumerator StopLoading() {
		while(true) {
			// Polls once per frame and acts only after the fade alpha passes 0.9, when the screen
			// is almost black.
			if(loader.alphaFadeValue > 0.9f) {
				loader.loading = false;
				guicam.enabled = false;
				maincam.enabled = false;
				// Integer Random.Range excludes its maximum, so this waits 1 or 2 seconds and the
				// later wait is 4 or 5 seconds.
				yield return new WaitForSeconds(UnityEngine.Random.Range(1,3));
				gui.InitializeGUI("crp_findyou", 3f, GUIManager.displayanimations.FADEINOUT, 1);
				yield return new WaitForSeconds(UnityEngine.Random.Range(4,6));
				loader.Load(CreepyPastaStates.lvl_house, LoadingScreen.loadScreens.BLACK, true, 0.01f, 0f, true, string.Empty);
				// Ends this endless loop, along with any other coroutine on this behaviour, once
				// the second Load is issued.
				StopAllCoroutines();
			}
			yield return null;
		}
	}
}
