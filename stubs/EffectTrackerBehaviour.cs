// Stand-in for the fire effect add-on's emitter: keeps the emission points the game adds, each for
// its lifetime in seconds (without one, for good); nothing is rendered.
using System.Collections.Generic;
using UnityEngine;

public class EffectTrackerBehaviour : MonoBehaviour
{
	public List<Vector3> emissionPoints = new List<Vector3>();
	public List<float> lifetimes = new List<float>();

	public void AddEmissionPoint (Vector3 position, float lifetime = -1f)
	{
		emissionPoints.Add(position);
		lifetimes.Add(lifetime);
	}

	void Update ()
	{
		for (int i = emissionPoints.Count - 1; i >= 0; i--) {
			if (lifetimes[i] < 0f) continue;
			lifetimes[i] -= Time.deltaTime;
			if (lifetimes[i] <= 0f) {
				emissionPoints.RemoveAt(i);
				lifetimes.RemoveAt(i);
			}
		}
	}
}
