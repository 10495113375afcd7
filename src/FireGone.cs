using UnityEngine;

public class FireGone : MonoBehaviour
{
	public GameObject fire;
	
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject == Game.player)
		{
			// Hides this trigger object itself; the fire field is not touched here.
			gameObject.SetActive(false);
		}
	}
}
