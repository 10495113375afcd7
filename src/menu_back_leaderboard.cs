using UnityEngine;

/// <summary>
/// Leaves the leaderboard for the menu it was opened from.
/// </summary>
public class menu_back_leaderboard : menu_base {

	// OnMouseDown
	public override void OnMouseDown() {
		OnMouseExit();
		menuManager.SwitchMenu(menuManager.lastMenu);
	}
}
