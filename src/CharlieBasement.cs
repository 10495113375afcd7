/*
 * Keeps a crouching figure at its start pose that, in the dark, may stand up at a random pathing
 * point. MoveAround is a per-frame state loop: the figure appears while the light is off and the
 * player is more than 10 units from its home position, stays while the light comes on, and returns
 * home the next time it goes off, then pauses 5 s. Touching its trigger flashes images, sends it
 * home and pushes the player away; there is no count or loss here.
 */
using System;
using System.Collections;
using UnityEngine;


public class CharlieBasement : MonoBehaviour
{
	private void Start()
	{
		Game.audioEngine.charliebreathing.Play(1f, base.gameObject, string.Empty, 500f, false);
		this.anim = base.GetComponent<Animator>();
		// Disabled so OnGUI draws nothing until an encounter.
		base.enabled = false;
		this.anim.SetBool("Crouching", true);
		// Start pose saved; every return goes back to it.
		this.rotation = base.transform.rotation;
		this.position = base.transform.position;
		base.StartCoroutine(this.LookAtPlayer());
		base.StartCoroutine(this.MoveAround());
	}

	private IEnumerator MoveAround()
	{
		Transform player = Game.player.transform;
		bool present = false;
		bool disable = false;
		for (;;)
		{
			// Random.value above 0.98 gives about a 2% chance on each frame that meets the other
			// conditions.
			if (!this.lightOnOff.light.enabled && Vector3.Distance(this.position, player.position) > 10f && UnityEngine.Random.value > 0.98f && !present)
			{
				int randomIndex = UnityEngine.Random.Range(0, this.pathingPoints.childCount);
				int i = 0;
				// Enumerating a Transform walks its children, so counting picks the randomIndex-th
				// child; with 4 children, index 2 picks the third.
				foreach (Transform t in this.pathingPoints)
				{
					if (i == randomIndex)
					{
						this.anim.applyRootMotion = true;
						this.anim.SetBool("Crouching", false);
						base.transform.position = t.position;
						// Forward axis points along the line from the player to the figure.
						base.transform.rotation = Quaternion.LookRotation(base.transform.position - player.position);
						present = true;
					}
					i++;
				}
			}
			else if (this.lightOnOff.light.enabled && present && !disable)
			{
				// Light coming on while the figure is out arms the return, which happens on the
				// next dark frame.
				disable = true;
			}
			else if (!this.lightOnOff.light.enabled && present && disable)
			{
				// Back to crouching at the saved pose, clearing both flags.
				this.anim.applyRootMotion = false;
				this.anim.SetBool("Crouching", true);
				base.transform.position = this.position;
				base.transform.rotation = this.rotation;
				disable = false;
				present = false;
				yield return new WaitForSeconds(5f);
			}
			yield return null;
		}
	}

	private IEnumerator LookAtPlayer()
	{
		for (;;)
		{
			if (this.anim != null)
			{
				this.anim.SetLookAtPosition(Game.player.transform.position);
				this.anim.SetLookAtWeight(1f);
			}
			yield return null;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject == Game.player)
		{
			if (this.anim != null)
			{
				this.anim.SetBool("Attacking", true);
			}
			Game.audioEngine.charlieattack.Play(1f, base.gameObject, "Charlie", 500f, true);
			this.Encounter();
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject == Game.player && this.anim != null)
		{
			this.anim.SetBool("Attacking", false);
		}
	}

	private void Encounter()
	{
		base.StartCoroutine(this.InitialEncounterLogic());
	}

	private IEnumerator InitialEncounterLogic()
	{
		yield return new WaitForSeconds(0.25f);
		Game.glitch.GlitchEffect(0.2f, 500f);
		base.enabled = true;
		Game.camscript.DoEarthQuake(0.6f, 0.5f, 0.5f, 2f, 2f);
		yield return new WaitForSeconds(0.25f);
		if (this.anim != null)
		{
			this.anim.applyRootMotion = false;
			this.anim.SetBool("Crouching", true);
			this.anim.SetBool("Attacking", false);
		}
		// Taken before the reset, so the push below is from where the figure stood, not its home.
		Vector3 figure = base.transform.position;
		base.transform.position = this.position;
		base.transform.rotation = this.rotation;
		yield return null;
		base.enabled = false;
		// Pushes the player away from where the figure stood, a normalized direction scaled to a third.
		Game.mover.AddForce((Game.player.transform.position - figure).normalized / 3f);
	}

	private void OnGUI()
	{
		int index;
		do
		{
			index = UnityEngine.Random.Range(0, this.ScaryImages.Length);
		}
		while (index == this.lastimage && this.ScaryImages.Length > 1);
		this.lastimage = index;
		this.show = this.ScaryImages[index];
		StereoGUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.show, ScaleMode.StretchToFill, true, 0f);
	}

	public Texture[] ScaryImages;

	public Transform pathingPoints;

	public Light lightOnOff;

	private int lastimage;

	private Texture show;

	private Animator anim;

	private Vector3 position;

	private Quaternion rotation;
}
