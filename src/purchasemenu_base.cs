/*
 * Base for purchase menu buttons: the hover texture comes from mouseOver, and the starting
 * texture, shown at 80% alpha, is kept for mouse exit.
 */
using UnityEngine;

public class purchasemenu_base : menu_base {

	public Texture2D mouseOver;

	// Precompute
	protected void Awake() { mouseovertex = mouseOver; }

	// Sets the textures up
	protected void Start() {
		mouseexittex = (Texture2D)renderer.material.mainTexture;
		renderer.material.color = new Color(1f, 1f, 1f, 0.8f);
	}
}
