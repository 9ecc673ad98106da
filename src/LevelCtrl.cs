/*
 * Drives the level lifecycle: it spawns the player and finish zone for a level, tracks whether a
 * run is live, and handles finish, fail and restart. Levels come either from spawn points in
 * LevelsList (local) or from a scene loaded additively by name (separated). Finishing a level
 * saves progress through DataSave and rebuilds the IsBlocked flags that the level list reads. A
 * single _isNowPlaying flag makes finish and fail fire once per run, and each result window opens
 * after a delay. Ads and analytics are triggered along the way, with an interstitial on fresh
 * loads and after every OnRestartIventStep restarts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class LevelCtrl : MonoBehaviour {

	/// <summary>
	/// Set in Awake; other scripts reach the controller only through this.
	/// </summary>
	public static LevelCtrl Instance;

	public LevelsType TypeOfLevels;

	public GameObject PlayerPrefab;

	public GameObject FinishZonePrefab;

	public UILabel CurrentLevelTextGUI;

	public GameObject ResetLevelButton;

	public List<OneLevel> LevelsList;

	/// <summary>
	/// Number of restarts that triggers an interstitial; with 5, the fifth, tenth and so on restart
	/// show one.
	/// </summary>
	public int OnRestartIventStep = 5;

	/// <summary>
	/// Zero-based index of the level in play; -1 until the first LoadLevel.
	/// </summary>
	private int currentLevelNum = -1;

	public List<string> LevelsNames = new List<string>();

	/// <summary>
	/// Restarts since the last fresh load or interstitial; reset in LoadLevel when not restarted
	/// and in RestartCurrentLevel once the step is reached.
	/// </summary>
	private int restartCounter;

	public GameObject LoadingWnd;

	private GameObject OldStartPoint;

	private GameObject OldEndPoint;

	/// <summary>
	/// True from LoadLevel until LevelFinished or LevelFail; gates both so the first outcome of a
	/// run wins.
	/// </summary>
	private bool _isNowPlaying = false;

	private GameObject currentFinishZone;

	private Quaternion playerStartRotation;

	private GameObject currentPlayer;

	void ShowLoading() {
		if(LoadingWnd) {
			LoadingWnd.SetActive(true);
		}
	}

	void HideLoading(){
		if(LoadingWnd) {
			LoadingWnd.SetActive(false);
		}
	}

	void ShowResetButton(bool isShow) {
		if(ResetLevelButton) {
			ResetLevelButton.SetActive(isShow);
		}
	}

	void SetCurrentLevelToGUI(string numLevel) {
		if(CurrentLevelTextGUI) {
			CurrentLevelTextGUI.text = numLevel;
		}
	}

	/// <summary>
	/// Removes the live player and finish zone when leaving gameplay, so nothing keeps running
	/// behind the menus.
	/// </summary>
	public void OnCloseGameplay() {
		KillOldFinishZone();
			KillOldPlayer();
	}

	/// <summary>
	/// Locks every level, then unlocks indices 0 through the saved last level; with a saved value
	/// of 2, levels 0, 1 and 2 are open. Without DataSave only level 0 opens.
	/// </summary>
	void RefreshLevelsBlockFromSaves() {
		int lastUnlocked = 0;
		if(DataSave.Instance) {
			lastUnlocked = DataSave.Instance.GetLastLevel();
		}
		for (int i1 = 0 ; i1 < LevelsList.Count; i1++) {
			LevelsList[i1].IsBlocked = true;
		}
		for (int i = 0 ; i < LevelsList.Count; i++) {
			if(i <= lastUnlocked) {
				LevelsList[i].IsBlocked = false;
			}
		}
	}

	void SaveLastUnlockedLevel(int levelNum) {
		int lastSavedLevel = 0;
		if(DataSave.Instance) {
			lastSavedLevel = DataSave.Instance.GetLastLevel();
		}
		Debug.Log("SaveLastUnlockedLevel " + levelNum + " Last level in saves was=" + lastSavedLevel);
		// Skips saving when the stored value is already at or past levelNum: stored 3 with
		// levelNum 3 gives 3 > 2 and returns, while levelNum 4 gives 3 > 3 false and saves 4.
		// Progress therefore never moves backwards on replaying an earlier level.
		if (lastSavedLevel > levelNum-1) {
			Debug.Log("lastSavedLevel=" + lastSavedLevel + " > levelNum =" 
			          + levelNum + "not saves need !!!");
			return;
		}
		if(DataSave.Instance) {
			DataSave.Instance.SaveLastLevel(levelNum);
		}
		// Re-derives the lock flags from the new save so the level list matches it.
		RefreshLevelsBlockFromSaves();
	}

	/// <summary>
	/// Loads the level. And if level with num = 0 is 
	/// loaded, so this is num on menu Item 1 .
	/// </summary>
	/// <param name="num">Number.</param>


	public void LoadLevel(int num, bool isRestarted) {
		AdMob_Manager.Instance.LoadBanner(AdmobAd.BannerAdType.SmartBanner,AdmobAd.AdLayout.AdLayoutTop, true, AdmobAd.TagForChildrenDirectedTreatment.TFCD_False);


		// Restarts skip this interstitial; they are throttled by RestartCurrentLevel instead.
		if(!isRestarted) {
			ShowInterstitial();
		}

		if(GoogleAnalytics.Instance) {
			GoogleAnalytics.Instance.LogEvent("Level controller", "Load Level", num.ToString(), 0);
		}


			// The previous player and finish zone are destroyed.
			KillOldFinishZone();
		// Old objects go before new ones spawn, so there is at most one player and one finish
		// zone.
		KillOldPlayer();

		// Position player and start find baloons point
		if(TypeOfLevels == LevelsType.local) {
			// A bad index stops the load here, before currentLevelNum, the reset button and
			// _isNowPlaying are touched.
			if(!CheckSpawnPointExist(num)) {
				return;
			}	
			MovePlayerToPoint(num);
			MoveFinishZone(num);
		}
		
		// Add if separated level is selCted
		if(TypeOfLevels == LevelsType.separated) {
			// Runs over several frames, so the rest of this method finishes before the scene is in
			// place.
			StartCoroutine(LoadSeparatedLevel(num, isRestarted));
		}

		ShowResetButton(true);
		// Remember cur level
		currentLevelNum = num;
		if(!isRestarted) {
			restartCounter = 0;
		}
		_isNowPlaying = true;
		// Shown one-based: index 0 is displayed as "1".
		SetCurrentLevelToGUI((num+1).ToString());
	}

	/// <summary>
	/// Load the separated level.
	/// </summary>
	/// <returns>The separated level.</returns>
	/// <param name="levelNum">Level number.</param>
	/// <param name="isRestarted">If set to <c>true</c> is restarted.</param>
	IEnumerator LoadSeparatedLevel(int levelNum, bool isRestarted) {
		// An index past LevelsNames logs and stops before the loading window is shown.
		if(levelNum >= LevelsNames.Count) {
			Debug.LogError("LoadLevel ERROR: On load separate scene with levelNum=" + 
			               levelNum + " with LevelsNames.Count=" + LevelsNames.Count);
			yield break;
		}
		string levelToLoad = LevelsNames[levelNum];
		
		ShowLoading();
		
		// The old level root is removed first so two level scenes never sit side by side; the
		// short wait afterwards keeps the loading window up a little longer after the load.
		yield return StartCoroutine(CleanSeparatedScene());
		yield return StartCoroutine(LoadSceneAsinc(levelToLoad));
		yield return new WaitForSeconds(0.5f);
		HideLoading();
	}

	/// <summary>
	/// Setups the start. Editor setup.
	/// </summary>
	/// <param name="obj">Object.</param>
	public void SetupStart(GameObject obj) {
		// Editor setup path: spawns the player at a given object instead of a LevelsList entry.
		MovePlayerToPoint(obj.transform);
		OldStartPoint = obj;
	}

	public void SetupEnd(GameObject obj) {
		MoveFinishZone(obj.transform);
		OldEndPoint = obj;
	}
	/// <summary>
	/// Cleans the current scene.
	/// </summary>
	/// <returns>The current scene.</returns>
	IEnumerator CleanSeparatedScene() {
		GameObject RootScene = null;
		// Destroy only takes effect at the end of the frame, so the yield below lets the old root
		// disappear before the next scene is added.
		if (GameObject.Find("RootScene")) {
			RootScene = GameObject.Find("RootScene");
				Destroy(RootScene);
				}
				yield return null;

			}

	IEnumerator LoadSceneAsinc(string levelToLoad) {
		Debug.Log("LoadSceneAsinc levelToLoad=" + levelToLoad);
		// Waits until the scene has finished loading.
		yield return Application.LoadLevelAdditiveAsync(levelToLoad);
		yield return null;
		}

	void MoveFinishZone(Transform pos) {
		if(FinishZonePrefab) {
			currentFinishZone = Instantiate(FinishZonePrefab, pos.position, Quaternion.identity) as GameObject;
		} else {
			Debug.LogError("FinishZonePrefab == null (not seted in editor)");
		}
	}


	/// <summary>
	/// Moves the player to point.
	/// </summary>
	/// <param name="pos">Position.</param>
	void MovePlayerToPoint(Transform pos) {
		if(PlayerPrefab) {
			currentPlayer = Instantiate(PlayerPrefab, pos.position, Quaternion.identity) as GameObject;
			// Every spawned player is turned to 90 degrees on Y, whatever the spawn point's own
			// rotation.
			currentPlayer.transform.eulerAngles = new Vector3(0,90,0);
		} else {
			Debug.LogError("Player == null (not seted in editor)");
		}
	}

	/// <summary>
	/// Used by LevelListBuilder to decide how many buttons to build.
	/// </summary>
	public int GetLevelCount() {
		return LevelsList.Count;
	}

	public bool IsNowPlaying() {
		return _isNowPlaying;
	}


	void KillOldPlayer() {
		if(currentPlayer) {
			Destroy(currentPlayer);
		}
	}

	public void LevelFinished() {
		// Ignores the call when no run is live, so a second finish trigger or a finish after a
		// fail does nothing.
		if(!_isNowPlaying) {
			return;
		}
		// Stop player
		Motorcycle_Controller.Instance.Brake(true);
		// Finish play
		_isNowPlaying = false;
		ShowResetButton(false);
		// Save last Unlocked level
		SaveLastUnlockedLevel(currentLevelNum+1);
		// Show win wnd with 1 sec delay
		StartCoroutine(LevelWinDelay(1));

		if(GoogleAnalytics.Instance) {
			GoogleAnalytics.Instance.LogEvent("Level controller", "Level Finished", currentLevelNum.ToString(), 0);
		}
	}

	void UnlockNextLevel() {
		// Unlocks the next level in memory only when one exists, so the win window sees it open at
		// once.
		if(currentLevelNum+1 < LevelsList.Count) {
			LevelsList[currentLevelNum+1].IsBlocked = false;
		}
	}

	public void LoadNextLevel() {
		LoadLevel(currentLevelNum+1, false);
	}

	public void LevelFail() {
		if(!_isNowPlaying) {
			return;
		}
		_isNowPlaying = false;
		ShowResetButton(false);
		// The fail window waits 2 seconds, against 1 second for a win.
		StartCoroutine(LevelFailDelay(2));

		if(GoogleAnalytics.Instance) {
			GoogleAnalytics.Instance.LogEvent("Level controller", "Level Fail", currentLevelNum.ToString(), 0);
		}
	}

	IEnumerator LevelFailDelay(float sec) {
		yield return new WaitForSeconds(sec);
		if(UIRootCtrl.Instance) {
			UIRootCtrl.Instance.ShowLevelFailWnd();
		} else {
			Debug.LogError("LevelCtrl: UIRootCtrl.Instance == null");
		}
		// The reset button, hidden when the run ended, comes back with the result window.
		ShowResetButton(true);
	}

	IEnumerator LevelWinDelay(float sec) {
		yield return new WaitForSeconds(sec);
		UnlockNextLevel();
		// A win on the last index shows the game-complete window: with 10 levels, finishing index
		// 9 gives 10 <= 10.
		if(LevelsList.Count <= currentLevelNum+1) {
			UIRootCtrl.Instance.ShowGameWinWnd();
		}
		else {
			UIRootCtrl.Instance.ShowLevelWinWnd();
		}
		ShowResetButton(true);
	}


	public void RestartCurrentLevel() {
		restartCounter++;

		if(GoogleAnalytics.Instance) {
			GoogleAnalytics.Instance.LogEvent("Level controller", "Restart Current Level", 
			                                  currentLevelNum.ToString() 
			                                  + " Count restarts=" + restartCounter.ToString(), 0);
		}
		// At the step count an interstitial is shown and counting starts over.
		if(restartCounter >= OnRestartIventStep) {
			RestartCounterEnd();
			restartCounter = 0;
		}
		// Reloads the same index with isRestarted true, which keeps restartCounter and skips the
		// fresh-load interstitial.
		LoadLevel(currentLevelNum, true);
	}

	//----------------------------------Local levels functions
	bool CheckSpawnPointExist(int num) {
		// Checks only the upper bound: with 5 levels, num 5 is rejected and 4 is accepted.
		if (num > LevelsList.Count-1) {
			Debug.LogError("LevelController: ERROR num to load > levels list count on load="+num);
			return false;
		}
		return true;
	}

	void MoveFinishZone(int lvlNum) {
		// A level without a finish point logs and spawns no finish zone; the player may still have
		// spawned.
		if(LevelsList[lvlNum].FinishPlayerPoint) {
			if(FinishZonePrefab) {
				currentFinishZone = Instantiate(FinishZonePrefab, LevelsList[lvlNum].FinishPlayerPoint.position, Quaternion.identity) as GameObject;
			} else {
				Debug.LogError("FinishZonePrefab == null (not seted in editor)");
			}
		}else {
			Debug.LogError("No transform FinishPlayerPoint in level:" + lvlNum);
			return;
		}
	}

	void KillOldFinishZone() {
		if(currentFinishZone) {
			Destroy(currentFinishZone);
		}
	}

	void MovePlayerToPoint(int num) {
		// Same spawn as the Transform overload, but the position comes from the level's
		// StartPlayerPoint.
		if(LevelsList[num].StartPlayerPoint) {
			if(PlayerPrefab) {
				currentPlayer = Instantiate(PlayerPrefab, LevelsList[num].StartPlayerPoint.position, Quaternion.identity) as GameObject;
				currentPlayer.transform.eulerAngles = new Vector3(0,90,0);
			} else {
				Debug.LogError("Player == null (not seted in editor)");
			}
		}else {
			Debug.LogError("No transform StartPlayerPoint in level:" + num);
			return;
		}
	}

	//---------------------------

	void Awake () {
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		// Lock flags are built here so the level list shows saved progress the first time it
		// opens.
		RefreshLevelsBlockFromSaves();
		HideLoading();
	}


	void PositionPlayer(int numLevel) {
		Debug.Log("Position Player with level="+numLevel);

	}


	//--------------------------------Watch out
	
	void RestartCounterEnd() {
		if(GoogleAnalytics.Instance) {
			GoogleAnalytics.Instance.LogEvent("Level controller", "Restart Counter End, Show Interstitial ", 
			                                  currentLevelNum.ToString(), 0);
		}
		ShowInterstitial();
	}

	/// <summary>
	/// Does nothing when no ad manager is in the scene.
	/// </summary>
	void ShowInterstitial() {
		if(AdMob_Manager.Instance) {
			AdMob_Manager.Instance.ShowInterstitial();
		}
	}
}
