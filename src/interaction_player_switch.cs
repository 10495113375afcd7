/*
 * Runs a generator lever: a click, which in hardcore needs and consumes a Gas Canister, raises the
 * shared view progress, narrows its ranges and escalates the chaser by how many levers are on.
 * Every lever's panel shows one green light per activation, since each activation asks all levers
 * to light one more. SpawnSwitches places copies of the Generator object at shuffled spawn points
 * and, in hardcore, gas canisters; outside hardcore the canisters are removed 0.2 s after Start.
 */
using UnityEngine;
using System.Collections;

public class interaction_player_switch : interaction_player_object
{
	public Light consolelight;
	public GameObject gascanister;
	private ElevatorScript elevator;
	private Light[] generatorLights;
	private Transform mainlight;

	private SlidingDoors[] doors;
	private ClosingDoor closingDoor;

	private LightsOn lightson;
	private GameObject self;
	private void Awake()
	{
		base.Awake();

		GameObject facility = GameObject.Find( "Facility" );
		doors = facility.GetComponentsInChildren<SlidingDoors>();
		closingDoor = facility.GetComponentInChildren<ClosingDoor>();
	}
	
	private void OnEnable()
	{
		cHighlightColor = cInteractableColor;
		self = GameObject.Find( "Generator" );
		// These lookups run on every enable; generatorLights are this lever's own panel lights.
		mainlight = transform.FindChild( "mainlight" );
		lightson = GameObject.Find( "Triggers" ).GetComponent<LightsOn>();
		elevator = GameObject.Find( "Elevator" ).GetComponent<ElevatorScript>();
		generatorLights = transform.FindChild( "generatorpiece" ).GetComponentsInChildren<Light>();

		_ObjectClicked = OnObjectClicked;
		
	}
	
	private void Start()
	{
		base.Start();	

		Invoke("DestroyCans", 0.2f);
	}

	private void DestroyCans()
	{		
		if (!GameManager.isHardcore())
		{
			GameObject[] canspawns = GameObject.FindGameObjectsWithTag("GasCanSpawn");
			foreach (GameObject canspawn in canspawns)
			{
				Destroy(canspawn);
			}

			GameObject[] cans = GameObject.FindGameObjectsWithTag("GasCanister");
			foreach(GameObject can in cans)
			{
				Destroy(can);
			}
		}
	}

	private void OnObjectClicked( bool pbClicked )
	{
		
		// bHighlightable is cleared below, so each lever counts only once.
		if (pbClicked && bHighlightable)
		{
			if (GameManager.isHardcore() && inventory_player_manager.HasHowMany("Gas Canister") == 0)
			{
				gamegui.InitializeGUI("gascanistermissing", 3f, GUIManager.displayanimations.FADEINOUT, 1);	
				return;
			}
			else if (GameManager.isHardcore())
			{
				inventory_player_manager.RemoveItem("Gas Canister");
				gamegui.InitializeGUI("gascanremove", 3f, GUIManager.displayanimations.FADEINOUT, 1);
			}
			bHighlightable = false;
			view.toolong = 15000;
			view.progress ++;
			// E.g. minRangeCache 150 and necessaryprogress 3: minrange drops by 50 and maxrange by
			// 150 / 4.5, about 33.3, per lever; minrange is then held to 15..150.
			view.minrange -= view.minRangeCache / (view.necessaryprogress);
			view.maxrange -= view.minRangeCache / (view.necessaryprogress*1.5f);
			view.minrange = Mathf.Clamp(view.minrange, 15, 150);

			// Branches by how many levers are now on: the first opens the facility, the second
			// schedules the chaser 10 to 25 s later, the third enables it at once, and any later
			// one starts the chase.
			if (view.progress <= 1)
			{
				ObjectiveManager.SetObjective(ObjectiveManager.objectives.ACTIVATEGENERATORS, false);
				//Turn on the console light for the first service lever
				consolelight.enabled = true;

				//open the final pass
				closingDoor.transform.localEulerAngles = new Vector3(closingDoor.transform.localEulerAngles.x, closingDoor.closedDegrees, closingDoor.transform.localEulerAngles.z);
				
				StartCoroutine(OpenDoors());
			}
			else if (view.progress <= 2)
			{
				view.level = 2;

				if (!Game.chaserv2.enabled)
				{
					Invoke("EnableChaser", Random.Range(10f, 25f));
				}
			}
			//Three switches now
			else if (view.progress <= 3)
			{			
				if (!Game.chaserv2.enabled)
				{
					// Cancels the pending delayed EnableChaser of every lever so it is not enabled twice.
					foreach (interaction_player_switch lever in FindObjectsOfType(typeof (interaction_player_switch)) as interaction_player_switch[])
						lever.CancelInvoke("EnableChaser");
					EnableChaser();
				}
			}
			else
			{
				Game.chaserv2.StartChasing();
			}	
			
			// Runs on every activation: all panels gain a light, room lights come on 2 s later and
			// this lever's own lights turn green 0.5 s later.
			ActivatePanelLights();
			audioEngine.generator.Play(1f, this.gameObject);
			lightson.Invoke( "TurnLightsOn", 2f );
			Invoke("EnableSwitch", 0.5f);
		}
	}

	private void EnableChaser()
	{
		Game.chaserv2.isEnabled(true);
	}
	
	private void EnableSwitch()
	{
		mainlight.light.color = Color.green;
		mainlight.GetChild(0).light.color = Color.green;
		elevator.SetElevatorLights();
	}
	
	public void SpawnSwitches()
	{
		int spawned = 0;
		// Each shuffled spawn point gets a Generator copy until necessaryprogress are placed, or
		// two more on easy; points left over are destroyed below.
		GameObject[] spawns = SpawnController.ShuffleArrayGameObject(GameObject.FindGameObjectsWithTag("Spawn"));
		foreach (GameObject spawn in spawns)
		{
			if (spawn != null)
			{
				spawned ++;
				Instantiate(self, spawn.transform.position, spawn.transform.rotation);
				Destroy(spawn);
				
				if (GameManager.isEasy())
				{
					if (Debug.isDebugBuild)
					{
						Debug.Log( "Easy Generators Spawned" );
					}
					if (spawned >= view.necessaryprogress + 2)
					{
						break;
					}
				}
				else
				{
					if (spawned >= view.necessaryprogress)
					{
						if (Debug.isDebugBuild)
						{
							Debug.Log( "Normal Generators Spawned" );
						}
						break;
					}
				}
			}
		}
		//This means not enough spawns were found
		if (spawned < view.necessaryprogress - 1)
		{
			if (Debug.isDebugBuild)
			{
				Debug.LogError( "Error: Not enough generators were spawned" );
			}
		}
		
		//Remove all remaining spawns
		GameObject[] spawnstodestroy = GameObject.FindGameObjectsWithTag("Spawn");
		for (int i = 0; i < spawnstodestroy.Length; i ++)
		{
			Destroy(spawnstodestroy[i]);
		}
		
		if (GameManager.isHardcore())
		{
			// The count starts at 1, so necessaryprogress - 1 canisters are placed: with 4, the
			// first three points get one and the rest are only destroyed.
			int spawnedCans = 1;
			GameObject[] cans = SpawnController.ShuffleArrayGameObject(GameObject.FindGameObjectsWithTag("GasCanSpawn"));
			foreach (GameObject can in cans)
			{
				if (spawnedCans >= view.necessaryprogress)
				{
					Destroy(can);
				}
				else
				{				
					Instantiate(gascanister, can.transform.position, can.transform.rotation);
					Destroy(can);
				}
				spawnedCans ++;
			}
		}
		
		(FindObjectOfType(typeof (LightManager)) as LightManager).enabled = true;
	}
	
	/// <summary>
	/// Opens each door in turn with a sound, waiting a random 0.5 to 1 s between doors.
	/// </summary>
	private IEnumerator OpenDoors(int i = 0)
	{
		while (i < doors.Length)
		{
			audioEngine.slidingDoor.Play(Random.Range(0.5f, 1f), doors[i].gameObject, string.Empty, 500f, false);
			doors[i].OpenDoor();
			i ++;
			yield return new WaitForSeconds(Random.Range(0.5f, 1f));
		}
	}

	private void ActivatePanelLights()
	{
		
		foreach (interaction_player_switch lever in FindObjectsOfType(typeof (interaction_player_switch)) as interaction_player_switch[])
		{
			lever.ActivatePanelLight();
		}
	}

	public void ActivatePanelLight()
	{
		// Turns only the first light not yet green, so the number of green lights tracks how many
		// times ActivatePanelLights has run.
		foreach (Light light in generatorLights)
		{
			if (light.color != Color.green)
			{
				light.color = Color.green;
				break;
			}
		}
	}

}
