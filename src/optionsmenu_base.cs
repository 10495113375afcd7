using UnityEngine;

/// <summary>
/// A setting that cycles through options: a click steps currentSelection by dir (true forward),
/// wrapping at both ends, and shows it in textmesh. The "Hoverer" beside the items marks the one
/// under the mouse; reverse tells the gamepad to step the other way.
/// </summary>
public class optionsmenu_base : menu_base {

	public string[] options;
	public int currentSelection;
	public TextMesh textmesh;
	public GameObject hoverer;
	public bool dir = true;
	public bool reverse;

	// Unity Start
	protected void Start() {
		textmesh = GetComponentInChildren<TextMesh>();
		hoverer = transform.parent.FindChild("Hoverer").gameObject;
	}

	// OnMouseOver
	public override void OnMouseOver()
		{ hoverer.transform.localPosition = new Vector3(hoverer.transform.localPosition.x, transform.localPosition.y, hoverer.transform.localPosition.z); }

	// OnMouseDown
	public override void OnMouseDown() {
		currentSelection = (currentSelection + (dir ? 1 : -1) + options.Length) % options.Length;
		textmesh.text = options[currentSelection];
	}
}
