/*
 * Loads the credits scene when the player enters this trigger.
 */
using UnityEngine;

public class EpilogueEnd : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject == Game.player)
		{
			Application.LoadLevel(GameManager.lvl_credits);
		}
	}
}
