/*
 * Runs level gameplay end to end. Each test builds a scene from a script of object, add, set and
 * move commands. It then drives the scene with timed commands such as tap, enter, collide, click
 * and run, and asserts on component fields, transforms, lights, saved data and the loaded level
 * index. The constructor clears static game state, and xUnit makes a new instance for each test,
 * so each test starts clean. The shared fragments Generator, Tape, Retry and Fire are joined to
 * per-test script text, so additions must keep their newline-separated form.
 */
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
	public WorldTests()
	{
		// These static references outlive a single test. Clearing them keeps one test's enemies or
		// sun from acting in the next.
		Game.slender = null; Game.chaser = null; Game.chaserv2 = null; Game.sun = null;
		// Death-count checks depend on this starting at zero unless a test sets it itself.
		GameManager.timesKilled = 0;
	}

	// A generator in front of the player, with the facility pieces it drives.
	const string Generator = @"object Facility/Door
add Facility/Door SlidingDoors
object Facility/Gate
add Facility/Gate ClosingDoor
set Facility/Gate ClosingDoor closedDegrees 90
object Triggers/Lamp inactive
add Triggers LightsOn
set Triggers LightsOn lights @Triggers/Lamp
object Elevator/L
add Elevator/L Light
add Elevator ElevatorScript
object Console
add Console Light
object Generator/mainlight/glow
add Generator/mainlight Light
add Generator/mainlight/glow Light
object Generator/generatorpiece/p1
add Generator/generatorpiece/p1 Light
object Generator/generatorpiece/p2
add Generator/generatorpiece/p2 Light
add Generator BoxCollider
add Generator interaction_player_switch
set Generator interaction_player_switch consolelight @Console
move Generator 0,0,2";

	[Fact]
	public void GeneratorAdvancesProgressOpensDoorsAndLightsUp()
	{
		Play(6, Generator);
		// A single tap activates the generator. The 2.5 s run gives the sliding door, the gate
		// rotation and the light changes time to finish before the asserts.
		Run("tap Interact\nrun 2.5");
		PlayerScript view = Get<PlayerScript>("FPS/Main Camera");
		Assert.Equal(1, view.progress);
		Assert.Equal(70f, view.minrange);
		Assert.False(Get<interaction_player_switch>("Generator").bHighlightable);
		Assert.True(Get<Light>("Console").enabled);
		Assert.Equal(90f, Find("Facility/Gate").transform.localEulerAngles.y, 3);
		// The sliding door is expected to end 2 units along z from where it was created.
		Assert.Equal(2f, Find("Facility/Door").transform.localPosition.z, 3);
		Assert.Equal(Color.green, Get<Light>("Generator/mainlight/glow").color);
		Assert.Equal(Color.green, Get<Light>("Generator/generatorpiece/p1").color);
		// After one activation p1 is expected green and p2 not, so the lit pieces follow a
		// progress of 1.
		Assert.NotEqual(Color.green, Get<Light>("Generator/generatorpiece/p2").color);
		Assert.Equal(Color.green, Get<Light>("Elevator/L").color);
		Assert.True(Find("Triggers/Lamp").activeSelf);
		Assert.Equal(ObjectiveManager.objectives.ACTIVATEGENERATORS, ObjectiveManager.objective);
	}

	[Fact]
	public void LateChaserEnableAfterTheChaseStartsKeepsItRunning()
	{
		Play(6, Generator + @"
object Chaser
add Chaser Animation
add Chaser GenericNavmeshAgentController
add Chaser ChaserAnimation
add Chaser ChaserV2
set Chaser ChaserV2 enabled false
move Chaser 0,0,600");
		// Lever 2 schedules the chaser 10-25 s later; the same lever pulled as lever 4 starts the chase first.
		Run(@"set ""FPS/Main Camera"" PlayerScript progress 1
tap Interact
run 1
set ""FPS/Main Camera"" PlayerScript progress 3
set Generator interaction_player_switch bHighlightable true
tap Interact
run 26");
		// This samples z after the 26 s run and again one second later. The chaser started at z
		// 600, so a 7-unit drop (to one decimal) shows it is still moving toward the player at the
		// origin.
		float z = Find("Chaser").transform.position.z;
		Run("run 1");
		Assert.Equal(7f, z - Find("Chaser").transform.position.z, 1);
	}

	[Fact]
	public void ProgressScreenAndObjectiveBothShowOnAFirstVisit()
	{
		Play(6);
		// Both textures must be in the shown list, in this order: the progress screen first, then
		// the find-clues objective.
		Assert.Equal(new[] { "Textures/GUI/progress", "Textures/GUI/findclues" }, Get<GUIManager>("GUITextCam").shown.ConvertAll(s => s.texture.name));
	}

	// Runs frames for the seconds given; true if the light was on in any of them.
	bool Lit(string light, float seconds)
	{
		// Starts false and only ever turns true, so one lit frame is enough.
		bool lit = false;
		// Runs 60 frames per requested second, so Lit(x, 7) samples 420 frames. Sampling every
		// frame catches a light that flashes on and off, which a single end-of-run check could
		// miss.
		for (int i = 0; i < seconds * 60; i++) { EngineHost.Frame(); lit |= Get<Light>(light).enabled; }
		return lit;
	}

	[Fact]
	public void TrinketClickedStartsTheNextOneFlashing()
	{
		Play(6, @"object A/L
add A/L Light
add A/L ParticleEmitter
add A BoxCollider
add A interaction_player_trinket
move A 0,0,2
object B/L
add B/L Light
add B/L ParticleEmitter
add B interaction_player_trinket
set A interaction_player_trinket nextTrinket @B
set A interaction_player_trinket first true");
		// Before any click, B must stay dark for the whole 7 s. This shows it only starts flashing
		// once A is clicked.
		Assert.False(Lit("B/L", 7));
		Run("tap Interact");
		Assert.True(Lit("B/L", 7));
		// A was placed at z 2, so ending at the origin shows the click moved it.
		Assert.Equal(Vector3.zero, Find("A").transform.position);
		// The clicked trinket must not flash any more.
		Assert.False(Lit("A/L", 7));
	}

	/// <summary>
	/// Tape is 2 units ahead, so the first tap takes it. The TV starts at y 9, out of the way of
	/// that tap. MetalWall_Door_Closed at x 5 is where the slammed door is expected to land.
	/// </summary>
	const string Tape = @"object MetalWall_Door_Close
object MetalWall_Door_Closed
move MetalWall_Door_Closed 5,0,0
object Tape
add Tape BoxCollider
add Tape interaction_player_vhstape
move Tape 0,0,2
object TV
add TV BoxCollider
add TV interaction_player_tv
move TV 0,9,0";

	[Fact]
	public void TapeTakenSlamsTheDoorAndTheTVPlaysIt()
	{
		Play(6, Tape);
		Run("tap Interact\nrun 0.1");
		Assert.True(inventory_player_manager.HasItem("KateTape"));
		Assert.Equal("katetape", Get<GUIManager>("GUITextCam").message);
		// The closing door is expected to take the position of the closed marker, (5,0,0).
		Assert.Equal(new Vector3(5, 0, 0), Find("MetalWall_Door_Close").transform.position);
		// Moving the TV to z 2, where the tape was, lets the second tap reach it. The 5 s run lets
		// the tape play out and the next level load.
		Run("move TV 0,0,2\nrun 0.1\ntap Interact\nrun 5");
		// Playing the tape loads level 8 and removes the tape from the inventory.
		Assert.Equal(8, Application.loadedLevel);
		Assert.False(inventory_player_manager.HasItem("KateTape"));
	}

	[Fact]
	public void BearDesaturatesThenLoadsCharlie()
	{
		Play(6, @"add ""FPS/Main Camera/WeaponCamera"" DesaturateEffect
object Bear
add Bear BoxCollider
add Bear interaction_player_bear
move Bear 0,0,2");
		Run("tap Interact\nrun 4");
		Assert.True(Game.glitch.desaturation.enabled);
		// Four seconds in, the desaturation amount is expected partway, between 0.4 and 0.6.
		Assert.InRange(Game.glitch.desaturation.desaturateAmount, 0.4f, 0.6f);
		Assert.False(Game.controls.pauseable);
		// The extra 10 s, 14 s in total, is long enough for the Charlie level to load.
		Run("run 10");
		Assert.Equal(GameManager.lvl_charlie, Application.loadedLevel);
	}

	[Fact]
	public void FinalCameraCompletesTheGameAndStartsTheEnding()
	{
		Play(6, @"object Door
object Fire
object Charlie
add Charlie Charlie
add Charlie CharliePathing
object Cam
add Cam BoxCollider
add Cam interaction_player_camera
set Cam interaction_player_camera door @Door
set Cam interaction_player_camera fire @Fire
set Cam interaction_player_camera charlie @Charlie
set Cam interaction_player_camera charliepath @Charlie
move Cam 0,0,2
move Charlie 0,0,20");
		// The 50 s run covers the camera sequence up to the point where game completion is saved
		// and the fire is lit.
		Run("tap Interact\nrun 50");
		Assert.Equal(1, SaveManager.GetInt("CompletedGame"));
		Assert.True(Find("Fire").activeSelf);
		Run("run 6");
		Charlie charlie = Get<Charlie>("Charlie");
		Assert.True(charlie.endgame);
		// Charlie is expected to count two encounters by the time the ending starts.
		Assert.Equal(2, charlie.timesEncountered);
		Assert.False(Find("Fire").activeSelf);
		Assert.Equal(90f, Find("Door").transform.localEulerAngles.y, 1);
		// Charlie started at z 20, so being under 19 shows it has moved toward the player.
		Assert.True(Find("Charlie").transform.position.z < 19f);
	}

	[Fact]
	public void CharlieTurnsToThePlayerOnEnterAndExit()
	{
		// Charlie stands at (10,0,5), and its Charlie component is on the Trigger child.
		Play(6, "object Charlie/charlie\nadd Charlie/charlie Animator\nobject Charlie/Trigger\nadd Charlie/Trigger Charlie\nmove Charlie 10,0,5");
		// With the player at (0,0,5), Charlie is straight along -x. Facing -x is a yaw of 270.
		Run("move FPS 0,0,5\nenter Charlie/Trigger");
		Assert.Equal(270f, Find("Charlie").transform.eulerAngles.y, 1);
		// With the player at (20,0,5), Charlie now faces +x, a yaw of 90.
		Run("move FPS 20,0,5\nexit Charlie/Trigger");
		Assert.Equal(90f, Find("Charlie").transform.eulerAngles.y, 1);
	}

	[Fact]
	public void ToyStartsCharliesAttackOnce()
	{
		// Actor starts inactive at z 40 and should run toward the Run marker at z 30. Toy2 is a
		// second toy that must stop being active once the first is used.
		Play(6, @"object Actor inactive
add Actor Animator
add Actor GenericPathingController
add Actor CharlieChase
object Run
move Run 0,0,30
object Toy
add Toy BoxCollider
add Toy interaction_player_CharlieToy
set Toy interaction_player_CharlieToy actor @Actor
set Toy interaction_player_CharlieToy moveTo @Run
move Toy 0,0,2
object Toy2
add Toy2 interaction_player_CharlieToy
move Actor 0,0,40");
		Run("tap Interact\nrun 0.1");
		// Using the toy sets the retry checkpoint to 2.
		Assert.Equal(2, GameManager.retry);
		Assert.False(Game.controls.pauseable);
		// Toy2 going inactive is what limits the attack to a single start.
		Assert.False(Get<interaction_player_CharlieToy>("Toy2").isActive);
		Assert.Equal("toy", Get<GUIManager>("GUITextCam").message);
		Run("run 5");
		Assert.True(Find("Actor").activeSelf);
		// 18 s in total passes before the actor is expected to be running.
		Run("run 13");
		Assert.True(Get<Animator>("Actor").GetBool("Running"));
		// Below z 39 means the actor has moved off its z-40 start toward the Run marker.
		Assert.True(Find("Actor").transform.position.z < 39f);
	}

	[Fact]
	public void HomesteadDoorSlamsBehindThePlayerAndArmsTheHouseChase()
	{
		Play(15, @"object Intro/Start
add Intro/Start HomsteadIntro
object GUICam/GUI_Rec
add GUICam/GUI_Rec Renderer
object Charlie inactive
add Charlie Animator
add Charlie GenericPathingController
add Charlie CharlieChase
object Spawn
move Spawn 0,0,30
object Chase inactive
add Chase BoxCollider
add Chase StartCharlieHouseChase
set Chase StartCharlieHouseChase actor @Charlie
set Chase StartCharlieHouseChase spawn @Spawn
set Chase StartCharlieHouseChase destination @FPS
object Door
object Slam
add Slam BoxCollider
add Slam HomeSteadSlamDoor2
set Slam HomeSteadSlamDoor2 door @Door
set Slam HomeSteadSlamDoor2 closedDegrees 90
set Slam HomeSteadSlamDoor2 houseChaseTriggerToSetActive @Chase");
		// The intro blocks pausing at first. After 5 s pausing must be allowed again.
		Assert.False(Game.controls.pauseable);
		Run("run 5");
		Assert.True(Game.controls.pauseable);
		Run("enter Slam\nrun 1");
		// The slam door closes to its 90-degree setting, and the trigger's collider is turned off
		// so it cannot fire again.
		Assert.Equal(90f, Find("Door").transform.localEulerAngles.y, 1);
		Assert.False(Get<BoxCollider>("Slam").enabled);
		Run("enter Chase\nrun 0.1");
		// Entering the chase trigger sets the retry checkpoint to 3 and activates Charlie.
		Assert.Equal(3, GameManager.retry);
		Assert.False(Game.controls.pauseable);
		Assert.True(Find("Charlie").activeSelf);
		Run("run 7");
		// After 7 s the StartCharlieHouseChase component is expected gone from the Chase object.
		Assert.Null(Find("Chase").GetComponent<StartCharlieHouseChase>());
		// Charlie spawned at the Spawn marker at z 30 and heads toward the player.
		Assert.True(Find("Charlie").transform.position.z < 29f);
	}

	[Fact]
	public void DoorClickedFromItsBackSideSwingsAwayAndClosesAgain()
	{
		Play(6, @"object Door/Back
add Door BoxCollider
add Door interaction_player_clickdoor
add Door/Back interaction_player_doorhelper
set Door/Back interaction_player_doorhelper bFrontSide false
move Door 0,0,2");
		// bFrontSide false on the Back helper marks the player as behind the door. The door then
		// swings to 270 degrees, away from the player.
		Run("enter Door/Back\ntap Interact\nrun 1.5");
		Assert.Equal(270f, Find("Door").transform.localEulerAngles.y, 1);
		Run("tap Interact\nrun 1.5");
		// A second tap must bring the door back to closed.
		Assert.True(Get<interaction_player_clickdoor>("Door").isClosed());
	}

	/// <summary>
	/// This is the loss and retry-menu scene shared by the loss tests. The first caught-player test
	/// respawns at Teleport (3,0,0). With GameManager.retry set to 2, the respawn is at Teleport2
	/// (0,0,7).
	/// </summary>
	const string Retry = @"object YouLose/RetryMenu/Retry
add YouLose/RetryMenu/Retry Renderer
add YouLose/RetryMenu/Retry retrymenu_retry
object YouLose/RetryMenu/Quit
add YouLose/RetryMenu/Quit Renderer
add YouLose/RetryMenu/Quit retrymenu_quit
object Teleport
move Teleport 3,0,0
object Teleport2
move Teleport2 0,0,7
add YouLose Vignetting
";

	[Fact]
	public void CaughtPlayerLosesSanityThenRetriesFromTheCheckpoint()
	{
		// SlenderMan placed 1.5 units ahead is expected to catch the player as the level starts.
		Play(6, Retry + "object SlenderMan\nadd SlenderMan SlenderMan\nmove SlenderMan 0,0,1.5");
		PlayerScript view = Game.view;
		Assert.True(view.caught);
		// Right after the catch, sanity is expected between 60 and 80, controls are taken away,
		// and the scared sound is audible.
		Assert.InRange(view.Sanity, 60f, 80f);
		Assert.False(Game.controls.hasControl());
		Assert.True(Game.audioEngine.scared.Volume() > 0.2f);
		Run("run 10");
		Assert.True(view.lost);
		// Once the loss screen shows, sanity is expected to be set back to 95.
		Assert.Equal(95f, view.Sanity);
		Assert.True(Get<Camera>("YouLose").enabled);
		Assert.True(Find("YouLose/RetryMenu").activeSelf);
		Run("click YouLose/RetryMenu/Retry\nrun 3");
		Assert.False(Game.view.lost);
		Assert.Equal(new Vector3(3, 0, 0), Game.player.transform.position);
	}

	[Fact]
	public void RetryKeepsAHigherCheckpoint()
	{
		Play(6, Retry);
		// Setting the checkpoint to 2 before the loss must make the retry use Teleport2 rather
		// than Teleport.
		GameManager.retry = 2;
		Game.endgame.PlayerLost(false);
		// The 1.5 s run lets the retry menu appear before the click.
		Run("run 1.5\nclick YouLose/RetryMenu/Retry\nrun 3");
		Assert.Equal(new Vector3(0, 0, 7), Game.player.transform.position);
	}

	/// <summary>
	/// The Quit button and the Show Menu input must both lead to level 4.
	/// </summary>
	[Theory]
	[InlineData("click YouLose/RetryMenu/Quit")]
	[InlineData("tap \"Show Menu\"")]
	public void LossMenuLeavesForTheMainMenu(string action)
	{
		Play(6, Retry);
		Game.endgame.PlayerLost(false);
		Run("run 1.5\n" + action + "\nrun 4");
		Assert.Equal(4, Application.loadedLevel);
	}

	/// <summary>
	/// When a level is passed to PlayerLost, that level loads instead of the menu, whether or not
	/// the effect is shown.
	/// </summary>
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void LossWithALevelLoadsItInsteadOfTheRetryMenu(bool effect)
	{
		Play(6, Retry);
		Game.endgame.PlayerLost(effect, 9);
		Run("run 7");
		Assert.Equal(9, Application.loadedLevel);
	}

	[Fact]
	public void ThirdFacilityDeathUnlocksTheAchievement()
	{
		Play(7, Retry);
		// Level 7 starts with two deaths, so this loss is the third. The test expects the count to
		// reach 3 and the achievement to be saved.
		GameManager.timesKilled = 2;
		Game.endgame.PlayerLost(false);
		Run("run 1.5");
		Assert.Equal(3, GameManager.timesKilled);
		Assert.Contains("YOUTRIED_ACHIEVEMENT_1", SaveManager.GetString("Achievements"));
	}

	[Fact]
	public void GlitchFollowsTheMissingSanity()
	{
		Play(6);
		// With sanity at 20, 80 of 100 points are missing. san1 and scared are expected at 0.8 and
		// san3 at 0.5, and the noise effect turns on.
		Game.view.Sanity = 20;
		Run("run 0.5");
		AudioEngine a = Game.audioEngine;
		Assert.Equal(0.8f, a.san1.Volume(), 3);
		Assert.Equal(0.5f, a.san3.Volume(), 3);
		Assert.Equal(0.8f, a.scared.Volume(), 3);
		Assert.True(Game.glitch.noise.enabled);
		// At full sanity san1 falls to 0 and noise turns off, but scared is expected to stay at
		// 0.55.
		Game.view.Sanity = 100;
		Run("run 0.5");
		Assert.Equal(0f, a.san1.Volume());
		Assert.False(Game.glitch.noise.enabled);
		Assert.Equal(0.55f, a.scared.Volume(), 2);
	}

	[Fact]
	public void IdleTimerRaisesTheLevelAndLayersTheMusic()
	{
		// Speed 0 at z 500 keeps SlenderMan from catching the player while the music and level
		// changes are checked.
		Play(6, "object SlenderMan\nadd SlenderMan SlenderMan\nset SlenderMan SlenderMan speed 0\nmove SlenderMan 0,0,500\nset \"FPS/Main Camera\" PlayerScript toolong 50");
		PlayerScript view = Game.view;
		AudioEngine a = Game.audioEngine;
		Assert.Equal(1, view.level);
		Assert.True(a.music1.isPlaying());
		Assert.Equal(15000, view.toolongtimer);
		// Progress 2 switches the music to music2, with fog target 0.04 and minrange 60.
		view.ProgressChange(2);
		Assert.True(a.music2.isPlaying());
		Assert.False(a.music3.isPlaying());
		Assert.Equal(0.04f, Game.fog.targetfog, 3);
		Assert.Equal(60f, view.minrange, 3);
		// With SlenderMan disabled, a further progress change stops both music1 and music2.
		Game.slender.isEnabled(false);
		view.ProgressChange();
		Assert.False(a.music1.isPlaying() || a.music2.isPlaying());
	}

	[Fact]
	public void ForestGateOpensAndBirdsFlyUp()
	{
		Play(6, @"object Gate
object GateTrigger
add GateTrigger OpenGate
set GateTrigger OpenGate gate @Gate
object Birds inactive
object BirdTrigger
add BirdTrigger BirdsLaunch
set BirdTrigger BirdsLaunch Birds @Birds");
		Run("enter GateTrigger");
		// The gate trigger turns the gate to a yaw of 40 and then deactivates itself.
		Assert.Equal(40f, Find("Gate").transform.eulerAngles.y, 3);
		Assert.False(Find("GateTrigger").activeSelf);
		// The bird trigger is entered 20 times. Afterwards the birds must be active at y 50.
		for (int i = 0; i < 20; i++) Run("enter BirdTrigger");
		Run("run 1.5");
		Assert.True(Find("Birds").activeSelf);
		Assert.Equal(50f, Find("Birds").transform.position.y, 2);
	}

	[Fact]
	public void FacilitySmokeEndsTheGameAndTheFireWallAdvances()
	{
		// The firewall start markers are at z 10 and the end markers at z 20. Floor is 1 unit tall
		// at the origin, so its top face is at y 0.5.
		Play(7, Retry + @"object Smoke
add Smoke SmokeDetector
object ""Firewall LeftPoint""
move ""Firewall LeftPoint"" 3,1,10
object ""Firewall RightPoint""
move ""Firewall RightPoint"" 0,1,10
object ""Firewall LeftEndPoint""
move ""Firewall LeftEndPoint"" 3,1,20
object ""Firewall RightEndPoint""
move ""Firewall RightEndPoint"" 0,1,20
object Floor
add Floor BoxCollider
set Floor BoxCollider size 50,1,50
object Wall
add Wall EffectTrackerBehaviour
add Wall FireWall");
		EffectTrackerBehaviour fire = Get<EffectTrackerBehaviour>("Wall");
		Run("run 0.1");
		// The expected points span x 0 to 2 between the right and left markers. Their y is 0.5,
		// the top of Floor, not the markers' y of 1.
		Assert.Equal(new[] { new Vector3(0, 0.5f, 10), new Vector3(1, 0.5f, 10), new Vector3(2, 0.5f, 10) }, fire.emissionPoints);
		Run("run 1");
		// One second later a point at z 11 shows the wall has moved from z 10 toward the end
		// markers.
		Assert.Contains(new Vector3(0, 0.5f, 11), fire.emissionPoints);
		Run("enter Smoke\nrun 0.1");
		// The escape message appears at once, but the loss is expected only after a further 3 s.
		Assert.Equal("escape", Get<GUIManager>("GUITextCam").message);
		Assert.False(Game.view.lost);
		Run("run 3");
		Assert.True(Game.view.lost);
		Assert.Contains("ESCAPED_ACHIEVEMENT_1", SaveManager.GetString("Achievements"));
	}

	[Fact]
	public void LastProgressMarkerWithoutTheFollowerRaisesNoError()
	{
		// Progress starts at 7, so entering the marker makes it 8. The scene has no follower for
		// the marker to act on.
		Play(6, "object SlenderMan\nadd SlenderMan SlenderMan\nset SlenderMan SlenderMan speed 0\nmove SlenderMan 0,0,500\nobject Marker\nadd Marker ProgressMarker\nset \"FPS/Main Camera\" PlayerScript progress 7");
		Run("enter Marker");
		Assert.Equal(8, Game.view.progress);
		// The log must contain no exception text even though the follower is absent.
		Assert.DoesNotContain("Exception", log.ToString());
	}

	[Fact]
	public void FireTriggerPutsOutTheFire()
	{
		Play(9, "object Fire\nobject Gone\nadd Gone FireGone\nset Gone FireGone fire @Fire");
		Run("enter Gone");
		// The trigger must deactivate both the fire and itself.
		Assert.False(Find("Fire").activeSelf || Find("Gone").activeSelf);
	}

	/// <summary>
	/// Only the large emitter has both an EffectTrackerBehaviour and the LARGE type. The large fire
	/// point at z 10 is where it is expected to emit.
	/// </summary>
	const string Fire = @"object ""FirePoints/Fire Large""
move ""FirePoints/Fire Large"" 0,0,10
object ""Fire Emitter Large""
add ""Fire Emitter Large"" EffectTrackerBehaviour
add ""Fire Emitter Large"" FirePoints
set ""Fire Emitter Large"" FirePoints type LARGE
object ""Fire Emitter Medium""
add ""Fire Emitter Medium"" FirePoints
object ""Fire Emitter Small""
add ""Fire Emitter Small"" FirePoints
";

	[Fact]
	public void MountainRocksCollapseIntoFireAndTheFallEndsInTheCredits()
	{
		Play(9, Fire + @"object Barricade
object TV
object TVShack
object Tower inactive
object Rocks
add Rocks BoxCollider
add Rocks CollapseRocks
set Rocks CollapseRocks TV @TV
set Rocks CollapseRocks TVShack @TVShack
set Rocks CollapseRocks towerfirelight @Tower
object Door
add Door interaction_player_clickdoor
object End
add End BoxCollider
add End End
set End End door @Door
object Body
add Body Rigidbody
add Body EndHitGround");
		// Barricade is created active, so being inactive here shows something turned it off at
		// level start.
		Assert.False(Find("Barricade").activeSelf);
		Run("enter Rocks\nrun 0.2");
		Assert.False(Find("TV").activeSelf || Find("TVShack").activeSelf);
		// Entering the rocks hides the TV and shack, activates the tower light and barricade,
		// lights the large fire point and starts the fire ambiance.
		Assert.True(Find("Tower").activeSelf && Find("Barricade").activeSelf);
		Assert.Contains(new Vector3(0, 0, 10), Get<EffectTrackerBehaviour>("Fire Emitter Large").emissionPoints);
		Assert.NotNull(Game.player.GetComponent<PlayWithTime>());
		Assert.True(Game.ambiance.fire);
		Assert.False(Get<BoxCollider>("Rocks").enabled);
		Run("enter End\nrun 1.5");
		Assert.True(Get<interaction_player_clickdoor>("Door").bIsBarricaded);
		// The End trigger barricades the door and turns it to a yaw of 259.
		Assert.Equal(259f, Find("Door").transform.eulerAngles.y, 1);
		Assert.False(Get<BoxCollider>("End").enabled);
		// Colliding the falling body turns on EndHitGround. After a further 15 s the credits
		// level, 10, is loaded.
		Run("collide Body\nrun 0.1");
		Assert.True(Get<EndHitGround>("Body").enabled);
		Assert.False(Game.glitch.scaredsound);
		Run("run 15");
		Assert.Equal(10, Application.loadedLevel);
	}

	[Fact]
	public void CollapsingTreesSetFireOncePerTree()
	{
		Play(9, Fire + @"object FireVolumeLarge
add FireVolumeLarge FireVolume
set FireVolumeLarge FireVolume fireDamage 2
add ""Fire Emitter Small"" EffectTrackerBehaviour
object Trees/Tree/Trunk
object ""Trees/Fire Small""
move ""Trees/Fire Small"" 5,0,5
add Trees BoxCollider
add Trees CollapseTrees");
		Run("enter Trees\nrun 0.5");
		// The trunk's parent object gets TreeHitGround. The Fire Small marker must not get a
		// Rigidbody.
		Assert.NotNull(Find("Trees/Tree").GetComponent<TreeHitGround>());
		Assert.Null(Find("Trees/Fire Small").GetComponent<Rigidbody>());
		// The fire damage of 2 set on FireVolumeLarge is expected on the Trees object as well.
		Assert.Equal(2f, Get<FireVolume>("Trees").fireDamage);
		// Two collisions of the same tree must still add only one emission point, at the marker's
		// (5,0,5).
		Run("collide Trees/Tree\ncollide Trees/Tree");
		EffectTrackerBehaviour fire = Get<EffectTrackerBehaviour>("Fire Emitter Small");
		Assert.Single(fire.emissionPoints, new Vector3(5, 0, 5));
	}

	[Fact]
	public void FlashbackKeepsFinishedLevelsUntilTheMainMenu()
	{
		// Levels 8 and 15 are played and 16 is visited twice. On the second visit KateItems is
		// expected hidden, since the earlier levels count as finished.
		Run("scene 4\n" + Menu + "scene 8\n" + Rig + "scene 15\n" + Rig + "scene 16\n" + Rig + @"object TVCam
add TVCam Camera
object KateItems
object cb_39
object KateHomesteadLevelCompletePoint
object MetalWall_Door_Close
object MetalWall_Door_Closed
play 8
run 1
play 16
run 1
play 15
run 1
play 16
run 1");
		Assert.False(Find("KateItems").activeSelf);
		// Returning to the main menu, level 4, must clear both completion flags.
		Run("play 4\nrun 1");
		Assert.False(FlashbackManager.kateLevelCompleted || FlashbackManager.homesteadLevelCompleted);
	}
}
