/*
 * When the player enters, plays a door slam, marks the door barricaded and swings it to y 259 with
 * a bounce over one second. It then disables this trigger and plays the corrupted sound.
 */
using UnityEngine;

public class End : MonoBehaviour
{
	public GameObject door;
	
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject == Game.player)
		{
			Game.audioEngine.doorSlam.Play(1, door, string.Empty, 500, false);
			
			door.GetComponent<interaction_player_clickdoor>().bIsBarricaded = true;
			
			iTween.RotateTo(door, iTween.Hash("y", 259, "ignoretimescale", true,
											  "time", 1,
											  "easetype", iTween.EaseType.easeOutBounce));
			
			collider.enabled = false;
			
			Game.audioEngine.corrupted.Play(1, null, string.Empty, 500, false);
		}
	}
}
