using UnityEngine;

public class GamePadLeaderboardControl : GamePadMenuControl
{
	public optionsmenu_base ScrollUp;
	public optionsmenu_base ScrollDown;
	public menu_back_leaderboard customBack;
	/// <summary>
	/// Scrolling is ignored while the leaderboard is busy; back is not, so the player can always
	/// leave.
	/// </summary>
	protected override void ForwardKey()
	{
		// Check to see if it is busy
		if(Leaderboard.isBusy) return;
		
		if(ScrollUp != null)
		{
			ScrollUp.OnMouseDown();
		}
	}
	
	protected override void BackwardKey()
	{
		// Check to see if it is busy
		if(Leaderboard.isBusy) return;
		
		if(ScrollDown != null)
		{
			ScrollDown.OnMouseDown();
		}
	}
	
	protected override void JoystickBack()
	{
		if(customBack != null)
		{
			customBack.OnMouseDown();
		}
	}
}
