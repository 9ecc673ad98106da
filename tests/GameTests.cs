/*
 * Each test rebuilds the scene through Start, sends commands through Program.Execute as a user
 * would type them, and checks the text that Show and the scripts print into a captured console.
 * Shows looks only at the output of its own show command, while Printed counts matches over all
 * output since the test began. The scene, PlayerPrefs and the Instance fields are static, which is
 * why the assembly disables parallel runs.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test drives the example's scene with its typed commands and reads the lines it prints.
/// </summary>
public class GameTests {

	readonly StringWriter output = new StringWriter();

	public GameTests() {
		// Each test gets a fresh class instance and writer, so output from one test never reaches
		// the next test's Printed counts.
		Console.SetOut(output);
	}

	static void Start(bool separated = false, int savedLevel = 0) {
		SceneBuilder.Build(separated);
		// Set after Build, whose Engine.Clear empties PlayerPrefs, and before the first Run wakes
		// the scripts that read it.
		PlayerPrefs.SetInt("LastLevel", savedLevel);
		Engine.Run(0);
	}

	static void Do(params string[] commands) {
		foreach(string command in commands) {
			Program.Execute(command);
		}
	}

	void Shows(params string[] lines) {
		// Offset into the captured text, so only this show's lines are searched.
		int start = output.GetStringBuilder().Length;
		Do("show");
		string shown = output.ToString().Substring(start);
		foreach(string line in lines) {
			// The newline makes each expected line match to its end: "windows: MainMenuWnd" fails
			// against "windows: MainMenuWnd PreCloseWnd". Lines joined by "\n" also check that
			// they print in that order.
			Assert.Contains(line + "\n", shown);
		}
	}

	void Printed(string text, int times = 1) {
		// Counts non-overlapping literal matches across everything printed since the test began.
		Assert.Equal(times, Regex.Matches(output.ToString(), Regex.Escape(text)).Count);
	}

	[Fact]
	public void StartShowsMainMenuOnlyAndOpensLevelsUpToTheSavedOne() {
		Start(savedLevel: 1);
		Shows("windows: MainMenuWnd", "loading window: hidden");
		// A saved level of 1 leaves levels 1 and 2 open and locks level 3.
		Assert.Equal(new[] { false, false, true }, LevelCtrl.Instance.LevelsList.ConvertAll(level => level.IsBlocked));
	}

	[Fact]
	public void EachShowButPreCloseLeavesOneWindow() {
		Start();
		Do("click UIRoot ShowLevelSelectWnd", "click UIRoot ShowPreCloseWnd");
		Shows("windows: LevelSelectWnd PreCloseWnd");
		Do("click UIRoot ShowPauseWnd");
		Shows("windows: PauseWnd");
	}

	[Fact]
	public void LevelListNumbersItemsMarksLockedAndReplacesThemOnReopening() {
		Start(savedLevel: 1);
		Do("click UIRoot ShowLevelSelectWnd", "click LevelSelectWnd BackPressed", "click UIRoot ShowLevelSelectWnd");
		Shows("level items: 1 2 3(locked)");
		LevelCtrl.Instance.LevelsList.RemoveRange(1, 2);
		Do("click LevelSelectWnd BackPressed", "click UIRoot ShowLevelSelectWnd", "click LevelSelectWnd BackPressed", "click UIRoot ShowLevelSelectWnd");
		Shows("level items: 1");
	}

	[Fact]
	public void PickingAnItemLoadsTheLocalLevelAndShowsGameplay() {
		Start(savedLevel: 1);
		Do("click UIRoot ShowLevelSelectWnd", "item 1", "click UIRoot ShowLevelSelectWnd", "item 2");
		Printed("AdMob LoadBanner SmartBanner AdLayoutTop", 2);
		Printed("AdMob ShowInterstitial", 2);
		Printed("Analytics event: Level controller / Load Level / 1\n");
		// Level 2's start point from SceneBuilder is (200, 0, 0) and its finish (250, 10, 0).
		Shows("windows: GamePlayWnd\nlevel label: 2\nplayer: at (200, 0, 0) facing (0, 90, 0)\nfinish zone: at (250, 10, 0)\nreset button: shown");
	}

	[Fact]
	public void SeparatedLevelLoadsItsSceneBehindTheLoadingWindow() {
		Start(separated: true, savedLevel: 1);
		// After the second pick the loading window is still up 0.1 s later and gone after a
		// further 0.5 s.
		Do("click UIRoot ShowLevelSelectWnd", "item 1", "wait 0.6", "click UIRoot ShowLevelSelectWnd", "item 2", "wait 0.1");
		Shows("loading window: shown", "loaded scene: Level2");
		Do("wait 0.5");
		Shows("loading window: hidden");
	}

	[Fact]
	public void FinishBrakesSavesUnlocksAndShowsLevelWinAfterASecond() {
		Start();
		// wait 0.9 plus the frames after each command stays just short of one second, so the win
		// window is not up yet; the next 0.1 s crosses it.
		Do("click UIRoot ShowLevelSelectWnd", "item 1", "click LevelCtrl LevelFinished", "wait 0.9");
		Shows("windows: GamePlayWnd", "reset button: hidden", "bike holds: Brake");
		Assert.Equal(1, PlayerPrefs.GetInt("LastLevel"));
		Do("wait 0.1");
		Shows("windows: LevelWinWnd", "reset button: shown");
		Assert.False(LevelCtrl.Instance.LevelsList[1].IsBlocked);
		// With no DataSave the next finish must still unlock level 3.
		DataSave.Instance = null;
		Do("click LevelCtrl LoadNextLevel", "click LevelCtrl LevelFinished", "wait 1");
		Shows("reset button: shown");
		Assert.False(LevelCtrl.Instance.LevelsList[2].IsBlocked);
	}

	[Fact]
	public void FailShowsTheFailWindowAfterTwoSeconds() {
		Start();
		Do("click UIRoot ShowLevelSelectWnd", "item 1", "click LevelCtrl LevelFail", "wait 1.9");
		Shows("windows: GamePlayWnd", "reset button: hidden");
		Do("wait 0.1");
		Shows("windows: LevelFailWnd", "reset button: shown");
	}

	[Fact]
	public void RestartFromTheHudOrTheFailWindowReloadsTheSameLevel() {
		Start(savedLevel: 1);
		// The HUD reset and the fail window's restart make two restarts of the same level.
		Do("click UIRoot ShowLevelSelectWnd", "item 2", "click ResetButton ResetPressed", "click LevelCtrl LevelFail", "wait 2", "click LevelFailWnd RestartClicked");
		Printed("Restart Current Level / 1 Count restarts=2\n");
		Printed("AdMob ShowInterstitial");
		Shows("windows: GamePlayWnd\nlevel label: 2\nplayer: at (200, 0, 0) facing (0, 90, 0)");
	}

	[Fact]
	public void LoadNextLevelLoadsTheFollowingLevel() {
		Start();
		Do("click UIRoot ShowLevelSelectWnd", "item 1", "click LevelCtrl LoadNextLevel");
		Shows("level label: 2\nplayer: at (200, 0, 0) facing (0, 90, 0)");
	}

	[Fact]
	public void GameplayHudSwapsMusicResetsIasAndHoldsEachControlWhilePressed() {
		Start();
		SoundCtrl.Instance.MenuPlay();
		Do("click UIRoot ShowLevelSelectWnd", "item 1");
		Printed("IAS ResetMainBanners\nIAS ResetBackscreenBanners\n");
		// The message names are sent as spelled, AcelerateReleased included; Jump maps to the
		// bike's Ollie.
		Do("click GamePlayWnd TorqLeftPressed", "click GamePlayWnd TorqRightPressed", "click GamePlayWnd AcceleratePressed", "click GamePlayWnd BrakePressed", "click GamePlayWnd JumpPressed");
		Shows("bike holds: TorqLeft TorqRight Accelerate Brake Ollie\nplaying: GameSound");
		Do("click GamePlayWnd TorqLeftReleased", "click GamePlayWnd TorqRightReleased", "click GamePlayWnd AcelerateReleased", "click GamePlayWnd BrakeReleased", "click GamePlayWnd JumpReleased");
		Shows("bike holds: ");
	}

	[Fact]
	public void FailWindowPlaysMenuMusicShowsTheBannerAndRoutesItsButtons() {
		Start();
		Do("click UIRoot ShowLevelSelectWnd", "item 1", "click LevelCtrl LevelFail", "wait 2");
		Printed("AdMob ShowBanner");
		Shows("playing: MenuMusic");
		Do("click LevelFailWnd SelectLevelClicked");
		Shows("windows: LevelSelectWnd", "playing: MenuMusic ClickSound");
		Do("click UIRoot ShowLevelFailWnd", "click LevelFailWnd MoreGamesClicked", "click LevelFailWnd MainMenuClicked");
		Printed("OpenURL https://example.com/more-games");
		Shows("windows: MainMenuWnd");
	}

	[Fact]
	public void LevelSelectGoesBackAndOpensMoreGames() {
		Start();
		Do("click UIRoot ShowLevelSelectWnd", "click LevelSelectWnd MoreGamesPressed", "click LevelSelectWnd BackPressed");
		Printed("OpenURL https://example.com/more-games");
		Shows("windows: MainMenuWnd");
	}

	[Fact]
	public void MoreGamesOpensItsUrlAndAnEmptyOneLogsAnErrorOnly() {
		Start();
		Do("click MoreGames Clicked");
		MoreGames.Instance.UrlToMoreGames = string.Empty;
		Do("click MoreGames Clicked");
		Printed("OpenURL https://example.com/more-games\n");
		Printed("OpenURL");
		Printed("Error: MOre games not seted in editor");
	}

	[Fact]
	public void EscapeTogglesThePreCloseWindowAndRateOpensTheGamesUrl() {
		Start();
		Do("key Escape");
		Shows("windows: MainMenuWnd PreCloseWnd");
		Do("click PreCloseScreenListener RateThisGame", "key Escape");
		Printed("OpenURL https://example.com/this-game");
		Shows("windows: MainMenuWnd");
	}

	[Fact]
	public void EditorSetupPlacesPlayerAndFinishZoneAtTheGivenObjects() {
		Start();
		Do("click LevelCtrl SetupStart Level2Start", "click LevelCtrl SetupEnd Level3Finish");
		Shows("player: at (200, 0, 0) facing (0, 90, 0)\nfinish zone: at (350, 10, 0)");
	}

	[Fact]
	public void OnCloseGameplayRemovesPlayerAndFinishZone() {
		Start();
		Do("click UIRoot ShowLevelSelectWnd", "item 1", "click LevelCtrl OnCloseGameplay");
		Shows("player: none\nfinish zone: none");
	}

	[Fact]
	public void ProgressIsSavedForwardOnly() {
		Start(savedLevel: 2);
		Do("click UIRoot ShowLevelSelectWnd", "item 1", "click LevelCtrl LevelFinished");
		Assert.Equal(2, PlayerPrefs.GetInt("LastLevel"));
	}

	[Fact]
	public void EveryFifthRestartInARowShowsAnInterstitialAndAFreshLoadStartsTheCountAgain() {
		Start();
		string reset = "click ResetButton ResetPressed";
		// Printed counts are cumulative: the item pick's interstitial gives the first 1, the fifth
		// reset the second.
		Do("click UIRoot ShowLevelSelectWnd", "item 1", reset, reset, reset, reset);
		Printed("AdMob ShowInterstitial", 1);
		Do(reset);
		Printed("AdMob ShowInterstitial", 2);
		Do(reset, "click LevelCtrl LoadNextLevel", reset, reset, reset, reset);
		Printed("AdMob ShowInterstitial", 3);
	}

	[Fact]
	public void FinishingTheLastLevelShowsGameWinAndALocalIndexPastTheListStopsTheLoad() {
		Start(savedLevel: 2);
		Do("click UIRoot ShowLevelSelectWnd", "item 3", "click LevelCtrl LevelFinished", "click LevelCtrl LoadNextLevel");
		// Index 3 is past a three-item list, so loading the next level stops with an error and the
		// level 3 label stays.
		Printed("Error: LevelController: ERROR num to load > levels list count on load=3");
		Shows("level label: 3", "reset button: hidden");
		Do("wait 1");
		Shows("windows: GameWinWnd");
	}

	[Fact]
	public void ASeparatedIndexPastLevelsNamesLogsAnErrorAndNeverShowsLoading() {
		Start(separated: true, savedLevel: 2);
		// Leaves two scene names while three levels are open, so the third pick has no scene to
		// load.
		LevelCtrl.Instance.LevelsNames.RemoveAt(2);
		Do("click UIRoot ShowLevelSelectWnd", "item 3");
		Printed("Error: LoadLevel ERROR: On load separate scene with levelNum=2 with LevelsNames.Count=2");
		Shows("loading window: hidden");
	}
}
