/*
 * Pauses or resumes the game: both ways stop the left and right vibration motors, then freezing
 * pauses all audio and sets the time scale to a near-zero 0.0001, while unfreezing unpauses audio
 * and restores a time scale of 1. When a controls object exists and reports itself paused, nothing
 * changes.
 */
using UnityEngine;

public static class FreezeManager
{
	public static void Freeze(bool toggle)
	{
		if (toggle)
		{
			if (Game.controls != null)
			{
				if (!Game.controls.isPaused())
				{
					HapticsManager.StopVibration(HapticsManager.Vibration_Motors.Left_Right);
					AudioListener.pause = true;
					Time.timeScale = 0.0001f;
				}
			}
			else
			{
				HapticsManager.StopVibration(HapticsManager.Vibration_Motors.Left_Right);
				AudioListener.pause = true;
				Time.timeScale = 0.0001f;
			}
		}
		else
		{
			if (Game.controls != null)
			{
				if (!Game.controls.isPaused())
				{
					HapticsManager.StopVibration(HapticsManager.Vibration_Motors.Left_Right);
					AudioListener.pause = false;
					Time.timeScale = 1f;
				}
			}
			else
			{
				HapticsManager.StopVibration(HapticsManager.Vibration_Motors.Left_Right);
				AudioListener.pause = false;
				Time.timeScale = 1f;
			}
		}
	}
}
