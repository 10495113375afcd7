using UnityEngine;

/// <summary>
/// Shows one named on-screen message (art from Textures/GUI/) for a time.
/// </summary>
public class GUIManager : MonoBehaviour {

	public enum displayanimations { NONE, FADEINOUT }

	/// <summary>
	/// The message shown, empty when none.
	/// </summary>
	public string message = string.Empty;
	public float alpha;

	private Texture2D texture;
	private displayanimations anim;
	private float seconds;
	private float timer;
	private int depth;

	// Shows the message for seconds; layer is its GUI depth (lower draws on top)
	public void InitializeGUI(string gui, float seconds, displayanimations animation, int layer) {
		message = gui;
		texture = Resources.Load("Textures/GUI/" + gui) as Texture2D;
		this.seconds = seconds;
		anim = animation;
		depth = layer;
		timer = 0f;
		alpha = (animation == displayanimations.NONE) ? 1f : 0f;
	}

	// Clears the message
	public void Reset() {
		message = string.Empty;
		texture = null;
		alpha = 0f;
	}

	// Unity Update
	void Update() {
		if(message == string.Empty) { return; }
		timer += Time.deltaTime;
		if(timer >= seconds) { Reset(); return; }
		// Fades in over the first half and out over the second.
		if(anim == displayanimations.FADEINOUT) { alpha = Mathf.PingPong(timer * 2f / seconds, 1f); }
	}

	// Unity OnGUI
	void OnGUI() {
		if(texture == null) { return; }
		GUI.depth = depth;
		GUI.color = new Color(1f, 1f, 1f, alpha);
		StereoGUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), texture, ScaleMode.ScaleToFit, true, 0f);
	}
}
