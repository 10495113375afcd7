/*
 * Turns scene lights on and off depending on where the player is. Start records each light's range
 * and intensity once and drops the sun, the flashlight and excluded lights. Then, every half
 * second, it turns each remaining light on or off through AlterLight, which starts fade coroutines
 * toward the recorded values. Lights created after Start are not managed.
 */
using UnityEngine;
using System.Collections;

public class LightManager : MonoBehaviour {
	/// <summary>
	/// Lights farther than this from the player are switched off without a raycast.
	/// </summary>
	public float importantlightDistance = 50;
	/// <summary>
	/// Seconds a fade takes between 0 and the full value.
	/// </summary>
	public float fadeTime = 1;
	/// <summary>
	/// When true, fades change range instead of intensity.
	/// </summary>
	public bool fadeRanges = false;
	
	/// <summary>
	/// Extra distance added to a light's range when checking whether the player is inside it.
	/// </summary>
	public float lightPadding = 0;
	
	public Light[] excludeFromSystem;
	public LayerMask mask;

	IEnumerator Start () {
		Light[] lights = FindObjectsOfType(typeof(Light)) as Light[];
		float[] intensities = new float[lights.Length];
		float[] ranges = new float[lights.Length];
		Transform playerTransform = Game.player.transform;
		
		// Original values are stored before filtering so the arrays stay index-aligned; excluded
		// entries become null and are skipped later.
		for(int i=0;i<lights.Length;i++) {
			ranges[i] = lights[i].range;
			intensities[i] = lights[i].intensity;
			if(lights[i] == Game.sun.light || lights[i] == Game.flashlight.light) { 
				lights[i] = null;
			} else {
				foreach(Light excludeLight in excludeFromSystem) {
					if(lights[i] == excludeLight) { 
						lights[i] = null;
						break;
					}
				}
			}
		}
		
		RaycastHit hit = new RaycastHit();
		
		while (true) {
			for(int i=0;i<lights.Length;i++) {
				if(lights[i] == null || !lights[i].enabled || !lights[i].gameObject.activeInHierarchy) {
					continue;
				}
				
				Vector3 lightPosition = lights[i].transform.position;
				
				float distance = Vector3.Distance(lightPosition, playerTransform.position);
				
				
				// Inside range plus padding turns the light on, and beyond importantlightDistance
				// turns it off. In between, a masked raycast turns it on only if its first hit is
				// the player, and a miss leaves the light as it is. Example: range 10, padding 2,
				// limit 50 gives on at 11, off at 60, raycast at 30.
				if(distance < ranges[i] + lightPadding) {
					AlterLight(lights[i], intensities[i], ranges[i], true);
				} else if(distance > importantlightDistance) {
					AlterLight(lights[i], intensities[i], ranges[i], false);
				} else if(Physics.Raycast(lightPosition, playerTransform.position - lightPosition, out hit, importantlightDistance, mask)) {
					if(hit.collider.gameObject == Game.player) {
						AlterLight(lights[i], intensities[i], ranges[i], true);
					} else {
						AlterLight(lights[i], intensities[i], ranges[i], false);
					}
				}
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	/// <summary>
	/// Starts a fade only when the light is not already at the target, and forces per-pixel
	/// rendering when switching on. Switching off leaves the render mode as it is.
	/// </summary>
	void AlterLight(Light light, float intensity, float range, bool toggle) {
		if(toggle) {
			if(fadeRanges && light.range < range) {
				StartCoroutine(FadeRange(light, range, true));
			} else if(!fadeRanges && light.intensity < intensity) {
				StartCoroutine(FadeLight(light, intensity, true));
			}
			light.renderMode = LightRenderMode.ForcePixel;
		} else {
			if(fadeRanges && light.range > 0) {
				StartCoroutine(FadeRange(light, range, false));
			} else if(!fadeRanges && light.intensity > 0) {
				StartCoroutine(FadeLight(light, intensity, false));
			}
		}
	}
	
	/// <summary>
	/// Fades intensity from 0 up to the stored value, or from it down to 0, over fadeTime, whatever
	/// the current value is. Lerp clamps its factor to 1, so the value lands on the target and the
	/// next check ends the loop; a destroyed light also ends it. Example: fadeTime 1 and intensity
	/// 2 give 0.5 after 0.25 s fading up.
	/// </summary>
	IEnumerator FadeLight(Light light, float intensity, bool toggle) { 
		float startTime = Time.time;
		while(true) {
			if(light != null) {
				if(toggle && light.intensity >= intensity || !toggle && light.intensity <= 0) {
					break;
				}
			} else {
				break;
			}
			if(toggle) {
				light.intensity = Mathf.Lerp(0, intensity, (Time.time - startTime) / fadeTime);
			} else {
				light.intensity = Mathf.Lerp(intensity, 0, (Time.time - startTime) / fadeTime);
			}
			if((Time.time - startTime) / fadeTime == 1f) {
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Same fade as FadeLight, applied to range.
	/// </summary>
	IEnumerator FadeRange(Light light, float range, bool toggle) { 
		float startTime = Time.time;
		while(true) {
			if(light != null) {
				if(toggle && light.range >= range || !toggle && light.range <= 0) {
					break;
				}
			} else {
				break;
			}
			if(toggle) {
				light.range = Mathf.Lerp(0, range, (Time.time - startTime) / fadeTime);
			} else {
				light.range = Mathf.Lerp(range, 0, (Time.time - startTime) / fadeTime);
			}
			if((Time.time - startTime) / fadeTime == 1f) {
				break;
			}
			yield return null;
		}
	}
}
