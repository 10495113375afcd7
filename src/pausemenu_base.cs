/*
 * Shared hover look for pause menu buttons: an idle texture at 30% alpha and a fully opaque hover
 * texture. The hovered flag makes sure each swap happens only when the hover state actually
 * changes.
 */
using UnityEngine;

public class pausemenu_base : menu_base {

	protected void Awake() { mouseovertex = Resources.Load("Textures/Menu/pausemenuover") as Texture2D; }

	// Unity Start
	protected void Start() {
		menuManager = Game.intro.GetComponent<menu_manager>();
		// Whatever texture the material starts with becomes the one restored on mouse exit.
		mouseexittex = (Texture2D) renderer.material.mainTexture;
		renderer.material.color = new Color(1f, 1f, 1f, 0.3f);
	}
	
	// OnMouseOver
	public override void OnMouseOver() {
		if(!hovered) {
			renderer.material.mainTexture = mouseovertex;
			renderer.material.color = new Color(1f, 1f, 1f);
			hovered = true;
		}
	}
	
	// OnMouseExit
	public override void OnMouseExit() {
		if(hovered) {
			renderer.material.mainTexture = mouseexittex;
			renderer.material.color = new Color(1f, 1f, 1f, 0.3f);
			hovered = false;
		}
	}
}
