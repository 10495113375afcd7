/*
 * Darkens outdoor lighting while the player is inside and restores it on exit. Each trigger event
 * stops any running fade before starting the opposite one, so two fades never fight over the sun.
 * The first entry also sets the clue objective, swaps the car and tree for the fence and lowers
 * the trees by 54 units.
 */
using UnityEngine;
using System.Collections;

public class HouseInterior : MonoBehaviour
{
	public GameObject car;
	public GameObject tree;
	public GameObject fence;
	public GameObject trees;
	public bool enterFirstTime = true;
	private float sunshineIntensity;
	private Sunshine sunshineData;

	private Sunshine sunshine 
	{
		get
		{
			// On first access, caches the scene's original scatter intensity, which exit fades
			// restore.
			if (sunshineData == null)
			{
				sunshineData = FindObjectOfType(typeof(Sunshine)) as Sunshine;
				sunshineIntensity = sunshineData.ScatterIntensity;
			}
			return sunshineData;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject == Game.player)
		{
			StopAllCoroutines();
			StartCoroutine(FadeSunshine(true));
			if (enterFirstTime)
			{
				ObjectiveManager.SetObjective(ObjectiveManager.objectives.FINDCLUES, false);
				car.SetActive(false);
				tree.SetActive(false);
				fence.SetActive(true);
				trees.transform.position += new Vector3(0, -54, 0);
				enterFirstTime = false;
			}
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject == Game.player)
		{
			StopAllCoroutines();
			StartCoroutine(FadeSunshine(false));
		}
	}

	private IEnumerator FadeSunshine(bool toggle)
	{
		if (!toggle)
		{
			Game.sun.enabled = true;
		}
		float lightIntensity = Game.sun.intensity;
		float shaftIntensity = sunshine.ScatterIntensity;
		float startTime = Time.time;
		// Fades over 1.5 s; at 0.75 s the fraction is 0.5, halfway between start and target.
		while((Time.time - startTime)/1.5f < 1)
		{
			float scatter;
			float intensity;
			if (toggle)
			{
				scatter = Mathf.Lerp(shaftIntensity, 0, (Time.time - startTime)/1.5f);
				intensity = Mathf.Lerp(lightIntensity, 0, (Time.time - startTime)/1.5f);
			}
			else
			{
				scatter = Mathf.Lerp(shaftIntensity, sunshineIntensity, (Time.time - startTime)/1.5f);
				intensity = Mathf.Lerp(lightIntensity, 0.5f, (Time.time - startTime)/1.5f);
			}
			sunshine.ScatterIntensity = scatter;
			// The lower clamp keeps some light until the fade into the house ends and the sun is
			// disabled.
			Game.sun.intensity = Mathf.Clamp(intensity, 0.005f, 1);
			yield return null;
		}
		if (toggle)
		{
			Game.sun.enabled = false;
		}
	}
}
