/*
 * Flags whether the object named "FPS" is inside this trigger: the flag is set on entry and
 * cleared on exit.
 */
using UnityEngine;

public class interaction_player_doorhelper : MonoBehaviour
{
	public bool bisActive;
	public bool bFrontSide = true;



    void OnTriggerEnter(Collider other) {
		
		if(other.name == "FPS") bisActive = true;
	
	}

	void OnTriggerExit(Collider other) {
	
		if(other.name == "FPS") bisActive = false;
	
	}


}
