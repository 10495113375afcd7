/*
 * DisableOtherMenuItems hides each non-null object in optionsToDisable and then activates the
 * object holding msgOutput.
 */
using UnityEngine;

public class X360NeedLive : MonoBehaviour
{
	public GameObject[] optionsToDisable;
	
	public TextMesh msgOutput;	
	
	private void Start()
	{
		if(Application.isEditor)
		{
			return;
		}
	}

	void DisableOtherMenuItems()
	{
		foreach(GameObject go in optionsToDisable)
		{
			if(go != null)
			{
				go.SetActive(false);
			}
		}
		msgOutput.gameObject.SetActive(true);
	}

}
