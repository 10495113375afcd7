/*
 * Places fires at those children of the scene object named FirePoints whose name matches this
 * component's size type. Each fire is either a sprite copy or an emission point on the
 * EffectTrackerBehaviour. Several instances can share that container, each filtering for its own
 * size, as CollapseRocks does with its large, medium and small emitters. The container is
 * deactivated 0.1 s after Start, but SpawnFire still enumerates its children, so SpawnFire must
 * run after Start has cached it.
 */
using UnityEngine;
using System.Collections;

public class FirePoints : MonoBehaviour
{
	public enum types { SMALL, MEDIUM, LARGE };
	public types type;
	
	public bool timeless;
	
	[HideInInspector] public EffectTrackerBehaviour effectBehaviour;
	
	private Transform firePoints;
	
	public GameObject firevol;
	
	public GameObject SpriteFire;
	
	public float range = 50f;
	
	private float dist;
	private Vector3 dir;
	
	private void Start()
	{
		effectBehaviour = GetComponent<EffectTrackerBehaviour>();
		
		firePoints = GameObject.Find("FirePoints").transform;
		
		Invoke("Cleanup", 0.1f);
	}
	
	private void Cleanup()
	{
		firePoints.gameObject.SetActive(false);
	}
	
	public void SpawnFire()
	{
		foreach (Transform firePoint in firePoints)
		{
			if ((type == types.LARGE && firePoint.name == "Fire Large") || (type == types.MEDIUM && firePoint.name == "Fire Medium") || (type == types.SMALL && firePoint.name == "Fire Small"))
			{
				if (firevol != null)
					Instantiate(firevol, firePoint.position, Quaternion.identity);
				
				if (SpriteFire != null)
				{
					GameObject sprite = Instantiate(SpriteFire, firePoint.position, Quaternion.identity) as GameObject;
					// Raises the sprite by five sixths of its half height, so its bottom sits a
					// sixth of the half height below the point; for example, extents.y 1.2 lifts
					// it by 1.0.
					sprite.transform.position += new Vector3(0, sprite.renderer.bounds.extents.y-sprite.renderer.bounds.extents.y/6, 0);
					sprite.SetActive(true);
				}
				else if (Vector3.Distance(Game.player.transform.position, firePoint.transform.position) < range)
				{
					// Without a sprite, only points within range of the player get emission here;
					// ManageFirePoints adds them again every 2 s as the player moves.
					effectBehaviour.AddEmissionPoint(firePoint.position, 2);
				}
			}
		}
		
		if (SpriteFire == null)
		{
			StartCoroutine(ManageFirePoints());
		}
	}
	
	private IEnumerator ManageFirePoints()
	{
		while (true)
		{
			yield return new WaitForSeconds(2);
			foreach (Transform firePoint in firePoints)
			{
				if ((type == types.LARGE && firePoint.name == "Fire Large") || (type == types.MEDIUM && firePoint.name == "Fire Medium") || (type == types.SMALL && firePoint.name == "Fire Small"))
				{
					if (Vector3.Distance(Game.player.transform.position, firePoint.transform.position) < range)
					{
						effectBehaviour.AddEmissionPoint(firePoint.position, 2);
					}
				}
			}
			
			// With timeless set, the loop stops after its first pass, 2 s after SpawnFire;
			// otherwise it repeats every 2 s indefinitely.
			if (timeless) break;
		}
	}
}
