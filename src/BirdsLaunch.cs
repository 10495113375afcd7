/*
 * On player entry, a coin-flip roll may reveal the birds, raise them by height over one second and
 * play crows, once at most.
 */
using UnityEngine;

public class BirdsLaunch : MonoBehaviour
{
	public GameObject Birds;
	public float height = 50;

	private bool triggered;
	void OnTriggerEnter(Collider triggerer)
	{
		if (triggerer.gameObject == Game.player.gameObject && Random.value > .5f && !triggered)
		{
			triggered = true;
			Birds.SetActive(true);
			iTween.MoveTo(Birds, Birds.transform.position+new Vector3(0, height, 0), 1f);
			Game.audioEngine.crows.Play(1, Birds);
		}
	}
}
