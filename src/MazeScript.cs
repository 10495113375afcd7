/*
 * At start it picks one random path, then destroys each child choke that is disabled for that path
 * and hides the fire children of the rest.
 */
using UnityEngine;

public class MazeScript : MonoBehaviour
{
    private int path = -1;
    
	// Use this for initialization
	void Start ()
    {
        foreach(Transform child in transform)
        {
            MazeChoke mazeChoke = child.GetComponent<MazeChoke>();
            // Picked once from the first child's array: a length of 3 gives 0, 1 or 2, so every
            // child needs at least that many entries.
            if (path == -1) path = Random.Range(0, mazeChoke.DisabledForPath.Length);
            if (mazeChoke.DisabledForPath[path]) { Destroy(mazeChoke.gameObject); continue; }
            RemoveFires(child);
        }
    }

    private void RemoveFires(Transform choke)
    {
        foreach (Transform t in choke)
        {
            if (t.name == "Fire Medium" || t.name == "Fire Small")
            {
                t.gameObject.SetActive(false);
            }
        }
    }
}
