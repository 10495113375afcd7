/*
 * Sets up doors at level start and swings interior doors on demand. Init fills the shuffled door
 * array that DoorsOpen and RandomizeDoors iterate, so it must run first.
 */
using UnityEngine;
using System.Collections;

public class DoorStates : BaseScript
{
	public bool randomBlockedExits;
	public bool soundOnOpenDoors;
	interaction_player_clickdoor[] doors;
	
	public void Init()
	{
		doors = SpawnController.ShuffleArrayObject(FindObjectsOfType(typeof(interaction_player_clickdoor))) as interaction_player_clickdoor[];
		int open = 0;
		for (int i = 0; i < doors.Length; i++)
		{
			if (!doors[i].bIsBarricaded && !doors[i].bIsLocked)
			{
				doors[i].transform.localEulerAngles = new Vector3(0, Random.Range(doors[i].fMinClosedSwingDegrees, doors[i].fMaxOpenSwingDegrees), 0);
				continue;
			}
			else
			{
				// Blocked interior doors are left untouched; blocked exterior doors stay blocked
				// when randomBlockedExits is set, otherwise the first three in shuffled order are
				// opened.
				if (doors[i].bExteriorDoor && randomBlockedExits)
					continue;
				else if (doors[i].bExteriorDoor && open < 3)
				{
					open+=1;
					doors[i].bObjective = true;
					doors[i].transform.localEulerAngles = new Vector3(0, Random.Range(doors[i].fMaxOpenSwingDegrees/2, doors[i].fMaxOpenSwingDegrees), 0);
					doors[i].closedSoundID = "weather"+open;
					doors[i].bIsBarricaded = false;
					
					// Rain volume follows how far the door is open, e.g. 60 degrees out of a 90
					// maximum plays at about 0.67.
					audioEngine.rainOutside.Play(doors[i].transform.localEulerAngles.y/doors[i].fMaxOpenSwingDegrees, doors[i].gameObject, doors[i].closedSoundID);
				}
				else if (doors[i].bExteriorDoor)
				{
					doors[i].bObjective = true;
					doors[i].bIsBarricaded = false;
				}
			}
		}
	}
	
	public int DoorsOpen()
	{
		int count = 0;
		foreach(interaction_player_clickdoor door in doors)
		{
			if (!door.isClosed() && door.bExteriorDoor)
				count+=1;
		}
		return count;
	}
	
	public void RandomizeDoors()
	{
		foreach(interaction_player_clickdoor door in doors)
		{
			if(!door.bExteriorDoor)
			{
				// Locked interior doors are always chosen, others about half the time; setting
				// bIsBarricaded true is what makes RandomDoorAnim's loop run.
				if(Random.value > .5f || door.bIsLocked)
				{
					float delay = Random.Range(0, 0.2f);
					door.bIsLocked = false;
					door.bIsBarricaded = true;
					StartCoroutine(RandomDoorAnim(door, delay));
				}
			}
		}
	}

	IEnumerator RandomDoorAnim(interaction_player_clickdoor door, float delay)
	{
		while(door.bIsBarricaded)
		{
			yield return new WaitForSeconds(delay);
			float randomAngle = Random.Range(door.fMinClosedSwingDegrees, door.fMaxOpenSwingDegrees);
			iTween.EaseType easeType;
			float speed;
			// Above 80% of the maximum snaps fully open and within the lowest quarter of the range
			// snaps shut, both bouncing over 1 s; e.g. for 0 to 90, above 72 or below 22.5.
			if (randomAngle > door.fMaxOpenSwingDegrees/1.25)
			{
				randomAngle = door.fMaxOpenSwingDegrees;
				easeType = iTween.EaseType.easeOutBounce;
				speed = 1;
			}
			else if (randomAngle < door.fMinClosedSwingDegrees + (door.fMaxOpenSwingDegrees - door.fMinClosedSwingDegrees)/4f)
			{
				randomAngle = door.fMinClosedSwingDegrees;
				easeType = iTween.EaseType.easeOutBounce;
				speed = 1;
			}
			else
			{
				easeType = iTween.EaseType.easeInOutExpo;
				speed = 4;
			}
			iTween.RotateTo(door.gameObject, iTween.Hash("name",door.closedSoundID,"y", randomAngle, "islocal", true, "time", speed, "easetype", easeType, "oncomplete", "SlamDoor"));
			door.bIsBarricaded = false;
			yield return null;
		}
	}
}
