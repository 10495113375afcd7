using UnityEngine;

/// <summary>
/// A menu tab: hover shows the hoverer texture and exit puts the reverted one back.
/// </summary>
public class tab_base : menu_base {

	public Texture hoverer;
	public Texture reverted;

	// Precompute
	protected void Awake() {
		hoverer = Resources.Load("Textures/Menu/tabover", typeof(Texture)) as Texture;
		reverted = renderer.material.GetTexture("_MainTex");
	}

	// OnMouseOver
	public override void OnMouseOver() {
		renderer.material.SetTexture("_MainTex", hoverer);
		hovered = true;
	}

	// OnMouseExit
	public override void OnMouseExit() {
		renderer.material.SetTexture("_MainTex", reverted);
		hovered = false;
	}
}
