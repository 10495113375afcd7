using UnityEngine;

/// <summary>
/// State of the special stage poster: 0 locked, 1 shows the poster, then moves on once clicked.
/// </summary>
public static class CreepyPastaStates {

	public static int menustate;
	public const int lvl_house = GameManager.lvl_haunted;
}
