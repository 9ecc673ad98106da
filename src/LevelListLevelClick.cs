/*
 * Handles a tap on one level button: it reads the level index stored on its grid item, starts that
 * level as a fresh load and switches to the gameplay window.
 */
using UnityEngine;

public class LevelListLevelClick : MonoBehaviour {

	public GridItemSetuper ItemRoot;

	public void LevelSelectedClick() {
		if(ItemRoot) {
			int levelNum = ItemRoot.GetNumLevelOnItem();
			if(LevelCtrl.Instance) {
				// Passing false counts this as a fresh load, so an interstitial may show and the
				// restart counter resets.
				LevelCtrl.Instance.LoadLevel(levelNum, false);
			}else {
				Debug.LogError("LevelListLevelClick: LevelCtrl.Instance null");
			}
			if(UIRootCtrl.Instance) {
				UIRootCtrl.Instance.ShowGamePlayWnd();
			} else {
				Debug.LogError("LevelListLevelClick: UIRootCtrl.Instance");
			}
		}
	}


}
