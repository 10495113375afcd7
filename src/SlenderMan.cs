using UnityEngine;

/// <summary>
/// The forest pursuer. Once enabled it appears between the player's minrange and maxrange and walks
/// in; reaching the player catches them, which PlayerScript plays out.
/// </summary>
public class SlenderMan : MonoBehaviour
{
	public float speed = 1.5f;
	public float reach = 2f;
	public float appearDelay = 5f;
	public GameObject tentacles;
	// True between isEnabled(true) and the appearance, so the music can start before it shows.
	[HideInInspector] public bool willbeEnabled;

	public void isEnabled(bool on)
	{
		willbeEnabled = on;
		CancelInvoke("Appear");
		if (on)
		{
			Invoke("Appear", appearDelay);
		}
		else
		{
			enabled = false;
			Game.audioEngine.slenderRoam.Stop();
		}
	}

	void Appear()
	{
		willbeEnabled = false;
		float distance = Random.Range(Game.view.minrange, Game.view.maxrange);
		transform.position = Game.player.transform.position + Quaternion.Euler(0f, Random.Range(0f, 360f), 0f) * Vector3.forward * distance;
		enabled = true;
		Game.audioEngine.slenderRoam.Play(1f);
	}

	void Update()
	{
		if (Game.view.caught) return;
		Vector3 target = Game.player.transform.position;
		target.y = transform.position.y;
		transform.LookAt(target);
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		if (Vector3.Distance(transform.position, target) <= reach)
		{
			Game.view.caught = true;
			if (tentacles != null) tentacles.SetActive(true);
		}
	}

	public void TentacleFullCleanup()
	{
		if (tentacles != null) tentacles.SetActive(false);
	}
}
