// Stand-in for the VR rig's camera controller: keeps whether head tracking drives it.
using UnityEngine;

public class OVRCameraController : MonoBehaviour
{
	public bool Tracking = true;
}
