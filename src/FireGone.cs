using UnityEngine;

public class FireGone : MonoBehaviour
{
	public GameObject fire;
	
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject == Game.player)
		{
			// Hides this trigger object and the fire.
			gameObject.SetActive(false);
			fire.SetActive(false);
		}
	}
}
