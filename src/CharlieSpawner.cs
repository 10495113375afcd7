/*
 * The first player entry shows charlie, fades tainted2 out and then stops tainted, and schedules a
 * scream unless the intro page was clicked.
 */
using UnityEngine;
using System.Collections;

public class CharlieSpawner : MonoBehaviour
{
	public GameObject charlie;
	public interaction_player_intropage page;

	private bool isActive;

	void OnTriggerEnter(Collider other)
	{
		if (isActive)
			return;
		if (other.gameObject == Game.player)
		{
			isActive=true;
			if(!page.clicked)
				Invoke("Scream", Random.Range(2, 7));
			charlie.SetActive(true);
			StartCoroutine(FadeAudio());
		}
	}

	private IEnumerator FadeAudio()
	{
		while (Game.audioEngine.tainted2.Volume() != 0)
		{
			Game.audioEngine.tainted2.Volume(Mathf.Clamp01(Game.audioEngine.tainted2.Volume()-.01f));
			yield return null;
		}
		Game.audioEngine.tainted.Stop();
	}

	private void Scream()
	{
		Game.audioEngine.girlScream.Play(1, charlie);
	}
}
