/*
 * Twice a second casts a ray toward the player up to 35 units; on first hitting FPS, plays a sting
 * and removes this component.
 */
using UnityEngine;

public class IntroStinger : MonoBehaviour
{
	private Vector3 pos;
	private Vector3 ppos;
	
	void Start()
	{
		pos = transform.position;
		InvokeRepeating("PlayStinger", .5f, .5f);
	}

	void PlayStinger()
	{
		ppos = Game.player.transform.position;
		var hit = new RaycastHit();
		if(Physics.Raycast(pos, ppos - pos, out hit, 35))
		{
			if(hit.collider.name == "FPS")
			{
				Game.audioEngine.whatisthis.Play();
				Destroy(this);
			}
		}
	}
}
