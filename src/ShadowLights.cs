/*
 * Keeps soft shadows only on lights near the player. Lights with no shadows at start are dropped
 * for good, and the rest are checked every 0.1 s. Lights within cutoffDistance get soft shadows
 * when GameManager.shadows is on and are otherwise left as they are. Farther non-directional
 * lights lose their shadows.
 */
using UnityEngine;
using System.Collections;

public class ShadowLights : BaseScript {
	public float cutoffDistance = 50;
	
	void Start () {
		Light[] lights = FindObjectsOfType(typeof(Light)) as Light[];
		for(int i=0;i<lights.Length;i++) {
			if(lights[i].shadows == LightShadows.None) {
				lights[i] = null;
			}
		}
		StartCoroutine(ManageShadows(lights));
	}
	
	IEnumerator ManageShadows(Light[] lights) {
		while(true) {
			foreach(Light light in lights) {
				if(light == null) continue;

				if(Vector3.Distance(light.transform.position, player.transform.position) < cutoffDistance) {
					if(GameManager.shadows) {
						light.shadows = LightShadows.Soft;
					}
				} else if(light.type != LightType.Directional) {
					light.shadows = LightShadows.None;
				}
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
}
