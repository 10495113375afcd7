/*
 * A readable that, when its display closes after being triggered, fades to black, turns off scene
 * cameras after 1.2 s (or in VR renders only layer 26), plays the attached Video and ends the fade
 * 0.2 s later.
 */
using UnityEngine;
using System.Collections;

public class IntroTransitionScript : interaction_player_readable
{	
	public void OnMouseDown()
	{
		// Clicking only starts display while triggered is false.
		if(!triggered)
			StartDisplay();
	}
	
	public override void StopDisplay()
	{
		if(triggered)
			StartCoroutine(NextLevel());
		base.StopDisplay();
	}
	
	private IEnumerator NextLevel()
	{
		CameraTransitions.FadeTo(Color.black, 0);
		yield return new WaitForSeconds(1.2f);
		// Stop rendering scene
		CameraManager.ToggleCamera(Game.crosscam.camera, false);
		CameraManager.ToggleCamera(Game.guicam.camera, false);
		CameraManager.ToggleCamera(Game.wepcam.camera, false);
		if (!GameManager.VREnabled())
		{
			CameraManager.ToggleCamera(Game.cam.camera, false);
		}
		else
		{
			CameraManager.SetCameraCullingMask(cam.camera, (1 << 26), CameraClearFlags.SolidColor);
		}
		yield return new WaitForSeconds(.2f);
		GetComponent<Video>().Play();

		yield return new WaitForSeconds(.2f);
		// Start transition in
		CameraTransitions.Stop(0);
	}
}
