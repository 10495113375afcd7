/*
 * Makes a chain of findable trinkets: the one marked first starts flashing at Start, and clicking
 * one starts its nextTrinket flashing and takes itself out of play. Each flash shows the light and
 * particles for 0.1 s every 3 to 6 seconds, with a warped sound when distort is set.
 */
using UnityEngine;
using System.Collections;
public class interaction_player_trinket : interaction_player_object
{
	private ParticleEmitter particles;
	private Light light;
	
	public bool first;
	public bool distort; //Does this one cause doubling visuals when found
	public GameObject nextTrinket;
	private bool activated;
	private void Start ()
	{
		base.Start();
		
		
		light = GetComponentInChildren<Light>();
		light.enabled = false;
		particles = GetComponentInChildren<ParticleEmitter>();
		particles.maxEmission = 0;
		
		if (first)
		{
			Twinkle();
		}
	}
	
	
	private void OnEnable()
	{
		cHighlightColor = cObjectiveColor;
		
		_ObjectClicked = OnObjectClicked;
	}
	
	private void OnObjectClicked( bool pbClicked )
	{
		if (pbClicked)
		{
			if (nextTrinket != null)
			{
				nextTrinket.GetComponent<interaction_player_trinket>().Twinkle();
			}
			
			audioEngine.key.Play(1f, null, string.Empty, 500f, false);
			// Moved to the origin to take it out of play, its flashing stopped.
			StopAllCoroutines();
			light.enabled = false;
			particles.maxEmission = 0;
			transform.position = Vector3.zero;
		}
	}
	
	public void Twinkle()
	{
		// activated keeps a second call from starting a second flash loop.
		if (!activated)
		{
			StartCoroutine(TwinkleEffect());
		}
		activated = true;
	}
	
	IEnumerator TwinkleEffect()
	{
		while (true)
		{
			// Random.Range with ints excludes the top value, so the wait is 3, 4, 5 or 6 whole
			// seconds.
			yield return new WaitForSeconds(Random.Range(3, 7));
			light.enabled = true;
			particles.maxEmission = 100;

			if (distort)
			{
				audioEngine.POIWarped.Play(1f, this.gameObject, string.Empty, 500f, false);
			}
			else
			{
				audioEngine.POI.Play(1f, this.gameObject, string.Empty, 500f, false);
			}

			yield return new WaitForSeconds(0.1f);
			light.enabled = false;
			particles.maxEmission = 0;
		}
	}
}
