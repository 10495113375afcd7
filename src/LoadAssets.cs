/*
 * Activates every inactive child of the "Level Design" object one per frame, then enables every
 * disabled Behaviour in the scene one per frame, spreading the startup cost over many frames. The
 * field i is the shared cursor for both passes: EnableAllAssets advances it over the children, and
 * LoadScripts resets it to zero before EnableAllScripts advances it over the Behaviour array.
 */
using UnityEngine;
using System.Collections;

public class LoadAssets : MonoBehaviour
{
	int i;
	void Awake()
	{
		//Tries loading in all things in the game in order to prevent lag-spikes throughout the game.
		Transform levelDesign = GameObject.Find("Level Design").transform;
		
		if (Debug.isDebugBuild)
		{
			Debug.Log(levelDesign.childCount);
		}
		
        StartCoroutine(EnableAllAssets(levelDesign));
	}
	
	IEnumerator EnableAllAssets(Transform ld)
	{
        // With four children the debug log reads 25, 50, 75 and 100; a Level Design with no
        // children never reaches LoadScripts.
        while (i < ld.childCount)
        {
	        if (ld.GetChild(i).gameObject.activeSelf)
			{
				i ++;
				if (i >= ld.childCount)
				{
					LoadScripts();
				}
				if (Debug.isDebugBuild)
				{
					Debug.Log("Assets Percentage Loaded: " + (float)i / ld.childCount * 100f);
				}
	        	yield return null;
	        }
	        else
	        {
				// i is not advanced here; the next pass finds this child active and counts it
				// then.
				yield return StartCoroutine(EnableAsset(ld.GetChild(i).gameObject));
	        }
        }
	}
	
	IEnumerator EnableAsset(GameObject gameObj)
	{
        while (!gameObj.activeSelf)
        {
        	gameObj.SetActive(true);
        	yield return null;
        }
	}
	
	private void LoadScripts()
	{
		StopAllCoroutines();
		
		i = 0;
		// This runs after the children are active, since FindObjectsOfType returns only components
		// on active objects.
		Behaviour[] scripts = FindObjectsOfType(typeof(Behaviour)) as Behaviour[];
		StartCoroutine(EnableAllScripts(scripts));
	}
	IEnumerator EnableAllScripts(Behaviour[] scripts)
	{
        while (i < scripts.Length)
        {
	        if (scripts[i].enabled)
			{
				i ++;
				if (Debug.isDebugBuild)
				{
					Debug.Log("Scripts Percentage Loaded: " + (float)i / scripts.Length * 100f);
				}
	        	yield return null;
	        }
	        else
	        {
				yield return StartCoroutine(EnableScript(scripts[i]));
	        }
        }
	}
	
	IEnumerator EnableScript(Behaviour script)
	{
        while (!script.enabled)
        {
        	if (Debug.isDebugBuild)
			{
				Debug.Log("Loading" + script.name);
			}
        	script.enabled = true;
        	yield return null;
        }
	}
}
