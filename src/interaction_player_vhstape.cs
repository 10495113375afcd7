/*
 * A tape pickup that slams the door behind the player on every click, then gives KateTape unless
 * the player already holds HomesteadTape.
 */
using UnityEngine;

public class interaction_player_vhstape : interaction_player_object
{
	private void Start()
	{
		base.Start();
		
		cHighlightColor = cObjectiveColor;
	}
	
	public override void PlayerClicked()
	{
		CloseDoorBehindPlayer();

		if (inventory_player_manager.HasItem("HomesteadTape"))
		{
			Game.gamegui.InitializeGUI("twotapes", 3f, GUIManager.displayanimations.FADEINOUT,1);
		}
		else
		{
			audioEngine.genericpickupsound.Play(1f, null, string.Empty, 500f, false);
			inventory_player_manager.AddItem("KateTape");
			gamegui.InitializeGUI("katetape", 3f, GUIManager.displayanimations.FADEINOUT, 1);
			
			// Moving to the origin takes the pickup out of reach.
			transform.position = Vector3.zero;
		}
	}
	
	public static void CloseDoorBehindPlayer()
	{
		//Slam door behind you
		Transform from = GameObject.Find("MetalWall_Door_Close").transform;
		Transform to = GameObject.Find("MetalWall_Door_Closed").transform;
		// Copying the marker's pose snaps the door shut in one frame, with no animation.
		from.rotation = to.rotation;
		from.position = to.position;
	}
}
