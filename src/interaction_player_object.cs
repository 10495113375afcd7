using UnityEngine;

/// <summary>
/// Something the player can look at and click. While highlighted its material takes the highlight
/// colour; a click calls PlayerClicked, which by default raises _ObjectClicked.
/// </summary>
public class interaction_player_object : BaseScript
{
	public Color cObjectiveColor = new Color(1f, 0.8f, 0.3f, 1f);
	public Color cStoryColor = new Color(0.6f, 0.8f, 1f, 1f);
	public Color cInteractableColor = new Color(0.6f, 1f, 0.6f, 1f);
	public Color cHighlightColor = new Color(0.6f, 1f, 0.6f, 1f);
	public bool bHighlightable = true;

	public delegate void ObjectClickedEvent(bool pbClicked);
	public ObjectClickedEvent _ObjectClicked;

	private Renderer rend;
	private Color cBaseColor;
	private bool highlighted;

	protected void Start()
	{
		rend = GetComponentInChildren<Renderer>();
	}

	/// <summary>
	/// Tints the renderer while on and gives back the colour it had before.
	/// </summary>
	public void Highlight(bool on)
	{
		if (rend == null) return;
		if (on && !highlighted) cBaseColor = rend.material.color;
		else if (!on && highlighted) rend.material.color = cBaseColor;
		highlighted = on;
		if (on) rend.material.color = cHighlightColor;
	}

	public virtual void PlayerClicked()
	{
		if (_ObjectClicked != null) _ObjectClicked(true);
	}
}
