/*
 * Drives the main menu (level 4) and the purchase screen (level 18) through script lines: clicks,
 * hovers, drags and timed runs. It checks which level is loaded, what the labels show and what is
 * saved. Each test adds its own objects to GameTest's base menu text, and MainMenu loads the scene
 * and runs it for a second before any clicking. Statics that survive between tests are reset here
 * and in GameTest, because every test builds a new scene in the same process.
 */
using UnityEngine;
using Xunit;

public class FrontEndTests : GameTest
{
	/// <summary>
	/// Runs after GameTest's constructor, on top of the saves and loading flags it clears. The
	/// volume starts at 1 because the volume test expects the knob at the place for that level.
	/// </summary>
	public FrontEndTests()
	{
		CreepyPastaStates.menustate = 0;
		DebugScript.unlockscrapbook = false;
		AudioListener.volume = 1f;
	}


	// The main menu plus the given lines, loaded and run for a second.
	void MainMenu(string extra) { Run("scene 4\n" + Menu + extra + "\nplay 4\nrun 1"); }

	/// <summary>
	/// Only a tile whose save key is set can load. The forest tile is locked, so hovering doesn't
	/// mark it and clicking leaves level 4 with nothing loading. The factory tile, unlocked by key
	/// "7", starts the Loader: level 4 is still loaded half a second later, and level 7 is loaded
	/// after 1.5 seconds more.
	/// </summary>
	[Fact]
	public void StageSelectLoadsUnlockedTilesThroughTheLoaderAndIgnoresLockedOnes()
	{
		SaveManager.SetInt("7", 1);
		MainMenu("object Intro/MAIN/Factory\nadd Intro/MAIN/Factory Renderer\nadd Intro/MAIN/Factory stagemenu_factory");
		Run("hover Intro/MAIN/Forest\nclick Intro/MAIN/Forest\nrun 2");
		Assert.False(Get<stagemenu_forest>("Intro/MAIN/Forest").hovered);
		Assert.False(GameManager.loading);
		Assert.Equal(4, Application.loadedLevel);
		Run("hover Intro/MAIN/Factory\nclick Intro/MAIN/Factory\nrun 0.5");
		Assert.True(Get<stagemenu_factory>("Intro/MAIN/Factory").hovered);
		Assert.True(Get<LoadingScreen>("Loader").loading);
		Assert.Equal(4, Application.loadedLevel);
		Run("run 1.5");
		Assert.Equal(7, Application.loadedLevel);
	}

	/// <summary>
	/// With menustate 1, the poster click sets the state to 2 and fades to black without the
	/// Loader. Two seconds in, alpha is between 0.9 and 0.95 and both cameras are off. The message
	/// is shown by the fourth second while level 4 is still loaded, and the house level is loaded
	/// by the tenth.
	/// </summary>
	[Fact]
	public void ExtraPosterHoldsABlackLoadShowsTheMessageThenLoadsTheHouse()
	{
		CreepyPastaStates.menustate = 1;
		MainMenu("object Intro/MAIN/Poster\nadd Intro/MAIN/Poster Renderer\nadd Intro/MAIN/Poster crp_stagemenu_base\nseed 1");
		LoadingScreen loader = Get<LoadingScreen>("Loader");
		Run("click Intro/MAIN/Poster\nrun 2");
		Assert.Equal(2, CreepyPastaStates.menustate);
		Assert.False(loader.loading);
		Assert.InRange(loader.alphaFadeValue, 0.9f, 0.95f);
		Assert.False(Get<Camera>("GUICam").enabled);
		Assert.False(Get<Camera>("Intro").enabled);
		Run("run 2");
		Assert.Equal("crp_findyou", Get<GUIManager>("GUITextCam").message);
		Assert.Equal(4, Application.loadedLevel);
		Run("run 6");
		Assert.Equal(CreepyPastaStates.lvl_house, Application.loadedLevel);
	}

	/// <summary>
	/// Best times are read per difficulty. With Difficulty unset, the forest shows ForestTimeEasy,
	/// 3725 seconds as 1H 2M 5S; with Difficulty 1 it shows ForestTime, 65 seconds as 1M 5S. A key
	/// with no save shows ???. The completion label goes from UNFINISHED to HARDCORE once
	/// CompletedGame and DifficultyCompleted 2 are saved.
	/// </summary>
	[Fact]
	public void StatsScreenShowsBestTimesOfTheDifficultyAndTheCompletedDifficulty()
	{
		SaveManager.SetInt("ForestTimeEasy", 3725);
		SaveManager.SetInt("ForestTime", 65);
		MainMenu(@"object Intro/MAIN/Stats
add Intro/MAIN/Stats Renderer
add Intro/MAIN/Stats menu_base
set Intro/MAIN/Stats menu_base menu LEADERBOARD
object Intro/LEADERBOARD inactive
object Intro/LEADERBOARD/Forest/Value
object Intro/LEADERBOARD/Intro/Value
object Intro/LEADERBOARD/Done/Value
add Intro/LEADERBOARD/Forest/Value TextMesh
add Intro/LEADERBOARD/Intro/Value TextMesh
add Intro/LEADERBOARD/Done/Value TextMesh
add Intro/LEADERBOARD/Forest statsmenu_base
set Intro/LEADERBOARD/Forest statsmenu_base time ForestTime
add Intro/LEADERBOARD/Intro statsmenu_base
set Intro/LEADERBOARD/Intro statsmenu_base time IntroTime
add Intro/LEADERBOARD/Done statsmenu_difficulty");
		Run("click Intro/MAIN/Stats\nrun 0.1");
		Assert.Equal("1H 2M 5S", Get<TextMesh>("Intro/LEADERBOARD/Forest/Value").text);
		Assert.Equal("???", Get<TextMesh>("Intro/LEADERBOARD/Intro/Value").text);
		Assert.Equal("UNFINISHED", Get<TextMesh>("Intro/LEADERBOARD/Done/Value").text);
		SaveManager.SetInt("Difficulty", 1);
		SaveManager.SetInt("CompletedGame", 1);
		SaveManager.SetInt("DifficultyCompleted", 2);
		// Turning the menu off and on again makes it read the saves anew.
		Find("Intro/LEADERBOARD").SetActive(false);
		Find("Intro/LEADERBOARD").SetActive(true);
		Assert.Equal("1M 5S", Get<TextMesh>("Intro/LEADERBOARD/Forest/Value").text);
		Assert.Equal("HARDCORE", Get<TextMesh>("Intro/LEADERBOARD/Done/Value").text);
	}

	const string Opt = "Intro/OPTIONS_GAMEPLAY/";

	/// <summary>
	/// Backward from the first choice gives 30FPS, forward from there wraps to OFF and then to
	/// 60FPS, which saves 1. Hovering moves the hoverer to the item's height, 2. The saved setting
	/// only takes effect when a level loads, so vSyncCount is checked after playing level 6.
	/// </summary>
	[Fact]
	public void OptionsStepBothWaysWrappingAtTheEndsAndVSyncAppliesAtTheNextLevel()
	{
		MainMenu("move Intro/OPTIONS_GAMEPLAY/VSync 0,2,0\nset Intro/OPTIONS_GAMEPLAY/VSync optionsmenu_vsync dir false");
		optionsmenu_vsync vsync = Get<optionsmenu_vsync>(Opt + "VSync");
		Run("click Intro/MAIN/Options\nrun 0.1\nhover " + Opt + "VSync\nclick " + Opt + "VSync");
		Assert.Equal(2f, Find(Opt + "Hoverer").transform.localPosition.y);
		Assert.Equal("30FPS", Get<TextMesh>(Opt + "VSync/Label").text);
		vsync.dir = true;
		Run("click " + Opt + "VSync");
		Assert.Equal("OFF", Get<TextMesh>(Opt + "VSync/Label").text);
		Run("click " + Opt + "VSync");
		Assert.Equal("60FPS", Get<TextMesh>(Opt + "VSync/Label").text);
		Assert.Equal(1, SaveManager.GetInt("VSync"));
		Play(6);
		Assert.Equal(1, QualitySettings.vSyncCount);
	}

	/// <summary>
	/// Each row gives the component, its save key, the value saved after one click and the label
	/// shown. The shader row's LOW shows that the label need not come from the options line set on
	/// the item.
	/// </summary>
	[Theory]
	[InlineData("optionsmenu_shaders", "ShaderQuality", 0, "LOW")]
	[InlineData("optionsmenu_ssao", "SSAO", 0, "OFF")]
	[InlineData("optionsmenu_resolution", "ScreenWidth", 1280, "1280X720")]
	public void OptionClickSavesTheNextChoice(string type, string key, int saved, string label)
	{
		MainMenu("object " + Opt + "Item/Label\nadd " + Opt + "Item/Label TextMesh\nadd " + Opt + "Item " + type
			+ "\nset " + Opt + "Item " + type + " options OFF;ON");
		Run("click Intro/MAIN/Options\nrun 0.1\nclick " + Opt + "Item");
		Assert.Equal(saved, SaveManager.GetInt(key));
		Assert.Equal(label, Get<TextMesh>(Opt + "Item/Label").text);
	}

	/// <summary>
	/// Turning VR on saves VREnabled 1 and reloads the menu, so the log holds two level 4 loads:
	/// the first play and the reload. Splitting on the marker gives one more piece than there are
	/// markers, hence the minus 1.
	/// </summary>
	[Fact]
	public void VrOptionSavesTheModeAndReloadsTheLevel()
	{
		MainMenu("object Debug\nadd Debug DebugScript\nobject " + Opt + "VR/Label\nadd " + Opt + "VR/Label TextMesh\nadd " + Opt
			+ "VR optionsmenu_vr\nset " + Opt + "VR optionsmenu_vr options OFF;ON");
		Run("click Intro/MAIN/Options\nrun 0.1\nclick " + Opt + "VR\nrun 0.5");
		Assert.Equal(1, SaveManager.GetInt("VREnabled"));
		Assert.True(GameManager.loading);
		Run("run 2");
		Assert.Equal(2, log.ToString().Split("-- level 4 loads").Length - 1);
		Run("click Intro/MAIN/Options\nrun 0.1");
		Assert.Equal("ON", Get<TextMesh>(Opt + "VR/Label").text);
	}

	/// <summary>
	/// Knob x follows volume linearly, x = 10 × volume + 3.5. Volume 1 puts the knob at 13.5, the
	/// limit 1.05 at 14 after two Up clicks, and the drag to the screen centre at 9, which is
	/// volume 0.55. Each value is both applied to AudioListener and saved.
	/// </summary>
	[Fact]
	public void VolumeButtonsStepTheSliderToItsLimitAndDraggingSetsIt()
	{
		MainMenu(@"object Intro/OPTIONS_GAMEPLAY/Volume/Knob
move Intro/OPTIONS_GAMEPLAY/Volume 0,0,5
add Intro/OPTIONS_GAMEPLAY/Volume BoxCollider
add Intro/OPTIONS_GAMEPLAY/Volume slider_volume
set Intro/OPTIONS_GAMEPLAY/Volume slider_volume slider @Intro/OPTIONS_GAMEPLAY/Volume/Knob
set Intro/OPTIONS_GAMEPLAY/Volume slider_volume guiCAM @GUICam
object Intro/OPTIONS_GAMEPLAY/Up
add Intro/OPTIONS_GAMEPLAY/Up optionsmenu_volume
set Intro/OPTIONS_GAMEPLAY/Up optionsmenu_volume SliderSettings @Intro/OPTIONS_GAMEPLAY/Volume
set Intro/OPTIONS_GAMEPLAY/Up optionsmenu_volume Slider @Intro/OPTIONS_GAMEPLAY/Volume/Knob
mouse 960 540");
		Run("click Intro/MAIN/Options\nrun 0.1");
		Transform knob = Find(Opt + "Volume/Knob").transform;
		Assert.Equal(13.5f, knob.localPosition.x, 3);
		Run("click " + Opt + "Up\nclick " + Opt + "Up");
		Assert.Equal(14f, knob.localPosition.x, 3);
		Assert.Equal(1.05f, AudioListener.volume, 3);
		Assert.Equal(1.05f, SaveManager.GetFloat("Volume"), 3);
		Run("drag " + Opt + "Volume\nup " + Opt + "Volume");
		Assert.Equal(9f, knob.localPosition.x, 3);
		Assert.Equal(0.55f, AudioListener.volume, 3);
		Assert.Equal(0.55f, SaveManager.GetFloat("Volume"), 3);
		// Reopened and released where it stands, the slider reads back the saved volume.
		Find(Opt + "Volume").SetActive(false);
		Find(Opt + "Volume").SetActive(true);
		Run("up " + Opt + "Volume");
		Assert.Equal(0.55f, SaveManager.GetFloat("Volume"), 3);
	}

	/// <summary>
	/// On opening, the knob moves from its preset 9 to 4 + 10/3, about 7.333, the place for the
	/// gamma of 1 that the save still holds. Dragging applies 1.25 to the effect at once but leaves
	/// the saved 1; only the release writes 1.25.
	/// </summary>
	[Fact]
	public void GammaSliderAppliesWhileDraggingAndSavesOnRelease()
	{
		MainMenu(@"add GUICam GammaCorrectionEffect
object Intro/OPTIONS_GAMEPLAY/Gamma/Knob
set Intro/OPTIONS_GAMEPLAY/Gamma/Knob Transform localPosition 9,0,0
move Intro/OPTIONS_GAMEPLAY/Gamma 0,0,5
add Intro/OPTIONS_GAMEPLAY/Gamma BoxCollider
add Intro/OPTIONS_GAMEPLAY/Gamma slider_gamma
set Intro/OPTIONS_GAMEPLAY/Gamma slider_gamma slider @Intro/OPTIONS_GAMEPLAY/Gamma/Knob
set Intro/OPTIONS_GAMEPLAY/Gamma slider_gamma guiCAM @GUICam
mouse 960 540");
		Run("click Intro/MAIN/Options\nrun 0.1");
		Assert.Equal(4f + 10f / 3f, Find(Opt + "Gamma/Knob").transform.localPosition.x, 3);
		Run("drag " + Opt + "Gamma");
		Assert.Equal(1.25f, Get<GammaCorrectionEffect>("GUICam").gamma, 3);
		Assert.Equal(1f, SaveManager.GetFloat("Gamma"));
		Run("up " + Opt + "Gamma");
		Assert.Equal(1.25f, SaveManager.GetFloat("Gamma"), 3);
	}

	const string Book = "Intro/EXTRAS_SCRAPBOOK/Scrapbook Menu";

	// A collectable page served from Resources "Prefabs/Collectable".
	static string Page(string name)
	{
		// Each page is a scene object that is also registered under Prefabs/Collectable. The
		// focused pages checked below are clones named with "(Clone)".
		return "object " + name + "\nadd " + name + " Renderer\nadd " + name + " BoxCollider\nadd " + name
			+ " interaction_player_readable\nprefab Prefabs/Collectable/" + name + " " + name + "\n";
	}

	/// <summary>
	/// Only cb_01 and cb_03 of the three pages are saved as found. Two clicks right leave index 1,
	/// showing item 2 of 3 as a cb_03 clone, and the cb_01 clone is destroyed. Left then View
	/// brings cb_01 back with its readable component enabled and a Displaying line logged.
	/// </summary>
	[Fact]
	public void ScrapbookBrowsesTheCollectedItemsAndViewsOne()
	{
		SaveManager.SetInt("cb_01", 1);
		SaveManager.SetInt("cb_03", 1);
		MainMenu(Page("cb_01") + Page("cb_02") + Page("cb_03") + @"add ""Intro/EXTRAS_SCRAPBOOK/Scrapbook Menu/Button - ArrowLeft"" Renderer
add ""Intro/EXTRAS_SCRAPBOOK/Scrapbook Menu/Button - ArrowLeft"" scrapbook_arrow
set ""Intro/EXTRAS_SCRAPBOOK/Scrapbook Menu/Button - ArrowLeft"" scrapbook_arrow direction true
add ""Intro/EXTRAS_SCRAPBOOK/Scrapbook Menu/Button - ArrowRight"" Renderer
add ""Intro/EXTRAS_SCRAPBOOK/Scrapbook Menu/Button - ArrowRight"" scrapbook_arrow
add ""Intro/EXTRAS_SCRAPBOOK/Scrapbook Menu/Button - View"" scrapbook_view");
		Run("click Intro/MAIN/Scrapbook\nrun 0.1");
		scrapbook_manager book = Get<scrapbook_manager>(Book);
		Assert.Equal("FOUND ITEM 1 OF 3", Get<TextMesh>(Book + "/Info").text);
		Assert.Equal("cb_01(Clone)", book.focused.name);
		string right = "click \"" + Book + "/Button - ArrowRight\"\nrun 0.5\n";
		Run(right + right);
		Assert.Equal(1, book.GetCurrentIndex());
		Assert.Equal("FOUND ITEM 2 OF 3", Get<TextMesh>(Book + "/Info").text);
		Assert.Equal("cb_03(Clone)", book.focused.name);
		Assert.Null(GameObject.Find("cb_01(Clone)"));
		Run("click \"" + Book + "/Button - ArrowLeft\"\nrun 0.5\nclick \"" + Book + "/Button - View\"\nrun 0.1");
		Assert.Equal("cb_01(Clone)", book.focused.name);
		Assert.True(book.focused.GetComponent<interaction_player_readable>().enabled);
		Assert.Contains("Displaying", log.ToString());
	}

	/// <summary>
	/// Hovering swaps in the "over" texture at full alpha, and leaving drops alpha to 0.8. Two
	/// seconds after the click, buy leaves level 18 loaded, return has loaded level 2, and exit
	/// requests quit.
	/// </summary>
	[Theory]
	[InlineData("purchasemenu_buy", 18, false)]
	[InlineData("purchasemenu_return", 2, false)]
	[InlineData("purchasemenu_exit", 18, true)]
	public void PurchaseMenuButtons(string type, int level, bool quits)
	{
		Run("scene 18\nobject Loader\nadd Loader LoadingScreen\nobject Button\nadd Button Renderer\nadd Button " + type
			+ "\nset Button " + type + " mouseOver asset over\nplay 18\nrun 0.5\nhover Button");
		Renderer button = Get<Renderer>("Button");
		Assert.Equal("over", button.material.mainTexture.name);
		Assert.Equal(1f, button.material.color.a);
		Run("leave Button");
		Assert.Equal(0.8f, button.material.color.a, 3);
		Run("click Button\nrun 2");
		Assert.Equal(level, Application.loadedLevel);
		Assert.Equal(quits, EngineHost.QuitRequested);
	}

	// Clicking the tab of the menu shown keeps the menu Back returns to.
	[Fact]
	public void BackAfterReclickingTheShownTabReturnsToTheMenuBefore()
	{
		MainMenu(@"object Intro/OPTIONS_GAMEPLAY/Tab
add Intro/OPTIONS_GAMEPLAY/Tab Renderer
add Intro/OPTIONS_GAMEPLAY/Tab tab_base
set Intro/OPTIONS_GAMEPLAY/Tab tab_base menu OPTIONS_GAMEPLAY
object Intro/OPTIONS_GAMEPLAY/Back
add Intro/OPTIONS_GAMEPLAY/Back Renderer
add Intro/OPTIONS_GAMEPLAY/Back menu_back_leaderboard");
		Run("click Intro/MAIN/Options\nrun 0.1\nclick Intro/OPTIONS_GAMEPLAY/Tab\nrun 0.1\nclick Intro/OPTIONS_GAMEPLAY/Back\nrun 0.1");
		// Back must lead to MAIN, the menu shown before options, and not to the options tab that
		// was clicked again.
		Assert.Same(Find("Intro/MAIN"), Get<menu_manager>("Intro").activeMenu);
		Assert.True(Find("Intro/MAIN").activeSelf);
		Assert.False(Find("Intro/OPTIONS_GAMEPLAY").activeSelf);
	}

	/// <summary>
	/// The Forest collider comes from the base menu and the other two are added here. The pad
	/// controller starts disabled so that enabling it can be seen.
	/// </summary>
	[Fact]
	public void DismissingThePopupHidesItTurnsMenuCollidersOffAndGivesThePadBack()
	{
		MainMenu("add Intro/MAIN/Options BoxCollider\nadd Intro/MAIN/Scrapbook BoxCollider\nobject Pad\nadd Pad GamePadMenuControl\nset Pad GamePadMenuControl enabled false");
		GlobalMessagePopup.DismissMessage(true);
		Assert.False(GlobalMessagePopup.isActive);
		Assert.False(Get<BoxCollider>("Intro/MAIN/Forest").enabled);
		Assert.False(Get<BoxCollider>("Intro/MAIN/Options").enabled);
		Assert.True(Get<GamePadMenuControl>("Pad").enabled);
	}
}
