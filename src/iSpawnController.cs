/*
 * Places the flashlight, and on the mountains level the key, at one randomly chosen tagged marker
 * each, destroying every marker of that tag.
 */
using UnityEngine;

public class iSpawnController : MonoBehaviour
{
	void Start()
	{
		SpawnFlashlight();
		if (Application.loadedLevel == GameManager.lvl_mountains)
		{
			SpawnKey();
		}
	}

	public static void SpawnFlashlight()
	{
		int i = 0;
		foreach(GameObject spawn in SpawnController.ShuffleArrayGameObject(GameObject.FindGameObjectsWithTag("Spawn")))
		{
			// The first element of the shuffled markers becomes the spot; with none tagged, the
			// item stays put.
			if (i == 0)
			{
				GameObject.Find("Flashlight").transform.position = spawn.transform.position;
				Destroy(spawn);
			}
			else
				Destroy(spawn);
			i++;
		}
	}

	public static void SpawnKey()
	{
		int i = 0;
		foreach(GameObject spawn in SpawnController.ShuffleArrayGameObject(GameObject.FindGameObjectsWithTag("Finish")))
		{
			if (i == 0)
			{
				GameObject.Find("Key").transform.position = spawn.transform.position;
				Destroy(spawn);
			}
			else
				Destroy(spawn);
			i++;
		}
	}										  		
}
