using UnityEngine;

/// <summary>
/// GUI drawing that also works in VR, where each eye shows one half of the screen.
/// </summary>
public static class StereoGUI {

	public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) {
		if(!GameManager.VREnabled()) {
			GUI.DrawTexture(position, image, scaleMode, alphaBlend, imageAspect);
			return;
		}
		// Once per eye: the rect squeezed into the left half, then into the right half.
		for(int eye = 0; eye < 2; eye++) {
			GUI.DrawTexture(new Rect(position.x / 2f + eye * Screen.width / 2f, position.y, position.width / 2f, position.height), image, scaleMode, alphaBlend, imageAspect);
		}
	}
}
