/*
 * Level-fail window: on enable it switches the music back to the menu track and shows a banner ad.
 * Its buttons restart the level, go to level select or the main menu, or open more games, and each
 * click plays the click sound.
 */
using UnityEngine;

public class WndLevelFail : MonoBehaviour {

	void OnEnable() {
		if(SoundCtrl.Instance) {
			SoundCtrl.Instance.MenuPlay();
			SoundCtrl.Instance.GameStop();
		}
		if(AdMob_Manager.Instance) {
			AdMob_Manager.Instance.ShowBanner();
			
		}	
	}

	/// <summary>
	/// The gameplay window is shown before the restart, so its OnEnable restores the game music
	/// while the level reloads.
	/// </summary>
	public void RestartClicked() {
		Debug.Log("RestartClicked");
		
		if(UIRootCtrl.Instance) {
			UIRootCtrl.Instance.ShowGamePlayWnd();
		}else {
			Debug.LogError("WndLevelFail: UIRootCtrl.Instance == null");
		}
		
		if(LevelCtrl.Instance) {
			// Counted as a restart, so it shares the interstitial throttle with the in-game reset
			// button.
			LevelCtrl.Instance.RestartCurrentLevel();
		}
		if(SoundCtrl.Instance) {
			SoundCtrl.Instance.ClickPlay();
		}
	}

	public void SelectLevelClicked() {
		Debug.Log("SelectLevelClicked");
		Debug.Log("MainMenuClicked");
		
		if(UIRootCtrl.Instance) {
			UIRootCtrl.Instance.ShowLevelSelectWnd();
		}else {
			Debug.LogError("WndLevelFail: UIRootCtrl.Instance == null");
		}
		if(SoundCtrl.Instance) {
			SoundCtrl.Instance.ClickPlay();
		}
	}

	public void MainMenuClicked() {
		Debug.Log("MainMenuClicked");
		
		if(UIRootCtrl.Instance) {
			UIRootCtrl.Instance.ShowMainMenuWnd();
		}else {
			Debug.LogError("WndLevelFail: UIRootCtrl.Instance == null");
		}

		if(SoundCtrl.Instance) {
			SoundCtrl.Instance.ClickPlay();
		}
	}

	public void MoreGamesClicked() {
		Debug.Log("MoreGamesClicked");
		if(MoreGames.Instance) {
			MoreGames.Instance.Clicked();
		} else {
			Debug.LogError("WndLevelFail: MoreGames.Instance == null");
		}
		if(SoundCtrl.Instance) {
			SoundCtrl.Instance.ClickPlay();
		}
	}
	
}
