using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Shows named on-screen messages (art from Textures/GUI/), each for its own time.
/// </summary>
public class GUIManager : MonoBehaviour {

	public enum displayanimations { NONE, FADEINOUT }

	// A message given: its art, animation, time to show and time shown, depth and alpha.
	public class Shown {
		public Texture2D texture;
		public displayanimations anim;
		public float seconds, timer, alpha;
		public int depth;
	}

	/// <summary>
	/// The last message given, empty once none is showing.
	/// </summary>
	public string message = string.Empty;
	public List<Shown> shown = new List<Shown>();

	// Shows the message for seconds beside those already showing; layer is its GUI depth (lower draws on top)
	public void InitializeGUI(string gui, float seconds, displayanimations animation, int layer) {
		message = gui;
		shown.Add(new Shown { texture = Resources.Load("Textures/GUI/" + gui) as Texture2D, anim = animation, seconds = seconds, depth = layer, alpha = (animation == displayanimations.NONE) ? 1f : 0f });
	}

	// Clears the messages
	public void Reset() {
		message = string.Empty;
		shown.Clear();
	}

	// Unity Update
	void Update() {
		foreach(Shown s in shown.ToArray()) {
			s.timer += Time.deltaTime;
			if(s.timer >= s.seconds) { shown.Remove(s); continue; }
			// Fades in over the first half and out over the second.
			if(s.anim == displayanimations.FADEINOUT) { s.alpha = Mathf.PingPong(s.timer * 2f / s.seconds, 1f); }
		}
		if(shown.Count == 0) { message = string.Empty; }
	}

	// Unity OnGUI
	void OnGUI() {
		// The deepest first, so that lower depths draw on top.
		foreach(Shown s in shown.OrderByDescending(m => m.depth)) {
			if(s.texture == null) { continue; }
			GUI.depth = s.depth;
			GUI.color = new Color(1f, 1f, 1f, s.alpha);
			StereoGUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), s.texture, ScaleMode.ScaleToFit, true, 0f);
		}
	}
}
