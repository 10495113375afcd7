/*
 * Deactivates the Xbox 360 and PS3 objects on Awake and leaves the PC object untouched.
 */
using UnityEngine;

public class PlatformDependentObject : MonoBehaviour
{
	public GameObject X360Object;
	public GameObject PS3Object;
	public GameObject PCObject;
	
	
	void Awake()
	{
		X360Object.SetActive(false);
		PS3Object.SetActive(false);
	}
}
