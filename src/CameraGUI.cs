using UnityEngine;

/// <summary>
/// The camcorder overlay on the GUI camera.
/// </summary>
public static class CameraGUI {

	// A played-back tape shows the play sign where the record sign blinks
	public static void ChangeToPlayMode() {
		Game.guicam.transform.FindChild("GUI_Rec").renderer.material.mainTexture = Resources.Load("Textures/GUI/play") as Texture2D;
	}
}
