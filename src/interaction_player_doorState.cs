using UnityEngine;

/// <summary>
/// The state a door keeps: a barricaded or locked door does not open.
/// </summary>
public class interaction_player_doorState : interaction_player_object
{
	public bool bIsBarricaded;
	public bool bIsLocked;
}
