/*
 * Reuses the gamepad menu loop, sending left and right to the arrows and select to the view, and
 * skips input while an enabled interaction_player_readable sits on it or a child.
 */
using UnityEngine;

public class GamePadScrapbookControl : GamePadMenuControl
{
	public scrapbook_arrow arrowright;
	public scrapbook_arrow arrowleft;
	public scrapbook_view view;

	private interaction_player_readable Readable;
	
	protected override void LeftKey()
	{
		arrowleft.OnMouseDown();
	}
	
	protected override void RightKey()
	{
		arrowright.OnMouseDown();
	}
	
	protected override void JoystickSelect()
	{
		view.OnMouseDown();
	}

	protected override void Update()
	{
		Readable = transform.GetComponentInChildren<interaction_player_readable>();
		if (Readable != null && Readable.enabled) return;

		base.Update();
	}
}
