/*
 * While its renderer is visible, checks twice a second for a clear ray to the player within 7
 * units, then plays the scrapbook sting and removes this component.
 */
using UnityEngine;

public class ScrapbookStinger : MonoBehaviour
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
		if(renderer.isVisible)
		{
			ppos = Game.player.transform.position;
			var hit = new RaycastHit();
			if(Physics.Raycast(pos, ppos - pos, out hit, 7))
			{
				if(hit.collider.name == "FPS")
				{
					Game.audioEngine.ascrapbook.Play();
					Destroy(this);
				}
			}
		}
	}
}
