using UnityEngine;

/// <summary>
/// Keeps its object at the player's position.
/// </summary>
public class follow : MonoBehaviour
{
	void Update()
	{
		transform.position = Game.player.transform.position;
	}
}
