/*
 * Awake builds the buses first and then the clip containers, because each container is created
 * against a bus that must already exist. Each container takes every clip loaded from its folder
 * under Resources/Sounds. Other scripts reach the containers through Game.audioEngine, as
 * AmbientScript does for the wind, fire and storm beds. Start runs after Awake and picks the
 * opening music by the loaded level. PhysMat is the one per-call entry point: it chooses between
 * the two running-footstep containers by testing the ground under a target.
 */
using UnityEngine;

/// <summary>
/// The game's sounds, on "Intro": buses of channels and the clip containers that play on them,
/// built from the folders under Resources/Sounds. A level's own engine (MountainAudio) replaces
/// some containers after this Awake.
/// </summary>
public class AudioEngine : BaseScript
{
	/// <summary>
	/// Eleven buses, each rooted in its own child object of this component's transform. Containers
	/// on the same bus share that bus's volume, so calling Volume on one bus rescales every channel
	/// under it.
	/// </summary>
	[System.NonSerialized] public AudioBus Player, WorldInteractions, Ambiance, Lights, Stingers, Music, NonPlayer, FoleySystem, POIs, Sanity, Openings;

	// Player and camera
	[System.NonSerialized] public ClipContainer flashlight, genericpickupsound, pagePickup, key, gasp, cameraon, camfoley, death, fallImpact, fallImpactLight, proceduralFoley, fireEffect, treecollapse, girlScream, creaking, vhstape, flashbackintro, flashbackinstruct;
	// Sanity
	[System.NonSerialized] public ClipContainer scared, san1, san2, san3, staticglitch;
	// World
	[System.NonSerialized] public ClipContainer doorHandle, doorSqueak, doorClosed, doorSlam, doorSlamOpen, jarringknock, slidingDoor, generator, earthQuake, crows, end, randomfiresound, girlCry;
	// Ambience
	[System.NonSerialized] public ClipContainer ambientfire, outsidewind, factorybass, bassambiance, storm, thunder, rainOutside;
	// Music and stingers
	[System.NonSerialized] public ClipContainer music1, music2, music3, music4, withinsight, nofriendsmusic, tainted, tainted2, isolate, slenderRoam, whatisthis, corrupted, ascrapbook, runforyourlife, whisperRiser, suspended;
	// Others
	[System.NonSerialized] public ClipContainer chaserscream, chaserbreath, chaserpunch, chasercaught, npfootstepsRunTile, npfootstepsRunDirt, npproceduralFoley, wrestle, dropcam, charlieattack, charliescream, charlierun, charlierunloop, charlierunuptodoor, charliebreathing, bodydrag, POI, POIWarped;

	/// <summary>
	/// This method hides Game's Awake with new rather than overriding it, so Unity calls this one
	/// on the component.
	/// </summary>
	public new void Awake()
	{
		// Runs Game's own Awake first, so the shared setup it does still happens before any bus or
		// container exists.
		base.Awake();
		// Every bus starts at volume 1 except Openings, which starts at 0.8.
		Player = new AudioBus("Player", transform, 1f);
		WorldInteractions = new AudioBus("WorldInteractions", transform, 1f);
		Ambiance = new AudioBus("Ambiance", transform, 1f);
		Lights = new AudioBus("Lights", transform, 1f);
		Stingers = new AudioBus("Stingers", transform, 1f);
		Music = new AudioBus("Music", transform, 1f);
		NonPlayer = new AudioBus("NonPlayer", transform, 1f);
		FoleySystem = new AudioBus("FoleySystem", transform, 1f);
		POIs = new AudioBus("POIs", transform, 1f);
		Sanity = new AudioBus("Sanity", transform, 1f);
		Openings = new AudioBus("Openings", transform, 0.8f);

		// The Clips arguments, in order, are the folder under Sounds, the bus, a channel count, a
		// pitch spread, a loop flag and the flat flag. For example, 2 and 0.05 here hand
		// ClipContainer two channels and a pitch range of (-0.05, 0.05).
		flashlight = Clips("Player/Flashlight", Player, 2, 0.05f, false, false);
		genericpickupsound = Clips("Player/Pickup", Player, 1, 0.1f, false, false);
		pagePickup = Clips("Player/Effects/PageGrab", Player, 1, 0.1f, false, false);
		key = Clips("Player/Key", Player, 1, 0.1f, false, false);
		gasp = Clips("Player/gasp", Player, 1, 0f, false, false);
		cameraon = Clips("Camera/on", Player, 1, 0.1f, false, false);
		camfoley = Clips("Camera/Foley/Movement", Player, 1, 0.1f, false, false);
		death = Clips("Foley/Death", Player, 1, 0f, false, false);
		fallImpact = Clips("Foley/FallImpact", Player, 1, 0.1f, false, false);
		fallImpactLight = Clips("Foley/FallImpactLight", Player, 1, 0.1f, false, false);
		proceduralFoley = Clips("Foley/Clothing", Player, 2, 0.1f, false, false);
		fireEffect = Clips("Camera/OnFire", Player, 1, 0.1f, false, false);
		treecollapse = Clips("World/Treefall", Player, 1, 0.1f, false, false);
		girlScream = Clips("NonPlayer/Girl/weirdscream", Player, 1, 0.1f, false, false);
		// Creaking is the only looping container on the Player bus.
		creaking = Clips("World/House/creaking", Player, 1, 0f, true, false);
		vhstape = Clips("World/VHS", Player, 1, 0f, false, false);
		flashbackintro = Clips("Voice/Flashback/Intro", Player, 1, 0f, false, true);
		flashbackinstruct = Clips("Voice/Flashback/Instruct", Player, 1, 0f, false, true);

		// The sanity layers and the static glitch all loop and are all flat, on their own bus.
		scared = Clips("Player/Sanity/Scared", Sanity, 1, 0f, true, true);
		san1 = Clips("Player/Sanity/san1", Sanity, 1, 0f, true, true);
		san2 = Clips("Player/Sanity/san2", Sanity, 1, 0f, true, true);
		san3 = Clips("Player/Sanity/san3", Sanity, 1, 0f, true, true);
		staticglitch = Clips("Camera/static", Sanity, 1, 0f, true, true);

		// Door sounds get five channels each.
		doorHandle = Clips("World/Door/Handle", WorldInteractions, 5, 0.1f, false, false);
		doorSqueak = Clips("World/Door/Squeak", WorldInteractions, 5, 0.1f, false, false);
		doorClosed = Clips("World/Door/Closed", WorldInteractions, 5, 0.1f, false, false);
		slidingDoor = Clips("World/Door/Sliding", WorldInteractions, 3, 0.1f, false, false);
		generator = Clips("World/Generator", WorldInteractions, 2, 0.1f, false, false);
		earthQuake = Clips("World/EarthQuake", WorldInteractions, 1, 0f, false, false);
		crows = Clips("World/Crows", WorldInteractions, 1, 0.1f, false, false);
		// From here to girlCry, these world sounds go on the Lights bus rather than
		// WorldInteractions, so they follow that bus's volume.
		doorSlam = Clips("World/Door/Slam", Lights, 1, 0f, false, false);
		doorSlamOpen = Clips("World/Jarring/DoorSlamOpen", Lights, 1, 0.1f, false, false);
		jarringknock = Clips("World/Jarring/Knock", Lights, 2, 0.1f, false, false);
		end = Clips("Scenes/Final", Lights, 2, 0f, false, false);
		randomfiresound = Clips("Ambiance/Mountains/firesounds", Lights, 1, 0.1f, false, false);
		girlCry = Clips("NonPlayer/Girl/cry", Lights, 1, 0f, true, false);

		// AmbientScript's Bed starts, stops and re-levels ambientfire, outsidewind and storm every
		// second, so these three loop.
		ambientfire = Clips("Ambiance/Mountains/fire", Ambiance, 1, 0f, true, true);
		outsidewind = Clips("Ambiance/Wind/Outside", Ambiance, 1, 0f, true, true);
		factorybass = Clips("Ambiance/Facility/Bass", Ambiance, 1, 0f, true, true);
		bassambiance = Clips("Ambiance/Bass", Ambiance, 1, 0f, true, true);
		storm = Clips("Ambiance/Storm", Ambiance, 1, 0f, true, true);
		// Thunder is the one non-looping container in this group, with two channels and a pitch
		// spread.
		thunder = Clips("Ambiance/Thunder", Ambiance, 2, 0.1f, false, true);
		// Rain is the only container on Openings, so it plays at that bus's 0.8 volume. It has six
		// looping channels.
		rainOutside = Clips("Ambiance/Rain/Outside", Openings, 6, 0f, true, false);

		// The four final-music beds, along with tainted, tainted2, isolate and slenderRoam, loop.
		// Withinsight and nofriendsmusic play once.
		music1 = Clips("Music/Game/sm_final1", Music, 1, 0f, true, true);
		music2 = Clips("Music/Game/sm_final2", Music, 1, 0f, true, true);
		music3 = Clips("Music/Game/sm_final3", Music, 1, 0f, true, true);
		music4 = Clips("Music/Game/sm_final4", Music, 1, 0f, true, true);
		withinsight = Clips("Music/Game/withinsight", Music, 1, 0f, false, false);
		nofriendsmusic = Clips("Music/Game/NoFriends", Music, 1, 0f, false, true);
		tainted = Clips("Music/Game/tainted", Music, 1, 0f, true, true);
		tainted2 = Clips("Music/Game/tainted2", Music, 1, 0f, true, true);
		isolate = Clips("Music/Game/isolate", Music, 1, 0f, true, true);
		slenderRoam = Clips("Music/Game/SlenderRoam", Music, 1, 0f, true, true);
		// Both of these sit under Music/Game in the folder tree but play on the Stingers bus.
		whatisthis = Clips("Music/Game/WhatisThis", Stingers, 1, 0f, false, false);
		corrupted = Clips("Music/Game/corrupted", Stingers, 1, 0f, false, false);
		ascrapbook = Clips("Music/Stingers/Scrapbook", Stingers, 1, 0f, false, true);
		runforyourlife = Clips("Music/Stingers/RunForYourLife", Stingers, 1, 0f, false, true);
		whisperRiser = Clips("Music/Stingers/WhisperRiser", Stingers, 1, 0f, false, true);
		suspended = Clips("Music/Stingers/Suspended", Stingers, 1, 0f, false, true);

		chaserscream = Clips("NonPlayer/Chaser/Scream", NonPlayer, 1, 0.1f, false, false);
		chaserbreath = Clips("NonPlayer/Chaser/Breathing", NonPlayer, 1, 0.1f, false, false);
		chaserpunch = Clips("NonPlayer/Chaser/Punch", NonPlayer, 1, 0.1f, false, false);
		chasercaught = Clips("NonPlayer/Chaser/Caught", NonPlayer, 1, 0.1f, false, false);
		// The two running-footstep containers that PhysMat chooses between. Their wider pitch
		// spread of 0.15 varies repeated steps.
		npfootstepsRunTile = Clips("Foley/Footsteps/Tile/Run", NonPlayer, 3, 0.15f, false, false);
		npfootstepsRunDirt = Clips("Foley/Footsteps/Dirt/Run", NonPlayer, 3, 0.15f, false, false);
		// This loads the same Foley/Clothing folder as proceduralFoley, but as a separate
		// container on the NonPlayer bus.
		npproceduralFoley = Clips("Foley/Clothing", NonPlayer, 2, 0.1f, false, false);
		charlieattack = Clips("NonPlayer/Charlie/Attack", NonPlayer, 1, 0.1f, false, false);
		charliescream = Clips("NonPlayer/Charlie/Scream", NonPlayer, 1, 0.1f, false, false);
		charlierun = Clips("NonPlayer/Charlie/Charlierun", NonPlayer, 1, 0f, false, false);
		charlierunloop = Clips("NonPlayer/Charlie/Runloop", NonPlayer, 1, 0f, false, false);
		charlierunuptodoor = Clips("NonPlayer/Charlie/RunUpToDoor", NonPlayer, 1, 0f, false, false);
		wrestle = Clips("Foley/Wrestle", FoleySystem, 1, 0.1f, false, false);
		dropcam = Clips("Camera/popandrop", FoleySystem, 1, 0f, false, false);
		charliebreathing = Clips("NonPlayer/Charlie/CharlieBreathe", POIs, 1, 0f, true, false);
		bodydrag = Clips("NonPlayer/Girl/drag", POIs, 2, 0.1f, false, false);
		POI = Clips("World/POI/Normal", POIs, 1, 0.1f, false, false);
		POIWarped = Clips("World/POI/Warped", POIs, 1, 0.1f, false, false);
	}

	/// <summary>
	/// The music bed a level starts with; the level's scripts fade or stop it.
	/// </summary>
	private void Start()
	{
		// On the charlie level both tainted beds start together. On the flashback level isolate
		// starts. Any other level starts no music here.
		if (Application.loadedLevel == GameManager.lvl_charlie)
		{
			tainted.Play();
			tainted2.Play();
		}
		else if (Application.loadedLevel == GameManager.lvl_flashback)
		{
			isolate.Play();
		}
	}

	/// <summary>
	/// Plays a running step for the ground under target: tile when its collider is tagged "Tile",
	/// dirt otherwise. A non-player's step sounds at it, the player's own at the listener.
	/// </summary>
	public void PhysMat(GameObject target, bool npc)
	{
		RaycastHit hit;
		// The ray starts half a unit above the target's position and reaches 2 units down, so it
		// finds ground up to 1.5 units below the position. A miss, or a hit on anything not tagged
		// "Tile", gives the dirt steps.
		bool tile = Physics.Raycast(target.transform.position + Vector3.up * 0.5f, Vector3.down, out hit, 2f) && hit.collider.tag == "Tile";
		(tile ? npfootstepsRunTile : npfootstepsRunDirt).Play(npc ? 0.5f : 1f, npc ? target : null, string.Empty, 500f, false);
	}

	private ClipContainer Clips(string folder, AudioBus bus, int channels, float pitch, bool loop, bool flat)
	{
		// Every clip under Resources/Sounds/ plus the folder goes into one container. The pitch
		// spread becomes a symmetric range, so 0.1 gives (-0.1, 0.1). The last four arguments are
		// the same for every container.
		return new ClipContainer(Resources.LoadAll("Sounds/" + folder), bus, channels, new Vector2(-pitch, pitch), loop, flat, false, 128, false);
	}
}
