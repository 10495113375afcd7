/*
 * Switches ambience when the FPS object crosses the trigger: entry plays factorybass and marks
 * inside; exit plays outsidewind at the wind volume and marks outside unless fire is set.
 */
using UnityEngine;
using System.Collections;

public class InsideOutside : MonoBehaviour
{
	private AmbientScript ambiance;
	private ClipContainer outsidewind;
	private ClipContainer insidewind;
	public float faderate = 0.01f;
	
	void OnEnable()
	{
		StartCoroutine(Init());
	}
	
	IEnumerator Init()
	{
		// Caching waits one frame; until then the null checks make trigger events do nothing.
		yield return null;
		outsidewind = Game.audioEngine.outsidewind;
		insidewind = Game.audioEngine.factorybass;
		ambiance = GameObject.Find("FPS/AmbientSounds").GetComponent<AmbientScript>();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.name == "FPS" && insidewind != null)
		{
			insidewind.Play(1);
			ambiance.outside = false;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.name == "FPS" && outsidewind != null)
		{
			outsidewind.Play(ambiance.windvolume);
			if (!ambiance.fire)
			{
				ambiance.outside = true;
			}
		}
	}
}
