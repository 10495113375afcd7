using UnityEngine;

/// <summary>
/// A page of the classic page hunt: as a page, and the first page taken wakes the monster.
/// </summary>
public class interaction_player_classicpage : interaction_player_page
{
	public override void PlayerClicked()
	{
		if (bHighlightable && slender != null && !slender.enabled) slender.isEnabled(true);
		base.PlayerClicked();
	}
}
