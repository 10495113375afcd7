/*
 * Runs an escalating encounter whenever the player enters the trigger. Each entry raises a count:
 * the first two flash full-screen images, push the player away and repeat after 2 s if the player
 * is still inside, and the third either loses the game or, with endgame set, plays a scripted
 * ending. The enabled flag works as the image switch, because OnGUI only draws while the component
 * is enabled, so the coroutines toggle it. OnTriggerExit clears encountered, which stops the
 * repeat.
 */
using System;
using System.Collections;
using UnityEngine;


public class Charlie : MonoBehaviour
{
	private void Start()
	{
		// Without a parent there is no model or Animator; the anim null checks below cover that
		// case.
		if (base.transform.parent != null)
		{
			this.charliemodel = base.transform.parent.FindChild("charlie").gameObject;
			this.anim = this.charliemodel.GetComponent<Animator>();
			this.charliemodel.SetActive(false);
		}
		this.texture = TextureBuilder.CreateBlackTexture();
		// Starts disabled so nothing is drawn; Unity still sends trigger messages to disabled
		// behaviours, so OnTriggerEnter keeps working.
		base.enabled = false;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject == Game.player && !Game.view.lost)
		{
			base.transform.parent.rotation = Quaternion.LookRotation(Game.player.transform.position - base.transform.parent.position);
			if (this.anim != null)
			{
				this.anim.SetBool("Attacking", true);
			}
			this.Encounter();
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject == Game.player)
		{
			base.transform.parent.rotation = Quaternion.LookRotation(Game.player.transform.position - base.transform.parent.position);
			if (this.anim != null)
			{
				this.anim.SetBool("Attacking", false);
			}
			this.encountered = false;
		}
	}

	private void Encounter()
	{
		Game.audioEngine.charlieattack.Play(1f, base.gameObject, "Charlie", 500f, true);
		// timesEncountered is never reset here, so separate entries add up too, and the third call
		// of any kind goes to Death.
		this.timesEncountered++;
		this.encountered = true;
		Game.controller.ToggleLimp(true);
		if (this.timesEncountered <= 2)
		{
			base.StartCoroutine(this.InitialEncounterLogic());
		}
		else
		{
			base.StartCoroutine(this.Death());
		}
	}

	private IEnumerator InitialEncounterLogic()
	{
		yield return new WaitForSeconds(0.5f);
		base.enabled = true;
		Game.glitch.GlitchEffect(0.8f, 500f);
		Game.camscript.DoEarthQuake(0.6f, 0.5f, 0.5f, 2f, 2f);
		this.charliemodel.SetActive(true);
		if (this.timesEncountered == 0)
		{
			yield return new WaitForSeconds(0.04f);
		}
		else
		{
			yield return new WaitForSeconds(0.08f);
		}
		base.enabled = false;
		// Ten toggles three frames apart make the images flash for about thirty frames, ending
		// hidden.
		for (int i = 0; i < 10; i++)
		{
			yield return null;
			yield return null;
			yield return null;
			base.enabled = !base.enabled;
		}
		base.enabled = false;
		if (!this.endgame)
		{
			this.charliemodel.SetActive(false);
		}
		// Push runs along the line from this object to the player, a unit direction scaled to a
		// third.
		Game.mover.AddForce((Game.player.transform.position - base.transform.position).normalized / 3f);
		yield return new WaitForSeconds(2f);
		// Player still inside after 2 s, so the encounter repeats and the count rises.
		if (this.encountered)
		{
			this.Encounter();
		}
	}

	private IEnumerator Death()
	{
		Game.glitch.GlitchEffect(1f, 500f);
		Game.camscript.DoEarthQuake(0.1f, 0.2f, 6f, 0.5f, 0.5f);
		float seconds = 0f;
		// Roughly ten toggles, 0.1 s apart, before the outcome.
		while (seconds < 1f)
		{
			seconds += 0.1f;
			base.enabled = !base.enabled;
			yield return new WaitForSeconds(0.1f);
		}
		base.enabled = false;
		if (!this.endgame)
		{
			// retry is set before PlayerLost reports the loss.
			GameManager.retry = 2;
			Game.endgame.PlayerLost(false, 9999);
		}
		else
		{
			this.Cutoff();
		}
	}

	private void OnGUI()
	{
		int index;
		// Picks a different image from the last, where there is more than one.
		do
		{
			index = UnityEngine.Random.Range(0, this.ScaryImages.Length);
		}
		while (index == this.lastimage && this.ScaryImages.Length > 1);
		this.lastimage = index;
		// After Cutoff the black texture is drawn over the screen instead of an image.
		if (!this.gameover)
		{
			this.show = this.ScaryImages[index];
		}
		else
		{
			this.show = this.texture;
		}
		StereoGUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.show, ScaleMode.StretchToFill, true, 0f);
	}

	/// <summary>
	/// Black screen and muted audio hide the scene change that Ending performs after 3 s.
	/// </summary>
	private void Cutoff()
	{
		base.enabled = true;
		this.gameover = true;
		Game.controls.TogglePlayerControls(false);
		AudioListener.volume = 0f;
		base.StartCoroutine(this.Ending());
	}

	private IEnumerator Ending()
	{
		yield return new WaitForSeconds(3f);
		Game.controls.pauseable = false;
		this.battery.material.SetColor("_Color", new Color(1f, 0f, 0f, 1f));
		this.charliesHouse.SetActive(true);
		GameObject.Find("Enter").GetComponent<camera_effects_tween>().color3.BlendAmount = 0f;
		this.skybox.SetActive(false);
		RenderSettings.skybox = null;
		RenderSettings.fogStartDistance = 5f;
		RenderSettings.fogEndDistance = 10f;
		Game.camscript.SetAngle(75f, Game.camscript.Angle.y);
		Game.audioEngine.camfoley.Play(1f, null, string.Empty, 500f, false);
		Game.camscript.StopEarthQuake();
		// Volume comes back from the saved setting after Cutoff muted it.
		AudioListener.volume = SaveManager.GetFloat("Volume");
		Game.player.transform.position = GameObject.Find("EndSpawn").transform.position;
		Game.controls.TogglePlayerControls(true);
		base.transform.parent.GetComponent<CharliePathing>().enabled = false;
		yield return new WaitForSeconds(6f);
		yield return null;
		// Stops every AudioSource on the parent, not just one.
		foreach (AudioSource audioSource in base.transform.parent.GetComponents<AudioSource>())
		{
			if (audioSource != null)
			{
				audioSource.Stop();
			}
		}
		Game.audioEngine.creaking.Play(0.15f, null, string.Empty, 500f, false);
		yield return null;
		this.charlieBasement.SetActive(true);
		Game.audioEngine.gasp.Play(1f, null, string.Empty, 500f, false);
		Game.audioEngine.cameraon.Play(1f, null, string.Empty, 500f, false);
		// Disabling ends the black screen once the basement object is active.
		base.enabled = false;
		yield return null;
		this.radioTowerBuilding.SetActive(false);
		yield return null;
		this.radioTower.SetActive(false);
		yield return null;
		// Destroying the object also ends this coroutine.
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public Texture[] ScaryImages;

	/// <summary>
	/// Chooses in Death between a loss and the Cutoff ending.
	/// </summary>
	[NonSerialized]
	public bool endgame;

	public GameObject charliesHouse;

	public GameObject radioTowerBuilding;

	public GameObject radioTower;

	public GameObject charlieBasement;

	public GameObject skybox;

	public Renderer battery;

	[HideInInspector]
	public int timesEncountered;

	private int lastimage;

	private bool encountered;

	private bool gameover;

	private Texture2D texture;

	private Animator anim;

	private GameObject charliemodel;

	private Texture show;
}
