/*
 * On the player entering this trigger, flips each listed object's active state, then destroys
 * itself.
 */
using UnityEngine;

public class EnableGameObject : MonoBehaviour
{
	public GameObject[] gameObjects;

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject == Game.player)
		{
			foreach (GameObject go in gameObjects)
			{
				go.SetActive(!go.activeInHierarchy);
			}
			Destroy(gameObject);
		}
	}
}
