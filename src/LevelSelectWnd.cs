/*
 * Button handlers for the level-select window: back to the main menu and the external more-games
 * link.
 */
using UnityEngine;

public class LevelSelectWnd : MonoBehaviour {

	public void BackPressed() {
		if(UIRootCtrl.Instance) {
			UIRootCtrl.Instance.ShowMainMenuWnd();
			
		} else {
			Debug.LogError(" LevelSelectWnd : UIRootCtrl.Instance");
		}
	}

	public void MoreGamesPressed() {
		if(MoreGames.Instance) {
			MoreGames.Instance.Clicked();
		} else {
			Debug.LogError(" LevelSelectWnd :  MoreGames.Instance == null");
		}
	}

}
