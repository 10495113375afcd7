/*
 * Changes the 'Terrain_Base' terrain's tree distance as the player nears this object. Start checks
 * the player's distance every second. It runs AdjustTreeDistance while the player is inside
 * activationDistance and restores the recorded normal distance when the player leaves. This
 * object's position is read once, so moving it later has no effect.
 */
using UnityEngine;
using System.Collections;

public class ModifyTreeDistance : MonoBehaviour {
	public float activationDistance;
	public float fullyActivatedDistance;
	public float fullyActivatedTreeDistance;
	public float fullActivatedTreeDistanceGoodQuality;
	
	private Terrain terrain;
	private Vector3 thisPosition;
	private Transform playerTransform;
	
	private float normalTreeDistance;
	private float desiredTreeDistance;
	
	IEnumerator Start () {
		GameObject terrainObj = GameObject.Find("Terrain_Base");
		thisPosition = transform.position;
		playerTransform = Game.player.transform;
		
		bool running = false;
		
		if(terrainObj!=null) {
			terrain = terrainObj.GetComponent<Terrain>();
		}
		if(terrain!=null) {
			// Whatever tree distance the terrain has 0.25 s in is the value restored later.
			yield return new WaitForSeconds(0.25f);
			normalTreeDistance = terrain.treeDistance;
			yield return new WaitForSeconds(1f);
			while(true) {
				// Entering the radius starts the adjustment; leaving it stops it and restores the
				// normal tree distance.
				if(Vector3.Distance(thisPosition, playerTransform.position) < activationDistance && !running) {
					running = true;
					// Started by name so that the string-based StopCoroutine below can end it.
					StartCoroutine("AdjustTreeDistance");
				} else if(Vector3.Distance(thisPosition, playerTransform.position) >= activationDistance && running) {
					running = false;
					StopCoroutine("AdjustTreeDistance");
					terrain.treeDistance = normalTreeDistance;
				}
				yield return new WaitForSeconds(1f);
			}
		}
	}
	
	/// <summary>
	/// The lerp factor reduces to (activationDistance - distance) / (activationDistance -
	/// fullyActivatedDistance), clamped to 0–1. Example: activation 100, full 20 and the player at
	/// 60 give 0.5, halfway to the desired value. TerrainDetail 0 or 1 uses the good-quality target
	/// when it is non-zero.
	/// </summary>
	IEnumerator AdjustTreeDistance() {
		desiredTreeDistance = fullyActivatedTreeDistance;
		if(SaveManager.GetInt("TerrainDetail") <= 1) {
			if(fullActivatedTreeDistanceGoodQuality != 0) {
				desiredTreeDistance = fullActivatedTreeDistanceGoodQuality;
			}
		}
		while(true) {
			float distance = Vector3.Distance(thisPosition, playerTransform.position);
			terrain.treeDistance = Mathf.Lerp(normalTreeDistance, desiredTreeDistance, (activationDistance - fullyActivatedDistance - (distance - fullyActivatedDistance)) / (activationDistance - fullyActivatedDistance));
			yield return new WaitForSeconds(1f);
		}
	}
	
	/// <summary>
	/// Draws both radii in the editor unless a TweenVolume component is present.
	/// </summary>
	void OnDrawGizmosSelected() {
		if(GetComponent<TweenVolume>()==null) {
			Gizmos.DrawWireSphere(transform.position, activationDistance);
			Gizmos.DrawWireSphere(transform.position, fullyActivatedDistance);
		}
	}
}
