// Stand-in for iTween's visual path editor add-on: a component keeping a named list of path nodes.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	// The nodes of the scene's path with that name (case ignored), or null.
	public static Vector3[] GetPath (string requestedName)
	{
		foreach (iTweenPath path in (iTweenPath[])FindObjectsOfType(typeof(iTweenPath)))
			if (path.pathName.ToLower() == requestedName.ToLower()) return path.nodes.ToArray();
		Debug.Log("No path with that name (" + requestedName + ") exists! Are you sure you wrote it correctly?");
		return null;
	}
}
