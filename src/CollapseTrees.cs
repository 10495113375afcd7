/*
 * Drops the children of this trigger when the player first enters it, skipping children named Fire
 * Medium and Fire Small. Each dropped child gets a falling Rigidbody whose drag climbs frame by
 * frame. The first collapsed child also turns this object into a fire area: its collider is
 * replaced by a trigger BoxCollider and a FireVolume that copies texture, fade and damage settings
 * from FireVolumeLarge.
 */
using UnityEngine;
using System.Collections;

public class CollapseTrees : MonoBehaviour {
	
	public FireVolume firevol;
	
	private bool triggered = false;
	private int runtimes = 0;
	
	private void Start()
	{
		firevol = GameObject.Find("FireVolumeLarge").GetComponent<FireVolume>();
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject == Game.player)
		{
			if (triggered) return;
			
			triggered = true;
			
			foreach (Transform t in transform)
			{
				if (t.name == "Fire Medium" || t.name == "Fire Small")
				{
					continue;
				}
				else
				{
					// runtimes counts started collapses, so only the first non-fire child gets
					// init true, and the collider swap happens once.
					if (runtimes == 0)
						StartCoroutine(Collapse(t, true));
					else
						StartCoroutine(Collapse(t));
					
					runtimes++;
				}
			}
		}
	}
	
	private IEnumerator Collapse(Transform t, bool init = false)
	{
		yield return null;
		t.gameObject.AddComponent<Rigidbody>();
		t.gameObject.AddComponent<TreeHitGround>();
		
		t.rigidbody.mass = 100;
		t.rigidbody.velocity = new Vector3(0, -1, 0);
		t.rigidbody.constraints = RigidbodyConstraints.FreezeRotationY;
		
		StartCoroutine(Drag(t));
		
		if (init)
		{
			Destroy(collider);
			
			yield return null;
			BoxCollider col = gameObject.AddComponent<BoxCollider>();
			
			yield return null;
			col.isTrigger = true;
			
			yield return null;
			FireVolume vol = gameObject.AddComponent<FireVolume>();
			
			yield return null;
			vol.fire_texture = firevol.fire_texture;
			vol.alphaTickDown = firevol.alphaTickDown;
			vol.fireTickTime = firevol.fireTickTime;
			vol.fireDamage = firevol.fireDamage;
		}
	}
	
	private IEnumerator Drag(Transform t)
	{
		// Drag rises by 0.05 per frame from the Rigidbody default of 0, so reaching 100 takes
		// about 2000 frames and the fall slows gradually.
		while (t.rigidbody.drag < 100)
		{
			t.rigidbody.drag += 0.05f;
			yield return null;
		}
	}
}
