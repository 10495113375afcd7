/*
 * Each frame reads the player's current surface and switches every listed light off while its name
 * contains "Terrain", and back on otherwise.
 */
using UnityEngine;

public class HouseLights : MonoBehaviour
{

    public GameObject[] lights;
    
    /// <summary>
    /// True while the lights are off, so each branch runs once per change rather than every frame.
    /// </summary>
    private bool isActive;
    
	// Update is called once per frame
	void Update () {
        if (Game.controller.surface == null) return;
        if (Game.controller.surface.name.IndexOf("Terrain") != -1 && !isActive)
        {
            isActive = true;
            foreach(GameObject g in lights)
            {
                g.SetActive(false);
            }
        }
        else if (Game.controller.surface.name.IndexOf("Terrain") == -1 && isActive)
        {
            isActive = false;
            foreach (GameObject g in lights)
            {
                g.SetActive(true);
            }
        }
    }
}
