/*
 * Per-choke data read by MazeScript; DisabledForPath is indexed by path number.
 */
using UnityEngine;

public class MazeChoke : MonoBehaviour
{
    public bool dynamic = false;
    public bool[] DisabledForPath;
}
