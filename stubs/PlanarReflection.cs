// Stand-in for the water add-on's planar reflection component (only switched on and off).
using UnityEngine;

public class PlanarReflection : MonoBehaviour { }
