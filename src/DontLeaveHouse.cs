using UnityEngine;

/// <summary>
/// While enabled, warns the player once when they go outside.
/// </summary>
public class DontLeaveHouse : MonoBehaviour
{
	void Update()
	{
		if (Game.ambiance.outside && !ObjectiveManager.playedOutsideWarn)
		{
			ObjectiveManager.playedOutsideWarn = true;
			Game.gamegui.InitializeGUI("outsidewarn", 4f, GUIManager.displayanimations.FADEINOUT, 1);
		}
	}
}
