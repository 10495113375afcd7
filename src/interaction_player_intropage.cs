using UnityEngine;

/// <summary>
/// The page found at the start of a level; clicked is set once the player has picked it up.
/// </summary>
public class interaction_player_intropage : interaction_player_readable
{
	[HideInInspector] public bool clicked;

	public override void StartDisplay()
	{
		clicked = true;
		base.StartDisplay();
	}
}
