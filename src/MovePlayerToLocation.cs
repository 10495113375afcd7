/*
 * Editor-only helper: when StartFromEditorCamera is ticked, it moves the player 5 units above
 * whatever the current camera looks at within 1000 units. Outside the editor it disables itself on
 * the first update.
 */
using UnityEngine;

public class MovePlayerToLocation : MonoBehaviour {
	public bool StartFromEditorCamera = false;

	void Update () {
		if(!Application.isEditor) {
			enabled = false;
			return;
		}
		
		if(StartFromEditorCamera) {
			Camera currCam = Camera.current;
			if(currCam != null) {
				Transform camTrans=currCam.transform;

				RaycastHit hit = new RaycastHit();
				if (Physics.Raycast(camTrans.position, camTrans.forward, out hit, 1000.0f)) {
					Game.player.transform.position = hit.point + new Vector3(0, 5, 0);
				}
				// The flag is cleared even when the ray hits nothing, so each tick of the flag
				// gets one attempt.
				StartFromEditorCamera = false;
			}
		}		
	}
}
