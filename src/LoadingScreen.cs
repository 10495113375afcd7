using UnityEngine;
using System.Collections;

/// <summary>
/// Covers the screen while a level loads. Each scene has its own Loader (Setup and IntroScript make
/// one), so the load settings are static and the next scene's Loader fades the cover out again.
/// </summary>
public class LoadingScreen : MonoBehaviour {

	public enum loadScreens { DEFAULT, BLACK, WHITE, FOREST, MOUNTAINS }

	public GUIStyle guistyle = new GUIStyle();
	/// <summary>
	/// Cleared while a load runs, it holds the load (and hides the cover) until Load is called again.
	/// </summary>
	public bool loading;
	public float alphaFadeValue;

	private static loadScreens screen;
	private static float fadeSpeed = 0.01f;
	private static bool fadeVolume;
	private static string tip = string.Empty;

	private Texture2D texture;
	private bool fadingOut;

	// Unity Awake
	void Awake() {
		texture = ScreenTexture(screen);
		// A load that ended the last scene is finished here: the cover starts full and fades out.
		if(GameManager.loading) {
			alphaFadeValue = 1f;
			StartCoroutine(FadeOut());
		}
	}

	// Fades the cover in, then loads the level
	public void Load(int index, loadScreens loadScreen, bool fadeVolume, float fadeSpeed, float delay, bool showTip, string customTip) {
		// A chapter left for the next level records its time; a retry or a quit to the menu does not.
		if(index != Application.loadedLevel && index != GameManager.lvl_mainMenu) { GameManager.UpdateTimes(); }
		screen = loadScreen;
		LoadingScreen.fadeSpeed = fadeSpeed;
		LoadingScreen.fadeVolume = fadeVolume;
		texture = ScreenTexture(loadScreen);
		if(!string.IsNullOrEmpty(customTip)) { tip = customTip; }
		else if(showTip) { tip = TipsManager.GetRandomTip(); }
		else { tip = string.Empty; }
		loading = true;
		GameManager.loading = true;
		StopAllCoroutines();
		fadingOut = false;
		StartCoroutine(FadeIn(index, delay));
	}

	private IEnumerator FadeIn(int index, float delay) {
		while(alphaFadeValue < 1f || !loading) {
			if(loading) {
				alphaFadeValue = Mathf.Min(alphaFadeValue + fadeSpeed, 1f);
				if(fadeVolume) { AudioListener.volume = Mathf.Max(AudioListener.volume - fadeSpeed, 0f); }
			}
			yield return null;
		}
		yield return new WaitForSeconds(delay);
		Application.LoadLevel(index);
	}

	private IEnumerator FadeOut() {
		fadingOut = true;
		while(alphaFadeValue > 0f) {
			alphaFadeValue = Mathf.Max(alphaFadeValue - fadeSpeed, 0f);
			if(fadeVolume) { AudioListener.volume = SaveManager.GetFloat("Volume") * (1f - alphaFadeValue); }
			yield return null;
		}
		fadingOut = false;
		GameManager.loading = false;
	}

	private static Texture2D ScreenTexture(loadScreens loadScreen) {
		switch(loadScreen) {
			case loadScreens.BLACK: return TextureBuilder.CreateBlackTexture();
			case loadScreens.WHITE: return TextureBuilder.CreateWhiteTexture();
			default: return Resources.Load("Textures/Loading/" + loadScreen.ToString().ToLower()) as Texture2D;
		}
	}

	// Unity OnGUI
	void OnGUI() {
		if(alphaFadeValue <= 0f || (!loading && !fadingOut)) { return; }
		// Drawn over every other GUI.
		GUI.depth = -2;
		GUI.color = new Color(1f, 1f, 1f, alphaFadeValue);
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), texture);
		if(tip != string.Empty) { GUI.Label(new Rect(Screen.width * 0.2f, Screen.height * 0.8f, Screen.width * 0.6f, Screen.height * 0.15f), tip, guistyle); }
	}
}
