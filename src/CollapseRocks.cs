/*
 * Runs a one-time collapse sequence when the player enters this trigger. Start hides the tower
 * fire light and the barricade and finds three FirePoints emitters by name. The coroutine then
 * spreads the scene changes over successive frames: it hides the TV objects, spawns fire, shows
 * the barricade, and starts the fire ambiance and an earthquake. EnterBuilding later looks for the
 * PlayWithTime component added to the player here and calls its Destroy method.
 */
using UnityEngine;
using System.Collections;

public class CollapseRocks : MonoBehaviour
{
	public GameObject TV, TVShack, towerfirelight;
	
	private FirePoints firepoints1, firepoints2, firepoints3;
	private GameObject barricade;
	private bool triggered;
	
	private void Start()
	{
		towerfirelight.SetActive(false);
		
		firepoints1 = GameObject.Find("Fire Emitter Large").GetComponent<FirePoints>();
		firepoints2 = GameObject.Find("Fire Emitter Medium").GetComponent<FirePoints>();
		firepoints3 = GameObject.Find("Fire Emitter Small").GetComponent<FirePoints>();
		
		barricade = GameObject.Find("Barricade");
		barricade.SetActive(false);
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if (other.collider.gameObject == Game.player)
		{
			// The flag stops a second entry from starting the sequence again before the coroutine
			// disables the collider at its end.
			if (!triggered)
			{
				triggered = true;
				StartCoroutine(SpawnAndDestroy());
			}
		}
	}
	
	private IEnumerator SpawnAndDestroy()
	{
		TV.SetActive(false);
		
		// Each yield null pushes the next step to the following frame, so the work is spread
		// across six frames instead of one.
		yield return null;
		TVShack.SetActive(false);
		
		yield return null;
		Game.player.AddComponent<PlayWithTime>();
		towerfirelight.SetActive(true);
		
		yield return null;
		firepoints1.SpawnFire();
		firepoints2.SpawnFire();
		firepoints3.SpawnFire();
		
		yield return null;
		barricade.SetActive(true);
		
		yield return null;
		Game.ambiance.fire = true;
		Game.ambiance.PlaySound();
		
		Game.camscript.DoEarthQuake(0.05f, 0.1f, 3, 0.25f, 0.25f);
		Game.audioEngine.earthQuake.Play(1);
		
		collider.enabled = false;
	}
}
