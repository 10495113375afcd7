using UnityEngine;

/// <summary>
/// A clickable 3D menu item. A click opens the menu named by menu; hover shows mouseovertex at full
/// colour and exit restores the rest texture and colour.
/// </summary>
public class menu_base : MonoBehaviour {

	public bool isEnabled = true;
	public bool hovered;
	public Texture2D mouseovertex;
	public Texture2D mouseexittex;
	public menu_manager menuManager;
	public LoadingScreen loader;
	public menu_manager.menus menu;

	private Color exitcolor = Color.white;

	// Unity Start
	protected void Start() {
		menuManager = FindObjectOfType(typeof(menu_manager)) as menu_manager;
		loader = FindObjectOfType(typeof(LoadingScreen)) as LoadingScreen;
		mouseexittex = (Texture2D)renderer.material.mainTexture;
		exitcolor = renderer.material.color;
	}

	// OnMouseDown
	public virtual void OnMouseDown() {
		OnMouseExit();
		menuManager.SwitchMenu(menu);
	}

	// OnMouseOver
	public virtual void OnMouseOver() {
		if(!hovered) {
			exitcolor = renderer.material.color;
			// Items without a hover texture are only brightened.
			if(mouseovertex != null) { renderer.material.mainTexture = mouseovertex; }
			renderer.material.color = Color.white;
			hovered = true;
		}
	}

	// OnMouseExit
	public virtual void OnMouseExit() {
		if(hovered) {
			renderer.material.mainTexture = mouseexittex;
			renderer.material.color = exitcolor;
			hovered = false;
		}
	}
}
