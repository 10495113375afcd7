/*
 * Turns a TV into a level loader: a click with a tape in the inventory blanks the view, uses up
 * the tape and loads that tape's level; otherwise a message asks for a tape.
 */
using UnityEngine;

public class interaction_player_tv : interaction_player_object
{	
	private void OnEnable()
	{
		cHighlightColor = cObjectiveColor;
		_ObjectClicked = OnObjectClicked;
	}
	
	private void OnObjectClicked( bool pbClicked )
	{
		if (pbClicked && bHighlightable)
		{
			//If the player has the tape, take it outta his inventory and load him up
			if (inventory_player_manager.HasItem("KateTape"))
			{
				Game.guicam.SetActive( false );				
				CameraManager.GetCurrentCamera(Game.wepcam).SetActive( false );
				CameraManager.SetCameraCullingMask(Game.cam.camera, 0, CameraClearFlags.SolidColor);

				// Clearing bHighlightable stops further clicks from starting a second load; the
				// cameras above clear to a solid colour with no layers drawn while the level
				// loads.
				bHighlightable = false;
				inventory_player_manager.RemoveAllOfItem("KateTape");
				audioEngine.vhstape.Play(1f, startgame.loadercache.gameObject, string.Empty, 500f, false);
				Load(GameManager.lvl_kate, LoadingScreen.loadScreens.MOUNTAINS, true, 0.1f, 2.1f, true, string.Empty);
			}
			else if (inventory_player_manager.HasItem("HomesteadTape"))
			{
				Game.guicam.SetActive( false );				
				CameraManager.GetCurrentCamera(Game.wepcam).SetActive( false );
				CameraManager.SetCameraCullingMask(Game.cam.camera, 0, CameraClearFlags.SolidColor);

				bHighlightable = false;
				inventory_player_manager.RemoveAllOfItem("HomesteadTape");
				audioEngine.vhstape.Play(1f, startgame.loadercache.gameObject, string.Empty, 500f, false);
				Load(GameManager.lvl_homestead, LoadingScreen.loadScreens.MOUNTAINS, true, 0.1f, 2.1f, true, string.Empty);
			}
			else
			{
				gamegui.InitializeGUI("needtape", 3f, GUIManager.displayanimations.FADEINOUT, 1);
			}
		}
	}
}
