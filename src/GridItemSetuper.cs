using UnityEngine;

/// <summary>
/// One item of the level list: shows the level number and the lock, and keeps the zero-based index.
/// </summary>
public class GridItemSetuper : MonoBehaviour {

	public UILabel LevelNumLabel;

	public GameObject LockSprite;

	private int numLevel;

	public void Setup(string levelNum, bool isBlocked, int levelNumInt) {
		numLevel = levelNumInt;
		if(LevelNumLabel) {
			LevelNumLabel.text = levelNum;
		} else {
			Debug.LogError("GridItemSetuper: LevelNumLabel == null");
		}
		if(LockSprite) {
			LockSprite.SetActive(isBlocked);
		} else {
			Debug.LogError("GridItemSetuper: LockSprite == null");
		}
	}

	public int GetNumLevelOnItem() {
		return numLevel;
	}
}
