using UnityEngine;

/// <summary>
/// Keeps the last unlocked level in PlayerPrefs; 0 when nothing is saved.
/// </summary>
public class DataSave : MonoBehaviour {

	public static DataSave Instance;

	const string LastLevelKey = "LastLevel";

	public int GetLastLevel() {
		return PlayerPrefs.GetInt(LastLevelKey, 0);
	}

	public void SaveLastLevel(int levelNum) {
		PlayerPrefs.SetInt(LastLevelKey, levelNum);
		PlayerPrefs.Save();
	}

	void Awake() {
		Instance = this;
	}
}
