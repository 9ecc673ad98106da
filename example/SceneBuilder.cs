/*
 * Creates by hand the UI windows, the level list template, a LevelCtrl with three levels, inactive
 * Player and FinishZone prefabs and the singleton service objects, wiring each public field that
 * the scripts read. Everything is built while Engine.loading is true, so no Awake or OnEnable runs
 * yet; the caller's first Engine.Run wakes every active root at once, in creation order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds in code the scene that the editor would load; the first Engine.Run wakes it.
/// </summary>
public static class SceneBuilder {

	public static void Build(bool separated) {
		// Clears the previous scene, time and PlayerPrefs first, so a caller that sets prefs must
		// do so after this call.
		Engine.Clear();
		GameObject uiRoot = new GameObject("UIRoot");
		UIRootCtrl ui = uiRoot.AddComponent<UIRootCtrl>();
		ui.MainMenuWnd = Child(uiRoot, "MainMenuWnd");
		// Starts hidden so only the main menu is shown after waking; Program.ShownItems relies on
		// Grid being its first child.
		ui.LevelSelectWnd = Child(uiRoot, "LevelSelectWnd", false);
		ui.LevelSelectWnd.AddComponent<LevelSelectWnd>();
		GameObject grid = Child(ui.LevelSelectWnd, "Grid");
		// The inactive template that LevelListBuilder gets as OneItem; it stays out of the shown
		// item list.
		GameObject item = Child(grid, "LevelItem", false);
		GridItemSetuper setuper = item.AddComponent<GridItemSetuper>();
		setuper.LevelNumLabel = Child(item, "Label").AddComponent<UILabel>();
		setuper.LockSprite = Child(item, "LockSprite");
		item.AddComponent<LevelListLevelClick>().ItemRoot = setuper;
		LevelListBuilder listBuilder = grid.AddComponent<LevelListBuilder>();
		listBuilder.uiGrid = grid.AddComponent<UIGrid>();
		listBuilder.OneItem = item;
		ui.GamePlayWnd = Child(uiRoot, "GamePlayWnd", false);
		ui.GamePlayWnd.AddComponent<WndGameplay>();
		ui.LevelFailWnd = Child(uiRoot, "LevelFailWnd", false);
		ui.LevelFailWnd.AddComponent<WndLevelFail>();
		ui.LevelWinWnd = Child(uiRoot, "LevelWinWnd", false);
		ui.GameWinWnd = Child(uiRoot, "GameWinWnd", false);
		ui.PauseWnd = Child(uiRoot, "PauseWnd", false);
		ui.PreCloseWnd = Child(uiRoot, "PreCloseWnd", false);

		LevelCtrl levelCtrl = new GameObject("LevelCtrl").AddComponent<LevelCtrl>();
		levelCtrl.TypeOfLevels = separated ? LevelsType.separated : LevelsType.local;
		levelCtrl.LevelsList = new List<OneLevel>();
		// Level i starts at (100·i, 0, 0) and finishes at (100·i + 50, 10, 0): level 2 gives (200,
		// 0, 0) and (250, 10, 0), the values the tests expect; LevelsNames gets Level1 to Level3
		// for separated loads.
		for(int i = 1; i <= 3; i++) {
			OneLevel level = new OneLevel();
			level.StartPlayerPoint = new GameObject("Level" + i + "Start").transform;
			level.StartPlayerPoint.position = new Vector3(100 * i, 0, 0);
			level.FinishPlayerPoint = new GameObject("Level" + i + "Finish").transform;
			level.FinishPlayerPoint.position = new Vector3(100 * i + 50, 10, 0);
			levelCtrl.LevelsList.Add(level);
			levelCtrl.LevelsNames.Add("Level" + i);
		}
		GameObject prefabs = new GameObject("Prefabs");
		// The inactive parent keeps Player and FinishZone out of Find and out of waking; only
		// their clones, which have no parent, become live.
		prefabs.SetActive(false);
		levelCtrl.PlayerPrefab = Child(prefabs, "Player");
		levelCtrl.PlayerPrefab.AddComponent<Motorcycle_Controller>();
		levelCtrl.FinishZonePrefab = Child(prefabs, "FinishZone");
		levelCtrl.CurrentLevelTextGUI = Child(ui.GamePlayWnd, "LevelLabel").AddComponent<UILabel>();
		levelCtrl.ResetLevelButton = Child(ui.GamePlayWnd, "ResetButton");
		levelCtrl.LoadingWnd = new GameObject("LoadingWnd");

		new GameObject("DataSave").AddComponent<DataSave>();
		GameObject sound = new GameObject("SoundCtrl");
		SoundCtrl soundCtrl = sound.AddComponent<SoundCtrl>();
		soundCtrl.MenuMusic = Child(sound, "MenuMusic").AddComponent<AudioSource>();
		soundCtrl.GameSound = Child(sound, "GameSound").AddComponent<AudioSource>();
		soundCtrl.ClickSound = Child(sound, "ClickSound").AddComponent<AudioSource>();
		new GameObject("AdMob_Manager").AddComponent<AdMob_Manager>();
		new GameObject("GoogleAnalytics").AddComponent<GoogleAnalytics>();
		new GameObject("IAS_Manager").AddComponent<IAS_Manager>();
		new GameObject("MoreGames").AddComponent<MoreGames>().UrlToMoreGames = "https://example.com/more-games";
		new GameObject("PreCloseScreenListener").AddComponent<PreCloseScreenListener>().urlToThisGame = "https://example.com/this-game";
	}

	/// <summary>
	/// SetActive comes after parenting; while loading it only sets the flag, with no callback.
	/// </summary>
	static GameObject Child(GameObject parent, string name, bool active = true) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.SetActive(active);
		return child;
	}
}
