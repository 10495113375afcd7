/*
 * Spawns each forest page prefab, in shuffled order and one per frame, at a random point tagged
 * Finish. It then removes all remaining points and swaps every page's interaction_player_page
 * component for interaction_player_classicpage.
 */
using UnityEngine;
using System.Collections;

public class PageSpawn : MonoBehaviour {

	Object[] pages;
	int pageindex;

	void Awake() {
		pages = SpawnController.ShuffleArrayObject(Resources.LoadAll("Prefabs/ForestPages", typeof(GameObject)));
	}

	void Start() {
		StartCoroutine(SpawnPage());
	}

	IEnumerator SpawnPage() {
		while(pageindex < pages.Length) {
			FindPageSpawn(pages[pageindex]);
			pageindex++;
			// Destroy takes effect at the end of the frame, so waiting a frame keeps the points
			// removed for this page out of the next page's search.
			yield return null;
		}
		CleanupPageSpawns();
		foreach(interaction_player_page page in FindObjectsOfType(typeof(interaction_player_page)) as interaction_player_page[]) {
			page.gameObject.AddComponent<interaction_player_classicpage>();
			Destroy(page);
		}
	}

	void FindPageSpawn(Object Page) {
		GameObject spawnpoint = SpawnController.ShuffleArrayGameObject(GameObject.FindGameObjectsWithTag("Finish"))[0];
		Instantiate(Page, spawnpoint.transform.position, spawnpoint.transform.rotation);
		if (Debug.isDebugBuild) Debug.Log("Spawned Page " + (pageindex + 1) + " at: " + spawnpoint.transform.position);
		CleanupPageSpawns(spawnpoint);
	}

	void CleanupPageSpawns(GameObject Spawned=null) {
		GameObject[] PageSpawns = GameObject.FindGameObjectsWithTag("Finish");
		foreach(GameObject spawn in PageSpawns) {
			if (spawn != null) {
				if (Spawned == null) {
					Destroy(spawn);
				} else {
					// Points within 60 units of the used one are removed, and that includes the
					// used point itself.
					if (Vector3.Distance(spawn.transform.position, Spawned.transform.position) < 60f) {
						Destroy(spawn);
					}
				}
			}
		}
		if (Spawned != null)
			Destroy(Spawned);
	}

}
