using UnityEngine;

/// <summary>
/// Trigger that slams the door shut behind the player and arms the house chase; it fires once.
/// </summary>
public class HomeSteadSlamDoor2 : MonoBehaviour
{
	public GameObject door;
	public float closedDegrees;
	public GameObject houseChaseTriggerToSetActive;

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject != Game.player) return;
		iTween.RotateTo(door, iTween.Hash("y", closedDegrees, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutBounce));
		Game.audioEngine.doorSlam.Play(1f, door);
		houseChaseTriggerToSetActive.SetActive(true);
		collider.enabled = false;
	}
}
