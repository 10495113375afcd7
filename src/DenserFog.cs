/*
 * Each physics step moves the scene's fog density toward targetfog, thinning it faster than it
 * thickens.
 */
using UnityEngine;

public class DenserFog : MonoBehaviour
{
	public float targetfog=0.02f;

	private void FixedUpdate()
	{
		// It falls by 0.001 or rises by 0.0002 each step, and snaps to targetfog once within that
		// step.
		if(targetfog+0.001 < RenderSettings.fogDensity) RenderSettings.fogDensity -= 0.001f;
		else if(targetfog-0.0002 > RenderSettings.fogDensity) RenderSettings.fogDensity += 0.0002f;
		else RenderSettings.fogDensity = targetfog;
	}
}
