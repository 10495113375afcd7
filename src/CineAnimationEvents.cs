/*
 * Relays animation events: a short flicker of the light named GirlLight, camera glitches of random
 * strength, and transition steps forwarded to KateSetup on the game logic object.
 */
using System;
using UnityEngine;


public class CineAnimationEvents : MonoBehaviour
{
	private void Awake()
	{
		this.transition = Game.gamelogic.GetComponent<KateSetup>();
		this.girllightflicker = GameObject.Find("GirlLight").GetComponent<light_effects_flicker>();
	}

	public void EnableFlickerLight()
	{
		this.girllightflicker.enabled = true;
		// After 0.4 s the flicker stops and the light's intensity is set back to 1.
		base.Invoke("DisableFlickerLight", 0.4f);
	}

	private void DisableFlickerLight()
	{
		this.girllightflicker.light.intensity = 1f;
		this.girllightflicker.enabled = false;
	}

	public void FlickerSubtle()
	{
		Game.glitch.GlitchEffect(0.1f, UnityEngine.Random.Range(0f, 15f));
	}

	public void FlickerCam()
	{
		Game.glitch.GlitchEffect(0.2f, UnityEngine.Random.Range(25f, 55f));
	}

	public void GrabCam()
	{
		this.transition.Transition();
	}

	public void FinishTransition()
	{
		this.transition.FinishTransition();
	}

	private KateSetup transition;

	private light_effects_flicker girllightflicker;
}
