using UnityEngine;

/// <summary>
/// Retry screen button that marks a retry in GameManager and reloads the current level once a 0.16
/// second glitch has played.
/// </summary>
public class retrymenu_retry : pausemenu_base {

	// Precompute
	void Awake() {
		base.Awake();
		mouseovertex = Resources.Load("Textures/Menu/retrymenuover") as Texture2D;
	}

	// OnMouseDown
	public override void OnMouseDown() {
		// Forcing hovered to true makes base.OnMouseExit restore the idle texture even if no hover
		// was registered.
		hovered = true;
		base.OnMouseExit();
		// Only a zero retry value is raised to 1; any other value is left as it is.
		if(GameManager.retry == 0) { GameManager.retry = 1; }
		Game.glitch.GlitchEffect(0.16f, 100f);
		Invoke("DelayedLoad", 0.16f);
	}

	private void DelayedLoad() { Game.Load(Application.loadedLevel, LoadingScreen.loadScreens.DEFAULT, true, 0.01f, 0f, true, string.Empty); }
}
