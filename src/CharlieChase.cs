/*
 * Makes the figure path to the player and end the game on contact. ChasePlayer starts a loop that
 * re-targets the player every 0.1 s; within 2.5 units it starts Encounter and stops looping, and
 * Encounter stops the pathing, shows full-screen images through OnGUI and then reports the loss.
 */
using System;
using System.Collections;
using UnityEngine;


public class CharlieChase : MonoBehaviour
{
	private void Start()
	{
		this.nav = base.GetComponent<GenericPathingController>();
		this.anim = base.GetComponent<Animator>();
		// Starts disabled so OnGUI draws nothing until Encounter enables it.
		base.enabled = false;
	}

	public void ChasePlayer()
	{
		base.StartCoroutine(this.ChasePlayerOverTime());
	}

	private IEnumerator ChasePlayerOverTime()
	{
		this.anim.SetBool("Running", true);
		Transform playerTransform = Game.player.transform;
		for (;;)
		{
			this.nav.SetDestination(playerTransform.position);
			float distanceToPlayer = Vector3.Distance(playerTransform.position, base.transform.position);
			// break ends the chase loop, so Encounter is started only once per chase.
			if (distanceToPlayer < 2.5)
			{
				base.StartCoroutine(this.Encounter());
				break;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	public IEnumerator Encounter()
	{
		this.nav.Stop();
		base.transform.rotation = Quaternion.LookRotation(Game.player.transform.position - base.transform.position);
		// Any open readables are closed before the attack shows.
		foreach (interaction_player_readable readable in UnityEngine.Object.FindObjectsOfType(typeof(interaction_player_readable)) as interaction_player_readable[])
		{
			readable.StopDisplay();
		}
		this.anim.SetBool("Attacking", true);
		Game.audioEngine.charlieattack.Play(1f, base.gameObject, "Charlie", 500f, true);
		yield return new WaitForSeconds(0.25f);
		Game.glitch.GlitchEffect(0.2f, 500f);
		base.enabled = true;
		Game.camscript.DoEarthQuake(0.6f, 0.5f, 0.5f, 2f, 2f);
		yield return new WaitForSeconds(0.25f);
		// Loss is reported half a second after contact; the component then disables itself and
		// stops all its coroutines.
		Game.endgame.PlayerLost(false, 9999);
		yield return null;
		base.enabled = false;
		base.StopAllCoroutines();
	}

	private void OnGUI()
	{
		int index;
		do
		{
			index = UnityEngine.Random.Range(0, this.ScaryImages.Length);
		}
		while (index == this.lastimage);
		this.lastimage = index;
		StereoGUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.ScaryImages[index], ScaleMode.StretchToFill, true, 0f);
	}

	public Texture[] ScaryImages;

	private GenericPathingController nav;

	private Animator anim;

	private int animSprintState;

	private int lastimage;
}
