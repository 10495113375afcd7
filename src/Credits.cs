/*
 * Every delay seconds, while the player is within activationDistance, shows the next of credits1
 * to credits6, optionally starting music; after all six, the repeating call stops.
 */
using UnityEngine;

public class Credits : MonoBehaviour
{
	public float delay = 6;
	public float activationDistance;
	public float currentDistance;
	public bool triggerMusic;

	private Transform playerTransform;
	private Vector3 thisPosition;
	private int i = 1;
	
	void Start()
	{
		playerTransform = Game.player.transform;
		// Cached once, so moving this object later does not move the activation point.
		thisPosition = transform.position;
		InvokeRepeating("DisplayCredits", 0, delay);
	}
	void DisplayCredits()
	{
		currentDistance = Vector3.Distance(playerTransform.position, thisPosition);
		if(i <= 6 && currentDistance < activationDistance)
		{
			if(triggerMusic && !Game.audioEngine.nofriendsmusic.isPlaying())
				Game.audioEngine.nofriendsmusic.Play();
			Game.gamegui.InitializeGUI("credits"+(i), 4, GUIManager.displayanimations.FADEINOUT, 1);
			i+=1;
		}
		else if(i > 6)
		{
			CancelInvoke();
		}
	}
}
